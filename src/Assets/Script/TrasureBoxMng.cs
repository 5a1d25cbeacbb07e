/*
 * OpenBox swaps the lid sprite and starts a pulsing light; OpenLight shows a screen flash that
 * fades out. Update runs both fades each frame.
 */
using UnityEngine;

public class TrasureBoxMng : MonoBehaviour
{

	public Sprite openSprite;
	public SpriteRenderer lightRenerer;
	public SpriteRenderer screenLight;
	public SpriteRenderer topRenderer;

	bool isScreenLigh;
	
	bool islightMove;
	bool lightUp;
	
	public void OpenBox(){
		topRenderer.sprite=openSprite;
		lightRenerer.gameObject.SetActive(true);
		islightMove=true;
	
	}

	public void OpenLight(){
		screenLight.gameObject.SetActive(true);
		isScreenLigh=true;
	}

	// Update is called once per frame
	void Update () {
	
		if(isScreenLigh){
			// Moves the alpha a frame-rate-scaled fraction toward zero, then snaps it to 0 below
			// 0.1 and stops.
			float s=Mathf.Lerp(screenLight.color.a,0,Time.deltaTime*10);
			if(s<0.1f){
				isScreenLigh=false;
				s=0;
			}
			screenLight.color=new Color(1,1,1,s);

		}
		if(islightMove){
			// lightUp starts false, so the pulse fades first. It then bounces between the 0.4 and
			// 0.9 alpha thresholds indefinitely.
			if(lightUp){
				float s=Mathf.Lerp(lightRenerer.color.a,1,Time.deltaTime*2);
				lightRenerer.color=new Color(1,1,1,s);
				if(s>0.9f){
					lightUp=false;
				}
			}else{
				float s=Mathf.Lerp(lightRenerer.color.a,0,Time.deltaTime*2);
				lightRenerer.color=new Color(1,1,1,s);
				if(s<0.4f){
					lightUp=true;
				}
			}
		}

	
	}
}
