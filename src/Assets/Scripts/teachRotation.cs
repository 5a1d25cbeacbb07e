/*
 * Plays a one-second linear spin on the circle and then hides this object.
 */
using UnityEngine;

public class teachRotation : MonoBehaviour {

	public UI_Number num;
	public GameObject rotationCircle;

	void SetTeach (int count) {
		// RotateFrom starts the circle at -180 degrees on z and turns it linearly back to its
		// current rotation over one second.
		iTween.RotateFrom (rotationCircle, iTween.Hash ("rotation", new Vector3(0,0,-180), "time", 1, "easetype", iTween.EaseType.linear));
		// Hiding waits the same one second so that the spin can finish first.
		Invoke ("SetDisable", 1);
	}

	void SetDisable()
	{
		this.gameObject.SetActive (false);
	}
}
