/*
 * Base for views backed by a prefab. The constructor only stores a prefab path and a parent;
 * Create loads the prefab from Resources, instantiates it, takes its T component as Controller and
 * attaches it under the parent when one was given. GameObject and Controller stay null until
 * Create runs, and Dispose destroys the instance.
 */
using System;
using Assets.Code.Game.Service;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Code.Game.Views
{
    public abstract class View<T> : IDisposable where T : MonoBehaviour
    {
        private readonly Transform _parent;
        private readonly string _prefabPath;

        protected View(string prefabPath, Transform parent)
        {
            _parent = parent;
            _prefabPath = prefabPath;
        }

        public GameObject GameObject { get; private set; }
        public T Controller { get; private set; }

        public virtual void Create()
        {
            GameObject = GameObject.Instantiate(Resources.Load<GameObject>(_prefabPath));
            Controller = GameObject.GetComponent<T>();
            if (_parent != null)
                _parent.AddChild(GameObject.transform);
        }

        public Vector3 ScreenPosition
        {
            set
            {
                // Setter only; z is set to 0, so the view sits on the z = 0 plane whatever depth
                // the camera conversion gives.
                var screenPoint = Camera.main.ScreenToWorldPoint(value);
                screenPoint.z = 0;
                GameObject.transform.position = screenPoint;
            }
        }

        public virtual void Dispose()
        {
            Object.Destroy(GameObject);
        }
    }
}
