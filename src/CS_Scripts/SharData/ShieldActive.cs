/*
 * Plays a one-shot shield effect: the big shield grows to double size, the screen light fades at
 * once, the shield fades after 0.5 seconds, and the object destroys itself after 1.2 seconds.
 */
using UnityEngine;

public class ShieldActive : MonoBehaviour {
	public SpriteRenderer screenLight;
	public SpriteRenderer bigShield;

	float time = 0;
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(bigShield.gameObject, iTween.Hash("scale", new Vector3(2,2,2),"time", 1,"easetype",iTween.EaseType.easeOutSine));

	}
	
	// Update is called once per frame
	void Update () {
		// Lerping by a frame-scaled fraction fades exponentially, so it never reaches zero alone;
		// the 0.1 cutoff ends it.
		float alphaValue  = Mathf.Lerp(screenLight.color.a , 0, Time.deltaTime *3);
		if(alphaValue < 0.1f) alphaValue = 0;

		screenLight.color = new Color(1,1,1,alphaValue);
		if(time >0.5f){
			alphaValue  = Mathf.Lerp(bigShield.color.a , 0, Time.deltaTime *5);
			if(alphaValue < 0.1f) alphaValue = 0;
			
			bigShield.color = new Color(1,1,1,alphaValue);
		}
		time+=Time.deltaTime;

		if(time>1.2f)
			Destroy(this.gameObject);
	}
}
