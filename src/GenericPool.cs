using System.Collections.Generic;
using UnityEngine;

namespace Com
{
	/// <summary>
	/// Copies of one prefab, made up front and reused: a released copy is deactivated until it is
	/// taken again; the pool grows when every copy is in use.
	/// </summary>
	public class GenericPool<T> where T : Component
	{
		private readonly GameObject _prefab;
		private readonly Transform _parent;
		private readonly List<T> _objects = new List<T>();
		private readonly List<T> _freeObjects = new List<T>();

		public GenericPool(GameObject prefab, int size = 1, Transform parent = null)
		{
			_prefab = prefab;
			_parent = parent;
			for (int i = 0; i < size; i++)
			{
				ReleaseObject(CreateObject());
			}
		}

		public T GetObjectFromPool()
		{
			_freeObjects.RemoveAll(a => a == null);
			T item;
			if (_freeObjects.Count > 0)
			{
				item = _freeObjects[0];
				_freeObjects.RemoveAt(0);
			}
			else
			{
				item = CreateObject();
			}
			item.gameObject.SetActive(true);
			return item;
		}

		public bool IsObjectExistInPool(T item)
		{
			return _objects.Contains(item);
		}

		public void ReleaseObject(T item)
		{
			if (!_freeObjects.Contains(item))
			{
				item.gameObject.SetActive(false);
				_freeObjects.Add(item);
			}
		}

		private T CreateObject()
		{
			var item = Object.Instantiate(_prefab, _parent).GetComponent<T>();
			_objects.Add(item);
			return item;
		}
	}
}
