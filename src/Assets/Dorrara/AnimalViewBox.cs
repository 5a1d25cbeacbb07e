/*
 * Displays one animal slot in a list. SetList fills it from a sprite, a level and a kind. A
 * negative level or missing sprite shows the notMeet placeholder with the collider off. Level zero
 * shows a black silhouette with no level display. Positive levels pick the box sprite by whether
 * the level exceeds 30, and UpdateLevel refreshes the level later.
 */
using UnityEngine;

public class AnimalViewBox : MonoBehaviour {

	public TextMesh lvText ; 
	public GameObject selectLine;
	public SpriteRenderer animalSprite;
	public GameObject levelObject;
	public BoxCollider2D boxCollider;
	
	public SpriteRenderer spriteRenderer;
	public SpriteRenderer boxRenderer;
	public Sprite[] boxSprites;
	public Sprite notMeet;
	public int kind;
	public Vector3 textVec;


	void Update() {

		textVec = transform.position;
	
	}
	public void SetLine(bool b) {
		selectLine.SetActive (b);
	}
	public void UpdateLevel(int level) {
		// This only ever switches to the second box sprite; a level of 30 or below keeps whatever
		// sprite is already set.
		if(level>30) {
			boxRenderer.sprite = boxSprites[1];
		}
		lvText.text = level.ToString();
	}

	public void SetList(Sprite animal , int level , int k) {
		kind = k;
		selectLine.SetActive (false);
		if (level < 0 || animal == null) {
			spriteRenderer.sprite = notMeet;
			boxCollider.enabled = false;
			levelObject.SetActive(false);
			return;
		}
		if (level > 0) {
			if(level>30) {
				boxRenderer.sprite = boxSprites[1];
			}else {
				boxRenderer.sprite = boxSprites[0];
			}
			animalSprite.sprite = animal;
			lvText.text = level.ToString();
		} else {
			animalSprite.sprite = animal;
			// Opaque black tints the sprite into a silhouette for level zero.
			animalSprite.color = new Color(0,0,0,1);
			levelObject.SetActive(false);
		}



	}

}
