/*
 * Keeps two reusable pools of effect objects, one for plain rotation effects and one for teach
 * effects. Each call reuses the first inactive object in its pool, moving it to the point and
 * activating it, and creates a new child from the prefab only when every pooled object is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotationEffectMng : MonoBehaviour {

	public  GameObject rotationEffect;
	public  GameObject rotationTeachEffect;
	List<GameObject> effectList = new List<GameObject>();
	List<GameObject> teachEffectList = new List<GameObject>();

	public void SetEffect(Vector3 po)
	{
		// Depth is always forced to -200, whatever z the caller passes.
		po.z =-200;
		for(int i=0;i<effectList.Count;i++)
		{
			if(!effectList[i].activeSelf)
			{
				effectList[i].transform.position = po;
				effectList[i].SetActive(true);
				return;
			}
		}

		// Reached only when all pooled objects are active; the new one joins the pool, so it can
		// be reused once it is deactivated.
		GameObject g = Instantiate(rotationEffect,po,Quaternion.identity) as GameObject;
		g.transform.parent = transform;
		effectList.Add(g);

	}

	public void SetTeachEffect(Vector3 po,int count)
	{
		po.z =-200;
		for(int i=0;i<teachEffectList.Count;i++)
		{
			if(!teachEffectList[i].activeSelf)
			{
				teachEffectList[i].transform.position = po;
				teachEffectList[i].SetActive(true);
				// The count is sent on reuse too, so a recycled effect never keeps an old value.
				teachEffectList[i].SendMessage("SetTeach",count,SendMessageOptions.DontRequireReceiver);
				return;
			}
		}

		GameObject g = Instantiate(rotationTeachEffect,po,Quaternion.identity) as GameObject;
		g.transform.parent = transform;
		g.SendMessage("SetTeach",count,SendMessageOptions.DontRequireReceiver);
		teachEffectList.Add(g);

	}


}
