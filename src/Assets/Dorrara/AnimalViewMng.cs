/*
 * Runs the animal collection screen: it slides in, builds a scrollable four-column grid of animal
 * boxes, shows the selected animal's preview and stats, and handles buying, upgrading and
 * evolving. AnimalUp builds the grid and turns input on after a delay. Update then hides
 * off-screen boxes, sends mouse presses to CheckClick, CheckClicking and CheckClickUp, and slows
 * down flings. Purchases go through CheckUpgrade. Buying and evolving first open a yes/no prompt,
 * tracked in isWaitUpgrade, and finish after an effect through a delayed BuyChange or
 * EvoultionChange. Each change writes counts to SharData and then refreshes the preview, the grid
 * box and the player stats.
 */
using UnityEngine;

public class AnimalViewMng : MonoBehaviour {

	public AudioClip evolutionSound ;
	public YesNoManager yesNoObject;
	public GameObject evolutionEffect;
	public GameObject evolutionBox ;
	public StageManager stageMng;
	public AnimalViewBox animalView;
	public Transform selectAnimal;
	/// <summary>
	/// Preview instance of the selected animal under selectAnimal. ChangeSelect destroys and
	/// recreates it, and CheckUpgrade reads its prices from it, so it is null until the first
	/// selection.
	/// </summary>
	private TopAnimalMng selectAnimalObject ;
	public AnimalManager animalMng;
	/// <summary>
	/// Index 0 shows the count, 1 HP, 2 attack, 3 the skill text, 4 the button label and 5 the
	/// price. CheckUpgrade and CheckClick parse index 5 back into an int for the evolution cost.
	/// </summary>
	public TextMesh[] textMeshs ;
	public GameObject button;
	public BoxShapeUiManager boxUi;
	public Transform scrollTrans;
	/// <summary>
	/// Holds one box per animal, indexed by animal number. It is null while the screen is down, and
	/// Update checks that before hiding boxes or reading input.
	/// </summary>
	private AnimalViewBox[] childViewAnimals;
	public LayerMask clickLayer ;
	public GameObject exitButton ;
	public AudioClip[] buttonSounds;
	public Sprite[] buttonSprites;
	public SpriteRenderer buttonRenderer;
	public SpriteRenderer leaderSpriterenderer ; 
	public TextMesh leaderText ; 
	public Color[] leaderColors;
	public int selectNum ;
	public GameObject newButton;
	/// <summary>
	/// Set half a second after AnimalUp and cleared by AnimalDown. While it is false, Update
	/// ignores scrolling and clicks, so input waits for the slide-in.
	/// </summary>
	private bool isUp = false;
	/// <summary>
	/// Number of grid rows: the animal count divided by four, rounded up. UpdateScroll turns it
	/// into the scroll limit.
	/// </summary>
	private int maxYCount;
	/// <summary>
	/// Purchase state: 0 is idle, 1 means the evolve prompt is open, 2 means evolution is paid and
	/// waiting, 11 means the buy prompt is open, and 12 means the buy is paid and waiting. Any
	/// nonzero value makes CheckClick respond only to yes/no hits.
	/// </summary>
	public int isWaitUpgrade = 0;
	/// <summary>
	/// Drag threshold in screen pixels, set by AnimalUp from the screen height. A press must move
	/// farther than this before it scrolls instead of counting as a tap.
	/// </summary>
	float scrollCheckValue = 0;
	bool isTouched = false;
	bool isTouchMoved = false;
	/// <summary>
	/// Pointer y at the last scroll step. CheckClicking measures each drag delta from it, and
	/// CheckClickUp uses the last delta for the fling.
	/// </summary>
	float yPosition = 0;
	float fStartTime = 0;
	float fResistanceFactor = 0.96f; // 스크롤 가속 저항계수

	/// <summary>
	/// Per-frame scroll speed of a fling. It is set on release and shrunk by fResistanceFactor each
	/// frame while isSmoothMove holds.
	/// </summary>
	float smoothMove = 0;
	bool isSmoothMove = false;

