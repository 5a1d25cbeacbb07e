/*
 * Builds a scrolling list of selectable animal entries on a panel that slides up from below the
 * screen. Each SetAnimallist call adds one entry under Liast and fills in its stats, localized
 * skill text and leader text. ListUp then collects those entries into myLists and moves the panel
 * up. While myLists is set, Update hides any entry outside a world-space height band. ListDown
 * destroys the entries, resets the positions and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageAnimalSelectList : MonoBehaviour {

	public SelectAnimalListOne prefabList;
	public Transform Liast;
	public int maxCount;

	SelectAnimalListOne[] myLists;

	public Color[] leaderColors;
	void Start(){
		transform.localPosition = new Vector3( 0, -1000, -50 );
	}

	void Update(){
		if (myLists == null)
						return;

		for (int i=0; i<myLists.Length; i++) {

			if(  myLists[i] == null )				continue;

			// An entry stays active only while its world y is between -1343 and -384 inclusive;
			// for example, y -400 stays visible and y -300 is hidden.
			if( myLists[i].transform.position.y > -384 )
				myLists[i].gameObject.SetActive(false);
			else if( myLists[i].transform.position.y < -1343 )
				myLists[i].gameObject.SetActive(false);
			else
				myLists[i].gameObject.SetActive(true);
		}
	}

	void DisableObject(){
		if (myLists != null) {
			for (int i=0; i<myLists.Length; i++) {
				if(  myLists[i] == null )				continue;

				Destroy( myLists[i].gameObject );
			}
			// Clearing myLists keeps Update away from the destroyed entries until ListUp collects
			// a new set.
			myLists = null;
		}



		transform.localPosition = new Vector3( 0, -1500, -50 );
		// Resets the scroll container so the next list opens at its top.
		Liast.transform.localPosition = Vector3.zero ;
	}

	#region 버튼 응답
	public void DisableMyTrans(){
		gameObject.SetActive (false);
	}
	#endregion

	//리스트 닫기
	public void ListDown(){
		DisableObject ();

		iTween.MoveTo(this.gameObject, iTween.Hash( "position", new Vector3(0, -1500, -50 ),
		                                           "islocal", true, "time", 0.25f));

		// The delay matches the 0.25 second move time, so the panel is deactivated when the move
		// finishes.
		Invoke ("DisableMyTrans", 0.25f );
	}

	//리스트 올라옴
	public void ListUp(){

		// Only entries already parented under Liast are collected, so every SetAnimallist call for
		// this list must come before ListUp.
		myLists = Liast.GetComponentsInChildren<SelectAnimalListOne> ();
	

		iTween.MoveTo(this.gameObject, iTween.Hash( "position", new Vector3(0, -142, -50 ),
		                                           "islocal", true, "time", 1 ));
	}

	public void SetAnimallist( TopAnimalMng animal, int level, int typeNum, int i, Sprite aniSprite){

		SelectAnimalListOne temp = Instantiate (prefabList);
		temp.boxUi.SetShape (animal.shapeNum, animal.skillColor);
		temp.transform.parent = Liast;
		// Rows are stacked 185 units apart, starting at 229; index 0 sits at 229 and index 2 at
		// -141.
		temp.transform.localPosition = new Vector3(0, 229-i*185, +10 );
		temp.button.kind = typeNum;

		// Stats grow linearly with level; for example, Hp 100, addHp 10 and level 3 show 130.
		temp.stateTexts [0].text = (animal.Hp + (animal.addHp * level)).ToString ();
		temp.stateTexts [1].text = (animal.atk + (animal.addAtk * level)).ToString ();
		// leaderColor is 1-based, so a value of 1 selects leaderColors[0].
		temp.leaderSpriterenderer.color = leaderColors [animal.leaderColor - 1];
		// Language 0 uses Korean texts; any other value uses English.
		if(SharData.instance.language == 0){ // kor
			if( animal.skillColor == 1 ){
				temp.stateTexts [2].text = "스킬 공격력 x" + animal.skillValue.ToString () + "%";
			}
			else if( animal.skillColor == 2 ){
				temp.stateTexts [2].text = "스킬 공격력 x " + animal.skillValue.ToString () + "%";
			}
			else if( animal.skillColor == 3 ){
				temp.stateTexts [2].text = "에너지 회복 x " + animal.skillValue.ToString () + "%";
			}
			else {
				if( animal.buffKind == 0 )
					temp.stateTexts [2].text = "공격력 증가 x " + animal.skillValue.ToString () + "%";
				else
					temp.stateTexts [2].text = "데미지 감소 x" + animal.skillValue.ToString () + "%";
			}


			if( animal.leaderType == 0 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " 크리티컬";
			else if( animal.leaderType == 1 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " 스턴 공격";
			else if( animal.leaderType == 2 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " 생명력 회복";

		}else{

			if( animal.leaderType == 0 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " Critical Attack";
			else if( animal.leaderType == 1 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " Stun Attack";
			else if( animal.leaderType == 2 )
				temp.leaderText.text = animal.leaderValue.ToString () + "%" + " HP recovery";

			
			if( animal.skillColor == 1 ){
				temp.stateTexts [2].text = "Skill Attack x" + animal.skillValue.ToString () + "%";
			}
			else if( animal.skillColor == 2 ){
				temp.stateTexts [2].text = "Skill Attack x " + animal.skillValue.ToString () + "%";
			}
			else if( animal.skillColor == 3 ){
				temp.stateTexts [2].text = "Heal " + animal.skillValue.ToString () + "%";
			}
			else {
				if( animal.buffKind == 0 )
					temp.stateTexts [2].text ="Buff +Attack * " + animal.skillValue.ToString () + "%";
				else
					temp.stateTexts [2].text ="Buff -Damage * " + animal.skillValue.ToString () + "%";
			}
		}
		temp.animalRender.sprite = aniSprite;
	}
}
