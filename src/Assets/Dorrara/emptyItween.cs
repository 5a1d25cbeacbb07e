using UnityEngine;

public class emptyItween : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveTo(this.gameObject,new Vector3(0,0,0),1);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
