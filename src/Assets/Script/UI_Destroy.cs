using UnityEngine;

public class UI_Destroy : MonoBehaviour
{

	public float DelayTime = 0f;

	// Use this for initialization
	void Start () {
		Destroy (gameObject, DelayTime);
	}
}