	/// <summary>
	/// Destroys the grid boxes and pushes the panel to z -100. It runs before a fresh grid is built
	/// and again after the slide-out.
	/// </summary>
	void ResetPosition() {
		if (childViewAnimals != null) {
			for(int i =0; i<childViewAnimals.Length;i++) {
			
				Destroy(childViewAnimals[i].gameObject);

			}
			childViewAnimals = null;
		}
		Vector3 p = this.transform.position;
		p.z = -100;
		this.transform.position = p;
	}
	/// <summary>
	/// Finishes an evolution after the effect: it raises the count by one, marks evolution done,
	/// redraws the preview and grid box, and refreshes stage and player stats. The gold was already
	/// taken in CheckClick.
	/// </summary>
	void EvoultionChange() {
		isWaitUpgrade = 0;
		int animalCount = SharData.instance.GetAnimalData (selectNum);
		SharData.instance.SetAnimalData (selectNum, animalCount + 1);
		SharData.instance.SetAnimalEvolution (selectNum, 1);
		// ChangeSelect runs after the writes so that the preview shows the new level and the
		// evolved state.
		ChangeSelect (selectNum);
		childViewAnimals [selectNum].UpdateLevel (animalCount + 1);
		childViewAnimals [selectNum].SetList (animalMng.GetAnimalSprite (selectNum), animalCount + 1, selectNum);
		ResetAnimals ();
		stageMng.SetPlayerAnimal ();
	}
	/// <summary>
	/// Finishes a buy: it sets the count to 1 and replaces the grid box with a fresh one, so the
	/// box is rebuilt from owned data instead of keeping the unowned look.
	/// </summary>
	void BuyChange() {
		isWaitUpgrade = 0;
		SharData.instance.SetAnimalData (selectNum, 1);
		Destroy (childViewAnimals[selectNum].gameObject);
		// Uses the same slot math as AnimalUp. For animal 5, row 1 and column 1 give the local
		// position (-81, -278, -1).
		int yCount = selectNum / 4 ;
		int i = selectNum % 4;
		Vector3 position = new Vector3 (-243 + i * 162, -103 - yCount * 175, -1);
		AnimalViewBox p = Instantiate (animalView);
		childViewAnimals[selectNum]= p;
		p.transform.parent = scrollTrans;
		p.transform.localPosition = position;
		p.SetList (animalMng.GetAnimalSprite (selectNum), SharData.instance.GetAnimalData (selectNum), selectNum);
		ResetAnimals ();
		ChangeSelect (selectNum);
	}
	/// <summary>
	/// Handles the buy/upgrade button. It returns true when it opened a prompt or finished an
	/// upgrade, and that makes CheckClick punch the button and play a sound. A count of 40 or more,
	/// or a negative count, gives false.
	/// </summary>
	bool CheckUpgrade() {
		if (selectAnimalObject == null)
			return false;
		int animalCount = SharData.instance.GetAnimalData (selectNum);
		int animalEvo = SharData.instance.GetAnimalEvolution (selectNum);

		if (animalCount >= 40)
			return false;	
		if (animalCount > 0) {
			// At 20 or more without evolution, only evolution is offered. With too little gold
			// this returns false and does not fall back to a normal upgrade.
			if(animalCount>=20 && animalEvo==0) {
				// The evolution price is the text that ChangeSelect wrote from the level-1 form's
				// buyGold.
				int needGold = System.Convert.ToInt32 (textMeshs [5].text);

				if (SharData.instance.playerGold >= needGold) {
					// An open prompt or a pending change blocks a second prompt.
					if(isWaitUpgrade!=0)
						return false;
					if(SharData.instance.language==0)
						yesNoObject.SetOn("진화 하시겠습니까?","진화");
					else
						yesNoObject.SetOn("Would you like to evolution?","evolution");		
					isWaitUpgrade=1;
					return true;
				}
			}
			else if(SharData.instance.playerGold >= selectAnimalObject.UpgradeGold*animalCount){
				SharData.instance.playerGold -= selectAnimalObject.UpgradeGold*animalCount;
				SharData.instance.SetAnimalData (selectNum,animalCount+1);
				ChangeSelect(selectNum);
				childViewAnimals[selectNum].UpdateLevel(animalCount+1);
				ResetAnimals();		
				SharData.instance.achiveValues[8] += 1;
				return true;
			}

		} else {
			// A count of zero means the animal is not owned, so buying asks for confirmation
			// first.
			if(animalCount==0)
			{
				if (SharData.instance.playerGold >= selectAnimalObject.buyGold) {
					if(isWaitUpgrade!=0)
						return false;
					if(SharData.instance.language==0)
						yesNoObject.SetOn("구입하시겠습니까?","구입");
					else
						yesNoObject.SetOn("Would you like to buy?","Buy");		
					isWaitUpgrade=11;
					return true;
				}
			}
	
		}
		return false;
	}
	/// <summary>
	/// Makes sN the selected animal and rebuilds its preview and panel text from the saved count
	/// and evolution flag. Owned animals show stats scaled by count. Unowned ones show a black
	/// silhouette, question marks and only the buy price.
	/// </summary>
	void ChangeSelect(int sN) {
		selectNum = sN;
		if (selectAnimalObject != null) {
			Destroy (selectAnimalObject.gameObject);	
		}
		int animalEvo = SharData.instance.GetAnimalEvolution (selectNum);
		int animalCount = SharData.instance.GetAnimalData (sN);
		if (animalEvo>0) {
			evolutionBox.SetActive(true);	
		}else {
			evolutionBox.SetActive(false);				
		}

		if (animalCount > 0) {
			selectAnimalObject = Instantiate (animalMng.GetAnimals (sN));
			selectAnimalObject.transform.parent = selectAnimal;
			selectAnimalObject.transform.localPosition = Vector3.zero;
			selectAnimalObject.transform.localScale = new Vector3(0.85f,0.85f,1);
			boxUi.SetShape(selectAnimalObject.shapeNum ,  selectAnimalObject.skillColor);
			// Stats grow linearly with count: atk 10 and addAtk 2 at count 5 give 20.
			float atk = selectAnimalObject.atk + selectAnimalObject.addAtk*animalCount;
			float Hp = selectAnimalObject.Hp +selectAnimalObject.addHp*animalCount;

			textMeshs[0].text = animalCount.ToString();
			textMeshs[1].text = Hp.ToString();
			textMeshs[2].text = atk.ToString();
			leaderSpriterenderer.enabled = true ; 
			// leaderColor is treated as 1-based, so a value of 1 picks leaderColors[0].
			leaderSpriterenderer.color = leaderColors[selectAnimalObject.leaderColor-1];
			if(SharData.instance.language == 0) {
				if(selectAnimalObject.skillColor ==1) {
					textMeshs[3].text = "스킬 공격 x "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else if(selectAnimalObject.skillColor ==2) {
					textMeshs[3].text = "스킬 공격 x "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else if(selectAnimalObject.skillColor ==3) {
					textMeshs[3].text = "에너지 회복 "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else {
					// Buff skills show skillValue alone, while the other skill values grow by
					// addSkill per count.
					if(selectAnimalObject.buffKind == 0)
						textMeshs[3].text = "공격력 증가 x " + selectAnimalObject.skillValue.ToString()+"%";
					else
						textMeshs[3].text = "데미지 감소 x " + selectAnimalObject.skillValue.ToString()+"%";
				}
					
				switch(selectAnimalObject.leaderType) {
				case 0:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% 크리티컬";break;
				case 1:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% 스턴 공격";break;
				case 2:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% 생명력 회복";break;
				}
			}else{
				switch(selectAnimalObject.leaderType) {
				case 0:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% Critical Attack";break;
				case 1:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% Stun Attack";break;
				case 2:leaderText.text = selectAnimalObject.leaderValue.ToString() + "% HP recovery";break;
				}
				if(selectAnimalObject.skillColor ==1) {
					textMeshs[3].text = "Skill Attack x "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else if(selectAnimalObject.skillColor ==2) {
					textMeshs[3].text = "Skill Attack x "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else if(selectAnimalObject.skillColor ==3) {
					textMeshs[3].text = "HP recovery "+ (selectAnimalObject.skillValue + selectAnimalObject.addSkill*animalCount).ToString()+"%";
				}else {
					if(selectAnimalObject.buffKind == 0)
						textMeshs[3].text = "Buff +Attack * " + selectAnimalObject.skillValue.ToString()+"%";
					else
						textMeshs[3].text = "Buff -Damage * " + selectAnimalObject.skillValue.ToString()+"%";
				}
			}
			
			// The order of these branches decides the button, because the evolution offer is
			// checked before the count-40 limit. Sprite 2 serves both of those cases; sprites 1
			// and 0 mark an unaffordable and an affordable upgrade.
			if(animalCount>=20 && animalEvo==0) {
				buttonRenderer.sprite = buttonSprites[2];
				textMeshs[4].text = string.Empty;	
				textMeshs[5].text = animalMng.GetAnimals(sN,1).buyGold.ToString();
				
			}
			else if(animalCount==40) {
				buttonRenderer.sprite = buttonSprites[2];
				textMeshs[4].text = string.Empty;	
				textMeshs[5].text = "Limited";				
				
			}else {
				textMeshs[4].text = "Upgrade";			
				textMeshs[5].text = (selectAnimalObject.UpgradeGold*animalCount).ToString();
				if(selectAnimalObject.UpgradeGold*animalCount>SharData.instance.playerGold) {
					buttonRenderer.sprite = buttonSprites[1];	
				}else {
					buttonRenderer.sprite = buttonSprites[0];
				}
			}
		} else if (animalCount == 0) {
			selectAnimalObject = Instantiate (animalMng.GetAnimals (sN));
			selectAnimalObject.transform.parent = selectAnimal;
			selectAnimalObject.transform.localPosition = Vector3.zero;
			selectAnimalObject.transform.localScale = new Vector3(0.85f,0.85f,1);
			// Blacks out every sprite under the unowned preview, including Uni2DSprite vertex
			// colors, to show a silhouette.
			SpriteRenderer[] subSprites = selectAnimalObject.GetComponentsInChildren<SpriteRenderer>();
			Uni2DSprite[] sprites = selectAnimalObject.GetComponentsInChildren<Uni2DSprite>();
			for(int i = 0; i<subSprites.Length; i++) {
				subSprites[i].color = new Color(0,0,0,1);
			}
			for(int i = 0; i<sprites.Length; i++) {
				sprites[i].VertexColor = new Color(0,0,0,1);
			}
			boxUi.ShapeClear();
			leaderSpriterenderer.enabled = false;
			leaderText.text ="?";
			textMeshs[0].text = "0";
			textMeshs[1].text ="?";
			textMeshs[2].text ="?";
			textMeshs[3].text = "?";
			textMeshs[4].text ="Buy";
			textMeshs[5].text = selectAnimalObject.buyGold.ToString();
			if (selectAnimalObject.buyGold > SharData.instance.playerGold) {
				buttonRenderer.sprite = buttonSprites[1];	
			} else {
				buttonRenderer.sprite = buttonSprites[0];
			}
		}
	}
	void AnimalupFlag() {
		isUp = true;
	}
	/// <summary>
	/// Opens the screen: it selects animal 0, builds one box per animal under scrollTrans in a
	/// four-column grid, and slides the panel up over one second. scrollCheckValue is the screen
	/// height over 256, e.g. 5.0 for a 1280-pixel-tall screen.
	/// </summary>
	public void AnimalUp() {
		selectNum = 0;
		scrollCheckValue =  Screen.height/256.0f;
		 
		ResetPosition();
		exitButton.SetActive (true);
		ChangeSelect (0);
		scrollTrans.localPosition = new Vector3 (0,0,10);
		childViewAnimals = new AnimalViewBox[animalMng.animals.Length];
		maxYCount = animalMng.animals.Length / 4;
		if (animalMng.animals.Length % 4 > 0) {
		   maxYCount ++;
		}
		// Input waits half a second while the panel is still sliding.
		Invoke ("AnimalupFlag", 0.5f);
		for (int a = 0; a <animalMng.animals.Length; a++) {
		
			int yCount = a / 4 ;
			int i = a % 4;
			Vector3 position = new Vector3 (-243 + i * 162, -103 - yCount * 175, -1);
			AnimalViewBox p = Instantiate (animalView);
		
			childViewAnimals[a]= p;
	
			p.transform.parent = scrollTrans;
			p.transform.localPosition = position;
			p.SetList (animalMng.GetAnimalSprite(a), SharData.instance.GetAnimalData (a), a);
		}
	
		transform.position = new Vector3 (400, -1771,-200);	
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (400, -640, -200), "time", 1, "easetype", iTween.EaseType.easeOutCirc));
	
	}
	public void EscapeAction() {
		yesNoObject.SetOff();
		isWaitUpgrade=0;
	}
	/// <summary>
	/// Slides the panel down in a quarter second and destroys the grid shortly after the move ends,
	/// so the boxes stay visible during the slide.
	/// </summary>
	public void AnimalDown() {
		isUp = false;
		exitButton.SetActive (false);
		transform.position =new Vector3 (400, -640, -200);

		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (400, -1771, -200), "time", 0.25f, "easetype", iTween.EaseType.linear));
		Invoke ("ResetPosition", 0.35f);
	}
	/// <summary>
	/// Recomputes the player state and pushes the stats to the stage, so stat changes take effect
	/// outside this screen.
	/// </summary>
	void ResetAnimals() {
		animalMng.ResetPlayerState ();
		stageMng.SetPlayerAnimalStat ();
	}
	// Update is called once per frame
	void Update () {
		if (isUp) {



			if(isSmoothMove ) // 감속 스크롤
			{	
				UpdateScroll(smoothMove);
				// Each frame keeps 96% of the speed, so a speed of 10 falls below 0.01 after about
				// 170 frames.
				smoothMove *= fResistanceFactor;
				
				// 감속량이 적을 시 감속 모드를 종료
				if( Mathf.Abs(smoothMove) < 0.01f )
					isSmoothMove = false;	
			}
			if (childViewAnimals != null) {
				for (int i=0; i<childViewAnimals.Length; i++) {
					if(i==selectNum)
						childViewAnimals[i].SetLine(true);
					else
						childViewAnimals[i].SetLine(false);

					
					// Boxes whose world y is outside the window from -1342 to -525 are
					// deactivated, which also removes them from raycasts.
					if (childViewAnimals [i].transform.position.y < -1342) {
						childViewAnimals [i].gameObject.SetActive (false);
					} else if (childViewAnimals [i].transform.position.y > -525) {
						childViewAnimals [i].gameObject.SetActive (false);
					} else {
						childViewAnimals [i].gameObject.SetActive (true);
					}
				}
				// Press, hold and release go to separate handlers, and the hold handler runs every
				// frame after the press frame.
				if (Input.GetMouseButtonDown (0)) {
					CheckClick (Input.mousePosition);	
				} else if (Input.GetMouseButton (0)) {
					CheckClicking(Input.mousePosition);	
				}else if (Input.GetMouseButtonUp (0)) {
					CheckClickUp(Input.mousePosition);	
				}
			}
		} 

		// Shows newButton while any animal is unowned. This check runs even when the screen is
		// down.
		for (int i = 0; i<animalMng.animals.Length; i++) {
			if(SharData.instance.GetAnimalData(i)==0)
			{
				newButton.SetActive(true);

				return ; //신규 캐릭터 발견시 
			}

		}
		newButton.SetActive (false);

	}
	/// <summary>
	/// Moves the grid by f screen pixels scaled by screenDelta and clamps it between 0 and a
	/// row-based limit. The limit is 1 under four rows and 96 at four rows, and each extra row adds
	/// 174, so six rows allow 444.
	/// </summary>
	void UpdateScroll(float f) {
		Vector3 p = scrollTrans.localPosition;	
		float maxY = 1;
		if (maxYCount == 4) {
			maxY = 96;
		} else if (maxYCount > 4) {
			maxY = 96+174*(maxYCount-4);
		}
		p.y += f*SharData.instance.screenDelta;
		if (p.y < 0) {
			p.y = 0;
		} else if (p.y > maxY) {
			p.y = maxY;
		}
		scrollTrans.localPosition = p;
	}
	/// <summary>
	/// A drag only counts after a press that started in CheckClick. The first move must exceed
	/// scrollCheckValue, and after that every frame scrolls by the change since the previous frame.
	/// </summary>
	void CheckClicking(Vector3 po) {
		if (isTouched) {
			if (isTouchMoved) {
				float delta = po.y - yPosition;

				UpdateScroll(delta);
				yPosition = Input.mousePosition.y;
			} else {
				float delta = po.y - yPosition;
				if(System.Math.Abs(delta) > scrollCheckValue)
				{
					isTouchMoved = true;
					UpdateScroll(delta);
					yPosition = Input.mousePosition.y;
				}
			}
		}

	}
	void CheckClickUp(Vector3 po) {
		if (isTouched && isTouchMoved) {
			// The fling speed is the last frame's movement divided by the time since the press,
			// multiplied by the frame time and by 5. Update then applies it with decay.
			smoothMove = (po.y - yPosition) / (Time.time - fStartTime) * Time.deltaTime * 5 ;	
			isSmoothMove = true;

		} else if (isTouched) {
			// A release without a drag counts as a tap on a grid box.
			Ray ray = Camera.main.ScreenPointToRay (po);
			RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 1000, clickLayer);
			if(hit.collider!=null) {
				if(hit.collider.CompareTag("button2")) {
					AnimalViewBox animalButton = hit.transform.GetComponentInParent<AnimalViewBox>() ;
					// In tutorial state 1, only animal 1 can be selected.
					if(SharData.instance.tutorialState==1) {
						if(animalButton.kind==1) {
							ChangeSelect(animalButton.kind);						
						}
					}else{
						ChangeSelect(animalButton.kind);
					}
						SharData.instance.PlayEffect(buttonSounds[0]);
				}
			}
		}
		isTouched = false;
		isTouchMoved = false;
	}
	/// <summary>
	/// Handles a press. With a prompt open, only yes and no count. Otherwise a hit on the buy
	/// button runs CheckUpgrade, and any other hit starts a possible drag. Presses that hit nothing
	/// on clickLayer do nothing.
	/// </summary>
	void CheckClick(Vector3 po) {
		Ray ray = Camera.main.ScreenPointToRay (po);
		RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 1000, clickLayer);
		if(hit.collider!=null) {
			if(isWaitUpgrade!=0) {
				if(hit.collider.CompareTag ("yes")) {
					if(isWaitUpgrade==1) {
						yesNoObject.SetOff();
						// The price is paid now, and the change lands 1.25 seconds later in
						// EvoultionChange.
						int needGold = System.Convert.ToInt32 (textMeshs [5].text);
						// State 2 makes further yes hits do nothing until EvoultionChange resets
						// the state to 0.
						isWaitUpgrade=2;
						Vector3 p = selectAnimal.position;
						p.y += 100;
						p.z -= 50;
						SharData.instance.PlayEffect(evolutionSound);
						Instantiate(evolutionEffect,p,Quaternion.identity);		
						SharData.instance.playerGold -= needGold;
						Invoke("EvoultionChange",1.25f);
					}else if(isWaitUpgrade==11) {
						yesNoObject.SetOff();
						// Buying works the same way: the state stays 12 until BuyChange, and the
						// price is taken now.
						isWaitUpgrade=12;
						Vector3 p = selectAnimal.position;
						p.y += 100;
						p.z -= 50;
						SharData.instance.PlayEffect(evolutionSound);
						Instantiate(evolutionEffect,p,Quaternion.identity);		
						SharData.instance.playerGold -= selectAnimalObject.buyGold;
						Invoke("BuyChange",1.25f);
					}
					

				}else if(hit.collider.CompareTag("no")) {
					// A no hit does not close the prompt in tutorial state 1.
					if(SharData.instance.tutorialState!=1) {
						isWaitUpgrade =0;
						yesNoObject.SetOff();

					}
				}

			} else {
				if (!hit.collider.CompareTag ("button3")) {
					isTouched = true;
					yPosition = po.y;
					fStartTime = Time.time;	
					// A new press stops any fling.
					isSmoothMove = false;
				} else {
					if (CheckUpgrade ()) {
					
						iTween.PunchScale (hit.collider.gameObject, new Vector3 (0.25f, 0.25f, 0), 0.5f);
						SharData.instance.PlayEffect (buttonSounds [0]);
					}
				}
			}
		}
	}
}
