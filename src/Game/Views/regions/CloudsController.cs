/*
 * Animates a row of drifting clouds drawn from ten serialized cloud objects. OnEnable builds the
 * pool and places seven clouds, each with a random height and speed. Update moves each active
 * cloud right by its speed every frame. A cloud that passes x 600 is swapped for a random pooled
 * cloud started at x -500, and the old one is hidden and returned to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

namespace Assets.Code.Game.Views.regions
{
	public class CloudsController : MonoBehaviour
	{
		/// <summary>
		/// Seven active clouds out of ten leave three in the pool, so a replacement is available
		/// whenever a cloud leaves the screen.
		/// </summary>
		private const int MAX_CLOUDS = 7;

		[SerializeField]
		private RectTransform _cloud1;
		[SerializeField]
		private RectTransform _cloud2;
		[SerializeField]
		private RectTransform _cloud3;
		[SerializeField]
		private RectTransform _cloud4;
		[SerializeField]
		private RectTransform _cloud5;
		[SerializeField]
		private RectTransform _cloud6;
		[SerializeField]
		private RectTransform _cloud7;
		[SerializeField]
		private RectTransform _cloud8;
		[SerializeField]
		private RectTransform _cloud9;
		[SerializeField]
		private RectTransform _cloud10;

		private List<RectTransform> _clouds;
		private Dictionary<RectTransform, float> _activeClouds;
		private Random _random;
		
		private void OnEnable()
		{
			_clouds = new List<RectTransform> {  _cloud1, _cloud2, _cloud3, _cloud4,  _cloud5, _cloud6, _cloud7, _cloud8, _cloud9, _cloud10 };
			_random = new Random();
			_activeClouds = new Dictionary<RectTransform, float>();

			// Starting clouds are spread evenly at x -300, -200, ... up to 300 for the seven
			// clouds.
			int x = -300;
			for (int i = 0; i < MAX_CLOUDS; i++)
			{
				CreateCloud(x);
				x += 100;
			}
		}

		private void CreateCloud(int x)
		{
			var cloud = GetRandomCloud();
			if (cloud != null)
			{
				_clouds.Remove(cloud);
				cloud.gameObject.SetActive(true);
				// Next(40) returns 0 to 39, so the height falls between -94 and -55.
				cloud.localPosition = new Vector3(x, -94 + _random.Next(40), cloud.localPosition.z);
				// The stored value is the speed in units per frame: Next(2) gives 0 or 1, so the
				// speed is 1 or 2.
				_activeClouds.Add(cloud, 1 + _random.Next(2));
			}
		}

		private RectTransform GetRandomCloud()
		{
			if (_clouds.Count > 0)
			{
				// Next(Count) can pick any pooled entry.
				int index = _random.Next(_clouds.Count);
				return _clouds[index];
			}

			return null;
		}

		void Update()
		{
			// Update can run before OnEnable has built the collections.
			if (_activeClouds == null)
			{
				return;
			}

			// Clouds that left are collected first, because changing the dictionary while
			// enumerating it would throw.
			var cloudsToRemove = new List<RectTransform>();
			foreach (var activeCloud in _activeClouds)
			{
				activeCloud.Key.localPosition += new Vector3(activeCloud.Value, 0, 0);
				if (activeCloud.Key.localPosition.x > 600)
				{
					cloudsToRemove.Add(activeCloud.Key);
				}
			}
			foreach (var rectTransform in cloudsToRemove)
			{
				// The replacement is taken before the old cloud returns to the pool, so the same
				// cloud cannot be picked straight back.
				CreateCloud(-500);
				RemoveCloud(rectTransform);
			}
		}

		private void RemoveCloud(RectTransform activeCloud)
		{
			activeCloud.gameObject.SetActive(false);
			_clouds.Add(activeCloud);
			_activeClouds.Remove(activeCloud);
		}
	}
}
