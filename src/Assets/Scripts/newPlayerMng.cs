/*
 * Drives a slide-up panel where the player spends skill points on three upgrade levels and picks a
 * lead animal plus up to two helpers from a scrollable list. PlayerUp(true) rebuilds the display
 * through ResetPlayerState and enables input. Update then routes presses to CheckClick, holds to
 * CheckClicking and releases to CheckClickUp, with inertial scrolling running between them. Each
 * change to SharData is followed by ResetAnimals, which refreshes animalMng, this panel and
 * stageMng in that order. Selections live on SharData, where a helper index of -1 means an empty
 * slot, while monsterSelectType records which slot the open list will fill.
 */
using UnityEngine;

public class newPlayerMng : MonoBehaviour {

	public TextMesh[] playerTexts;

	public GameObject etcObject;
	
	public AnimalManager animalMng;
	/// <summary>
	/// Spawned copies shown on the panel: slot 0 is the lead animal and slots 1 and 2 are the
	/// helpers. ResetPlayerState and ResetPosition destroy whatever is here before rebuilding or
	/// hiding.
	/// </summary>
	TopAnimalMng[] animals = new TopAnimalMng[3];
	public Transform[] animalPositions;
	public BoxShapeUiManager[] boxShapes;

	public SpriteRenderer[] helperButtonRenderer;
	public Sprite[] addminusSprite;
	public TextMesh[] animalTexts;

	public LayerMask clickLayer;

	/// <summary>
	/// Per-frame multiplier applied to the release velocity in Update, so a flick slows
	/// geometrically. At .98, a value of 6.4 needs a few hundred frames to fall under the .01 stop
	/// threshold.
	/// </summary>
	float fResistanceFactor = .98f;

	public StageAnimalSelectList animalSelectList;

	public StageManager stageMng;

	public AudioClip[] buttonSounds;

	public Sprite[] buttonSprites;
	public SpriteRenderer[] buttonSpriteRenderers;

	public SpriteRenderer leaderSpriterenderer;
	public TextMesh leaderText;
	public Color[] leaderColors;

	public GameObject newButton;

	void Start () {
		etcObject.SetActive (false);
		// The drag threshold is one 256th of the screen height (0.5 × 0.0078125). On a 1080-pixel
		// screen, a press must move more than about 4.2 pixels before it becomes a scroll rather
		// than a tap.
		scrollCheckValue = Screen.height * 0.5f*0.0078125f;


	}

	/// <summary>
	/// Moves the list by f pixels scaled by the shared screenDelta, then clamps it between 0 and a
	/// limit that grows with the entry count.
	/// </summary>
	void UpdateScroll(float f)
	{
		Vector3 listPosition = animalSelectList.Liast.localPosition;
		
		// Lists under five entries keep the limit at 1, so they barely move. Five entries allow
		// 149 and each extra entry adds 184.2, so seven entries give 149 + 2 × 184.2 = 517.4.
		float maxPos = 1.0f;
		
		if (animalSelectList.maxCount == 5) {
			maxPos = 149;
		} else if (animalSelectList.maxCount > 5) {
			maxPos = 149.0f + (animalSelectList.maxCount - 5) * 184.2f;
		}
		
		listPosition.y += f*SharData.instance.screenDelta;
		
		if (listPosition.y < 0) {
			listPosition.y = 0;
		} else if (listPosition.y > maxPos) {
			listPosition.y = maxPos;
		}
		animalSelectList.Liast.localPosition = listPosition;
	}


	/// <summary>
	/// True while the panel is shown; Update handles input and inertia only then.
	/// </summary>
	bool isUp = false;
	
	/// <summary>
	/// True while the animal list is open, so CheckClick handles list taps instead of panel
	/// buttons.
	/// </summary>
	public bool isListUp = false;
	bool isTouched = false;
	bool isTouchMoved = false;


	/// <summary>
	/// Screen y of the last applied drag step; CheckClickUp reads it to get the final step's delta.
	/// </summary>
	float yPosition;
	/// <summary>
	/// Time of the press on the scroll area, used to average the release velocity.
	/// </summary>
	float fStartTime;

	float smoothMove = 0.0f;
	bool isSmoothMove = false;

