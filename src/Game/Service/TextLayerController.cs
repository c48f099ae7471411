/*
 * Copies the serialized sorting layer name and order onto the MeshRenderer drawing the TextMesh on
 * each enable, in edit mode as well as play mode.
 */
using UnityEngine;

namespace Assets.Code.Game.Service
{
	[RequireComponent(typeof(TextMesh))]
	[ExecuteInEditMode]
	class TextLayerController : MonoBehaviour
	{
		[SerializeField]
		private string _sortingLayerName;

		[SerializeField]
		private int _sortingOrder;

		void OnEnable ()
		{
			gameObject.GetComponent<MeshRenderer>().sortingLayerName = _sortingLayerName;
			gameObject.GetComponent<MeshRenderer>().sortingOrder = _sortingOrder;
		}
	}
}
