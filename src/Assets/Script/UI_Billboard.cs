/*
 * Each frame, points the object's forward axis opposite to the cached main camera's.
 */
using UnityEngine;

public class UI_Billboard : MonoBehaviour
{
	private Transform Target;
	private Transform myTrans;

	// Use this for initialization
	void Awake ()
	{
		myTrans = transform;
		Target = Camera.main.transform;
	}

	void Update ()
	{
		myTrans.forward = -Target.forward;	
	}
}