	float scrollCheckValue;
	// Update is called once per frame
	void Update () {
		if (isUp) {
			if (isSmoothMove) {
				UpdateScroll (smoothMove);
				smoothMove = smoothMove * fResistanceFactor;
				if (Mathf.Abs (smoothMove) < .01f) {
					isSmoothMove = false;
				}
			}
			if (Input.GetMouseButtonDown (0)) {
				CheckClick (Input.mousePosition);
			} else if (Input.GetMouseButton (0)) {
				CheckClicking (Input.mousePosition);
			} else if (Input.GetMouseButtonUp (0)) {
				CheckClickUp (Input.mousePosition);
			}
		}

		// This check runs even while the panel is hidden, so newButton follows the skill point
		// balance at all times.
		if (SharData.instance.playerSkillPoint > 0) {
			newButton.SetActive(true);
		} else {
			newButton.SetActive(false);
		}
	}

	/// <summary>
	/// Called after any selection or upgrade change; this panel's part rebuilds the copies and
	/// texts from SharData.
	/// </summary>
	void ResetAnimals()
	{
		animalMng.ResetPlayerState ();
		ResetPlayerState ();
		stageMng.SetPlayerAnimal ();
	}


	

	/// <summary>
	/// Called every frame the button is held. It does nothing unless the press started on the
	/// scroll area.
	/// </summary>
	void CheckClicking(Vector3 po)
	{
		if (isTouched) {
			if(isTouchMoved)
			{
				float deltaValue = po.y - yPosition;
				
				UpdateScroll(deltaValue);
				
				// Resetting the anchor each frame makes the next delta incremental rather than
				// measured from the press point.
				yPosition = Input.mousePosition.y;
			}
			else
			{
				// Until the pointer passes scrollCheckValue, the press is treated as a possible
				// tap and the list stays put. The first move past the threshold applies the whole
				// delta from the press point at once.
				float deltaValue = po.y - yPosition;

				if(Mathf.Abs(deltaValue) > scrollCheckValue)
				{
					isTouchMoved = true;
					
					UpdateScroll(deltaValue);
					
					yPosition = Input.mousePosition.y;
				}
			}
		}

	}

	void CheckClickUp(Vector3 po)
	{
		if (isTouched) {
			if (isTouchMoved) {
				// Velocity is the final frame's delta divided by the whole hold time, then
				// multiplied by deltaTime and 10. For example, a 20-pixel last step after a 0.5 s
				// hold at deltaTime 0.016 gives 20 / 0.5 × 0.016 × 10 = 6.4 per frame.
				smoothMove = (po.y - yPosition) / (Time.time - fStartTime) * Time.deltaTime*10;
				isSmoothMove = true;
			}
		}
		// Cleared on every release, including taps that never started a drag.
		isTouched = false;
		isTouchMoved = false;
	}

