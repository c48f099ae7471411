/*
 * Stretches a created view's root to fill its parent. After View<T>.Create instantiates the
 * prefab, the scale is reset to one and both RectTransform offsets are zeroed, so the rect matches
 * its anchors.
 */
using UnityEngine;

namespace Assets.Code.Game.Views
{
    public class GuiView<T> : View<T> where T : MonoBehaviour
    {
        public RectTransform RectTransform { get; private set; }

        protected GuiView(string prefabPath, Transform parent) : base(prefabPath, parent)
        {
        }

        public override void Create()
        {
            base.Create();
            GameObject.transform.localScale = Vector3.one;
            RectTransform = GameObject.GetComponent<RectTransform>();
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
        }
    }
}
