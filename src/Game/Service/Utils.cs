/*
 * Small transform and raw data helpers.
 */
using System.Linq;
using Assets.Code.Core.RawData;
using UnityEngine;

namespace Assets.Code.Game.Service
{
	public static class TransformExtensions
	{
		public static void AddChild(this Transform parent, Transform child)
		{
			child.SetParent(parent, false);
		}
	}

	class Utils
	{
		public static Vector3 GetVector3(INode node)
		{
			var array = node.GetFloatList().ToArray();
			// Needs at least two floats and the third is optional, so [10, 20] gives (10, 20, 0).
			return new Vector3(array[0], array[1], array.Length > 2 ? array[2] : 0);
		}
	}
}