	void CheckClick(Vector3 po)
	{
		// Only colliders on clickLayer are hit, and only the first one along the ray is handled.
		Ray ray = Camera.main.ScreenPointToRay (po);
		RaycastHit2D hits = Physics2D.Raycast (ray.origin, ray.direction, 1000f, clickLayer);
		
		if (hits.collider != null) {
			
			if(!isListUp)
			{
				// In the tutorial, only the step the stage expects is accepted: step 16 allows the
				// three upgrades and step 17 only the first helper slot. Other taps are ignored.
				if(SharData.instance.tutorialState == 1)
				{
					if(stageMng.tutoState == 16)
					{
						if(hits.collider.CompareTag("button1"))
						{
							// An upgrade costs the current level in points: level 3 with 5 points
							// spends 3, leaving 2 points at level 4. The same rule picks the
							// greyed sprites in ResetPlayerState.
							if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloHP)
							{
								iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),0.5f);
								SharData.instance.playerSkillPoint -= SharData.instance.playerSoloHP;
								SharData.instance.playerSoloHP ++;
								ResetAnimals();
								SharData.instance.PlayEffect(buttonSounds[0]);
								// The tap is reported only after a successful purchase, so an
								// unaffordable tap leaves the tutorial step unchanged.
								stageMng.ClickTutoButton();
							}
						}
						else if(hits.collider.CompareTag("button2"))
						{
							if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloAtk)
							{
								iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f, 0.25f, 0),0.5f);
								SharData.instance.playerSkillPoint -= SharData.instance.playerSoloAtk;
								SharData.instance.playerSoloAtk ++;
								ResetAnimals();
								SharData.instance.PlayEffect(buttonSounds[0]);
								stageMng.ClickTutoButton();
							}
						}
						else if(hits.collider.CompareTag("button3"))
						{
							if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloGp)
							{
								iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),0.5f);
								
								SharData.instance.playerSkillPoint -= SharData.instance.playerSoloGp;
								SharData.instance.playerSoloGp ++;
								ResetAnimals();
								SharData.instance.PlayEffect(buttonSounds[0]);
								stageMng.ClickTutoButton();
							}
						}
					}
					else if(stageMng.tutoState == 17)
					{
						if(hits.collider.CompareTag("button5"))
						{
							iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),1f);
							// In this step the list always fills helper slot 1, with no option to
							// clear it.
							monsterSelectType = 1;
							
							AnimalListUp(false);
							SharData.instance.PlayEffect(buttonSounds[0]);
							SharData.instance.PlayEffect(buttonSounds[1]);
						}
					}
				}
				else
				{
					if(hits.collider.CompareTag("button1"))
					{
						if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloHP)
						{
							iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),0.5f);
							SharData.instance.playerSkillPoint -= SharData.instance.playerSoloHP;
							SharData.instance.playerSoloHP ++;
							ResetAnimals();
							SharData.instance.PlayEffect(buttonSounds[0]);
						}
					}
					else if(hits.collider.CompareTag("button2"))
					{
						if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloAtk)
						{
							iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f, 0.25f, 0),0.5f);
							SharData.instance.playerSkillPoint -= SharData.instance.playerSoloAtk;
							SharData.instance.playerSoloAtk ++;
							ResetAnimals();
							SharData.instance.PlayEffect(buttonSounds[0]);
						}
					}
					else if(hits.collider.CompareTag("button3"))
					{
						if(SharData.instance.playerSkillPoint >= SharData.instance.playerSoloGp)
						{
							iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),0.5f);
							SharData.instance.playerSkillPoint -= SharData.instance.playerSoloGp;
							SharData.instance.playerSoloGp ++;
							ResetAnimals();
							SharData.instance.PlayEffect(buttonSounds[0]);
						}
					}
					else if(hits.collider.CompareTag("button4"))
					{
						iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),1f);
						// Type 0 makes the next pick replace playerSelectAnaimal, and
						// AnimalListUp(true) skips the shape-and-colour filter against that lead.
						monsterSelectType = 0;
						
						AnimalListUp(true);
						SharData.instance.PlayEffect(buttonSounds[1]);
					}
					else if(hits.collider.CompareTag("button5"))
					{
						iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),1f);
						// A filled helper slot is cleared on tap. An empty one opens the list,
						// filtered so the pick cannot match the lead's shape and colour.
						if( SharData.instance.playerhelperAnimal1 >= 0)
						{
							SharData.instance.playerhelperAnimal1 = -1;

							SharData.instance.PlayEffect(buttonSounds[0]);
							ResetAnimals();
						}
						else
						{
							monsterSelectType = 1;
							
							AnimalListUp(false);
							SharData.instance.PlayEffect(buttonSounds[0]);
							SharData.instance.PlayEffect(buttonSounds[1]);
						}
					}
					else if(hits.collider.CompareTag("button6"))
					{
						iTween.PunchScale(hits.collider.gameObject, new Vector3(0.25f,0.25f, 0),1f);
						if( SharData.instance.playerhelperAnimal2 >= 0)
						{
							SharData.instance.playerhelperAnimal2 = -1;

							ResetAnimals();
							SharData.instance.PlayEffect(buttonSounds[0]);
						}
						else
						{
							monsterSelectType = 2;
							
							AnimalListUp(false);
							SharData.instance.PlayEffect(buttonSounds[0]);
							SharData.instance.PlayEffect(buttonSounds[1]);
						}
					}
				}
			}
			else
			{
				if(SharData.instance.tutorialState == 1)
				{
					// The tutorial list accepts only animal taps, with no scrolling or exit, and
					// stores the pick only for helper slot 1.
					if(hits.collider.CompareTag("animal"))
					{
						ButtonKind bk = hits.collider.gameObject.GetComponent<ButtonKind>();
						
						if(bk != null)
						{

							if(monsterSelectType == 1)
							{
								SharData.instance.playerhelperAnimal1 = bk.kind;
							}
							// Stops any inertia so the hidden list does not keep moving after
							// closing.
							isSmoothMove = false;
							isListUp = false;
							animalSelectList.ListDown();
							
							ResetAnimals();
							
							SharData.instance.PlayEffect(buttonSounds[0]);
							SharData.instance.PlayEffect(buttonSounds[1]);
						}
					}

				}
				else
				{
					// A press on the scroll area only arms dragging; CheckClicking and
					// CheckClickUp do the moving.
					if(hits.collider.tag == "scroll")
					{

						isTouched = true;


						yPosition = po.y;
						
						fStartTime = Time.time;
						
						isSmoothMove = false;

					}
					else if(hits.collider.CompareTag("exit"))
					{
						isSmoothMove = false;
						isListUp = false;
						animalSelectList.ListDown();
						
						SharData.instance.PlayEffect(buttonSounds[1]);
					}
					else if(hits.collider.CompareTag("animal"))
					{
						ButtonKind bk = hits.collider.gameObject.GetComponent<ButtonKind>();
						
						if(bk != null)
						{
							
							if(monsterSelectType == 0)
							{
								SharData.instance.playerSelectAnaimal = bk.kind;
							}
							else if(monsterSelectType == 1)
							{
								SharData.instance.playerhelperAnimal1 = bk.kind;
							}
							else if(monsterSelectType == 2)
							{
								SharData.instance.playerhelperAnimal2 = bk.kind;
							}
							isSmoothMove = false;
							isListUp = false;
							animalSelectList.ListDown();
							
							ResetAnimals();
							
							SharData.instance.PlayEffect(buttonSounds[0]);
							SharData.instance.PlayEffect(buttonSounds[1]);
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// Fills the list with owned animals (GetAnimalData above 0) that are not already the lead or a
	/// helper. It skips any that share both shapeNum and skillColor with a filled helper, and also
	/// with the lead when player is false. listIndex counts only added entries, so maxCount sets
	/// the scroll limit used by UpdateScroll.
	/// </summary>
	void AnimalListUp(bool player)
	{
		isListUp = true;

		int listIndex = 0;
		for (int i = 0; i < animalMng.animals.Length; i++) {
			if(SharData.instance.GetAnimalData(i) > 0)
			{
				if( i != SharData.instance.playerhelperAnimal1 && i != SharData.instance.playerhelperAnimal2 && i != SharData.instance.playerSelectAnaimal)
				{
					TopAnimalMng topMng = animalMng.GetAnimals(i);

					if(!player)
					{
						TopAnimalMng playerMng = animalMng.GetAnimals(SharData.instance.playerSelectAnaimal);
						if(topMng.shapeNum == playerMng.shapeNum && topMng.skillColor == playerMng.skillColor)
						{
							continue;
						}
					}

					if(SharData.instance.playerhelperAnimal1 >= 0)
					{
						TopAnimalMng helper1Mng = animalMng.GetAnimals(SharData.instance.playerhelperAnimal1);
						if(topMng.shapeNum == helper1Mng.shapeNum && topMng.skillColor == helper1Mng.skillColor)
						{
							continue;
						}
					}

					if(SharData.instance.playerhelperAnimal2 >= 0)
					{
						TopAnimalMng helper2Mng = animalMng.GetAnimals(SharData.instance.playerhelperAnimal2);
						if(topMng.shapeNum == helper2Mng.shapeNum && topMng.skillColor == helper2Mng.skillColor)
						{
							continue;
						}
					}

					animalSelectList.SetAnimallist(topMng, SharData.instance.GetAnimalData(i), i, listIndex, animalMng.GetAnimalSprite(i));
					listIndex ++;
				}
			}
		}
		animalSelectList.maxCount= listIndex;

		animalSelectList.gameObject.SetActive (true);
		animalSelectList.ListUp ();
	}

	/// <summary>
	/// Which slot the open list fills: 0 is the lead, 1 is helper 1 and 2 is helper 2.
	/// </summary>
	int monsterSelectType;

	/// <summary>
	/// Rebuilds the panel from SharData: destroys the previous copies, spawns the lead and any
	/// helpers under animalPositions, and writes stats, the leader bonus and the upgrade button
	/// states.
	/// </summary>
	void ResetPlayerState()
	{
		for (int i = 0; i < 3; i++) {
			if (animals [i] != null) {
				Destroy (animals [i].gameObject);
			}
		}

		TopAnimalMng temp = animalMng.GetAnimals(SharData.instance.playerSelectAnaimal);
		animals [0] = Instantiate (temp);
		animals [0].transform.parent = animalPositions [0];
		animals [0].transform.localPosition = Vector3.zero;
		animals [0].transform.localScale = Vector3.one;

		boxShapes [0].SetShape (animals [0].shapeNum, temp.skillColor);

		// leaderColor is 1-based, so a value of 1 selects leaderColors[0].
		leaderSpriterenderer.color = leaderColors [temp.leaderColor - 1];

		// Language 0 selects the Korean labels and any other value the English ones. An unknown
		// leaderType leaves the previous text in place.
		if (SharData.instance.language == 0) {
			switch (temp.leaderType) {
			case 0:
				leaderText.text = temp.leaderValue.ToString () + "% 크리티컬";
				break;
			case 1:
				leaderText.text = temp.leaderValue.ToString () + "% 스턴 공격";
				break;
			case 2:
				leaderText.text = temp.leaderValue.ToString () + "% 생명력 회복";
				break;
			default:
				break;
			}
		} else {
			switch (temp.leaderType) {
			case 0:
				leaderText.text = temp.leaderValue.ToString () + "% Critical Attack";
				break;
			case 1:
				leaderText.text = temp.leaderValue.ToString () + "% Stun Attack";
				break;
			case 2:
				leaderText.text = temp.leaderValue.ToString () + "% HP recovery";
				break;
			default:
				break;
			}
		}

		// Each stat is the base plus the per-level bonus × the animal's data value; atk 10, addAtk
		// 2 and a value of 3 give 16.
		float fullAtk = temp.atk + (temp.addAtk * SharData.instance.GetAnimalData (SharData.instance.playerSelectAnaimal));
		// The Plus totals start from the lead and add each filled helper, feeding the bracketed
		// figures below.
		float fullAtkPlus = fullAtk;

		float fullHp = temp.Hp + (temp.addHp * SharData.instance.GetAnimalData (SharData.instance.playerSelectAnaimal));
		float fullHpPlus = fullHp;
		animalTexts [0].text = fullHp.ToString ();
		animalTexts [1].text = fullAtk.ToString ();

		if (SharData.instance.playerhelperAnimal1 >= 0) {
			temp = animalMng.GetAnimals(SharData.instance.playerhelperAnimal1);
			float tempAtk = temp.atk + (temp.addAtk * SharData.instance.GetAnimalData (SharData.instance.playerhelperAnimal1));
			float tempHp = temp.Hp + (temp.addHp * SharData.instance.GetAnimalData (SharData.instance.playerhelperAnimal1));
			fullAtkPlus += tempAtk;
			fullHpPlus += tempHp;
			
			animalTexts [2].text = tempHp.ToString ();
			animalTexts [3].text = tempAtk.ToString ();
			
			animals [1] = Instantiate (temp);
			animals [1].transform.parent = animalPositions [1];
			animals [1].transform.localPosition = Vector3.zero;
			// Helpers are shown at half size and mirrored on x by the negative scale.
			animals [1].transform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);
			
			boxShapes [1].SetShape (animals [1].shapeNum, temp.skillColor);
			helperButtonRenderer[0].sprite = addminusSprite[0];
		} else {
			// addminusSprite[1] marks an empty slot, and addminusSprite[0] marks a filled one that
			// a tap will clear.
			helperButtonRenderer[0].sprite = addminusSprite[1];
			boxShapes [1].ShapeClear();
			animalTexts [2].text = string.Empty;
			animalTexts [3].text = string.Empty;
		}

		if (SharData.instance.playerhelperAnimal2 >= 0) {
			temp = animalMng.GetAnimals(SharData.instance.playerhelperAnimal2);

			float tempAtk = temp.atk + (temp.addAtk * SharData.instance.GetAnimalData (SharData.instance.playerhelperAnimal2));
			float tempHp = temp.Hp + (temp.addHp * SharData.instance.GetAnimalData (SharData.instance.playerhelperAnimal2));
			fullAtkPlus += tempAtk;
			fullHpPlus += tempHp;
			
			animalTexts [4].text = tempHp.ToString ();
			animalTexts [5].text = tempAtk.ToString ();
			
			animals [2] = Instantiate (temp);
			animals [2].transform.parent = animalPositions [2];
			animals [2].transform.localPosition = Vector3.zero;
			animals [2].transform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);
			
			boxShapes [2].SetShape (animals [2].shapeNum, temp.skillColor);
			helperButtonRenderer[1].sprite = addminusSprite[0];
		} else {
			helperButtonRenderer[1].sprite = addminusSprite[1];
			boxShapes [2].ShapeClear();
			animalTexts [4].text = string.Empty;
			animalTexts [5].text = string.Empty;
		}

		playerTexts [0].text = SharData.instance.playerSkillPoint.ToString();
		playerTexts [1].text = "LV." + SharData.instance.playerSoloHP.ToString ();
		playerTexts [2].text = SharData.instance.playerMaxHp.ToString ();
		playerTexts [3].text = "[+" + fullHpPlus.ToString () + "]";
		playerTexts [4].text = "SP " + SharData.instance.playerSoloHP.ToString ();
		
		playerTexts [5].text = "LV." + SharData.instance.playerSoloAtk.ToString ();
		playerTexts [6].text = SharData.instance.playerAtk.ToString ();
		playerTexts [7].text = "[+" + fullAtkPlus.ToString () + "]";
		playerTexts [8].text = "SP " + SharData.instance.playerSoloAtk.ToString ();
		
		playerTexts [9].text = "LV." + SharData.instance.playerSoloGp.ToString ();
		// Shown as 90% plus 10 per level, so level 2 shows 110%.
		playerTexts [10].text = (90 + SharData.instance.playerSoloGp * 10).ToString () + "%";
		playerTexts [12].text = "SP " + SharData.instance.playerSoloGp.ToString ();

		// buttonSprites[1] marks an upgrade the current points cannot pay for, matching the >=
		// check in CheckClick.
		if ( SharData.instance.playerSoloHP > SharData.instance.playerSkillPoint) {
			buttonSpriteRenderers[0].sprite = buttonSprites[1];
		} else {
			buttonSpriteRenderers[0].sprite = buttonSprites[0];
		}
		if ( SharData.instance.playerSoloAtk > SharData.instance.playerSkillPoint) {
			buttonSpriteRenderers[1].sprite = buttonSprites[1];
		} else {
			buttonSpriteRenderers[1].sprite = buttonSprites[0];
		}
		if ( SharData.instance.playerSoloGp > SharData.instance.playerSkillPoint) {
			buttonSpriteRenderers[2].sprite = buttonSprites[1];
		} else {
			buttonSpriteRenderers[2].sprite = buttonSprites[0];
		}
	}



	/// <summary>
	/// Shows the panel when b is true and hides it otherwise. ResetPosition runs 0.35 s after
	/// hiding, just after the 0.25 s slide ends.
	/// </summary>
	public void PlayerUp(bool b)
	{
		if (b) {
			isUp = true;
			// Cancels a pending ResetPosition from a recent hide, so it cannot destroy the copies
			// rebuilt just below.
			CancelInvoke("ResetPosition");
			
			etcObject.SetActive(true);
			
			ResetPlayerState();
				
			// Jumps to the hidden position first so the slide up always starts from the same
			// place.
			this.transform.position = new Vector3(400, -1805, -200);
			iTween.MoveTo(this.gameObject, iTween.Hash("position",new Vector3(400, -640, -200),"time", 1, "easetype", iTween.EaseType.easeOutCirc));
		} else {
			
			isListUp = false;
			animalSelectList.ListDown();
			
			etcObject.SetActive(false);
			
			isUp = false;
			iTween.MoveTo(this.gameObject, iTween.Hash("position",new Vector3(400, -1805, -200),"time", 0.25f, "easetype", iTween.EaseType.linear));

			Invoke("ResetPosition", 0.35f);
		}
	}


	/// <summary>
	/// Destroys the displayed copies and moves the panel to z -100 once it has slid away;
	/// PlayerUp(true) sets z back to -200.
	/// </summary>
	void ResetPosition()
	{
		for (int i = 0; i < 3; i++) {
			if (animals [i] != null) {
				Destroy (animals [i].gameObject);
			}
		}
		
		Vector3 temp = this.transform.position;
		temp.z = -100;
		this.transform.position = temp;
	}
}
