/*
 * On each enable, grows the circle from unit scale and spins from -180° z over 0.5 s, then
 * deactivates so it can be reused.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour {

	public GameObject circle;

	void  OnEnable (){
		iTween.ScaleFrom(circle,iTween.Hash("scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateFrom(gameObject,iTween.Hash("rotation",new Vector3(0,0,-180),"time",0.5f,"easetype",iTween.EaseType.linear));
		Invoke("SetDisable",0.5f);
	}
	

	void SetDisable() {
		gameObject.SetActive(false);
	}
	
}
