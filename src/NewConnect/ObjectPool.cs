/*
 * Hands out copies of one prefab. It reactivates an inactive pooled object before it creates a new
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
	public GameObject prefabObj;
	public List<GameObject> pooledObjects;

	public GameObject ActiveObject(Vector3 po, Quaternion qu)
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			GameObject obj = pooledObjects[i];
			// An object counts as free while it is inactive, so deactivating it puts it back in
			// the pool.
			if (!obj.activeSelf)
			{
				obj.transform.position = po;
				obj.transform.rotation = qu;
				obj.SetActive(true);

				return obj;
			}
		}

		GameObject o = Instantiate(prefabObj, po, qu) as GameObject;
		o.name = prefabObj.name;
		// New copies are parented under the pool and kept in the list, so the pool only grows.
		o.transform.parent = transform;
		
		pooledObjects.Add(o);

		return o;
	}

	public GameObject ActiveObject(Vector3 po)
	{
		return ActiveObject(po, Quaternion.identity);
	}

	public GameObject ActiveObject()
	{
		return ActiveObject(Vector3.zero, Quaternion.identity);
	}
	
}
