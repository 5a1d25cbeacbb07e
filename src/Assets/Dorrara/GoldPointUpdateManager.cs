/*
 * Shows the player's gold on a TextMesh, moving the shown value toward
 * SharData.instance.playerGold each fixed step.
 */
using UnityEngine;

public class GoldPointUpdateManager : MonoBehaviour {
	public TextMesh text ; 
	int point = 0;
	// Use this for initialization
	void Start () {
		point = SharData.instance.playerGold;
		text.text = point.ToString ();
	}
	void FixedUpdate() {
		if (point != SharData.instance.playerGold) {
			// Moves a tenth of the gap per step, at least 1: a gap of 250 moves 25, and a gap of 7
			// moves 1.
			int  addValue = (int)(Mathf.Abs(point - SharData.instance.playerGold) *0.1f);		
			if(addValue<=1)
				addValue = 1;
			
			if(point<SharData.instance.playerGold) {
				point += addValue;
				// Clamping stops an overshoot past the target.
				if(point>SharData.instance.playerGold) {
					point = SharData.instance.playerGold;
				}
			}else {
				point -= addValue;
				if(point<SharData.instance.playerGold) {
					point = SharData.instance.playerGold;
				}
			}
		}
		text.text = point.ToString ();
		
	}

}
