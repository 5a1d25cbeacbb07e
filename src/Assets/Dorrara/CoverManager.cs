/*
 * Shows one stage-group cover with its background, number and name, and on selection zooms it up
 * and lays out that group's 16 stage boxes. SelectedUp scales the cover and builds the boxes 0.4
 * seconds later under a new parent. SelectedDown cancels that pending build, shrinks the cover,
 * and destroys the parent with all its boxes.
 */
using UnityEngine;


public class CoverManager : MonoBehaviour {
	public TextMesh stageNum ;
	public TextMesh stageName;
	public GameObject coverCap;
	public SpriteRenderer backImage;
	public Transform coverMain;
	public stageBoxMng prefabStageBox;
	Transform stageBoxParent ;
	public GameObject[] arrowObject;
	public void SetStage(Sprite b , int n , string name,int arrowKind) {
		coverCap.SetActive (true);
		backImage.sprite = b;
		stageNum.text = n.ToString()+" stage";
		stageName.text = name;
		// arrowKind 0 hides the first arrow and -1 hides the second, while other values keep both.
		if (arrowKind == 0) {
			arrowObject[0].SetActive(false);		
		}
		if (arrowKind == -1) {
			arrowObject[1].SetActive(false);		
		}
	}
	public void ObjectDestroy(float time) {
		Destroy (this.gameObject,time);
	}
	public void SelectedUp() {
		coverCap.SetActive (false);
		iTween.ScaleTo (coverMain.gameObject, iTween.Hash("scale", new Vector3 (14, 14, 1),"time",0.75f,"easetype", iTween.EaseType.linear));	
		Invoke ("CreateStageBox", 0.4f);
	}
	public void SelectedDown() {
		CancelInvoke ("CreateStageBox");
		iTween.ScaleTo (coverMain.gameObject, iTween.Hash("scale", new Vector3 ( 1,  1, 1),"time",0.5f));
		DestroyBox ();
	}
	void DestroyBox() {
		if (stageBoxParent != null)
			Destroy (stageBoxParent.gameObject);
	}
	void CreateStageBox() {
		GameObject g = new GameObject ("stageBoxParent");
		g.transform.parent = this.transform;
		g.transform.localPosition = Vector3.zero;
		stageBoxParent = g.transform;
		// Stages are stored 16 per group, so group 2 reads stage data 32 to 47.
		int baseValue = SharData.instance.stageSelected * 16;
		int starCount = SharData.instance.GetStarCount (SharData.instance.stageSelected);
	for(int i =0; i<16; i++) {
			byte nextValue = SharData.instance.GetStageData(i+baseValue);
			stageBoxMng sB = Instantiate(prefabStageBox);
			sB.SetStageNum(i+1,nextValue,starCount);
			sB.transform.parent = stageBoxParent;
			int xCount = i%4;
			int yCount = i/4;
			int x = 0;
			int y = 0;
			switch(xCount) {
			case 0: x = -210 ; break;
			case 1 : x = -70; break;
			case 2 : x = 70 ; break;
			case 3 : x = 210 ; break;
			}
			
			// Rows sit at y 400, 260, 120 and -20, and each box bounces down into place from y
			// 1000.
			y = 400 - yCount*140;
			sB.transform.localPosition = new Vector3(x,y,-1);
			iTween.MoveFrom(sB.gameObject, iTween.Hash("position",new Vector3(x,1000,-1),"time",1,"islocal",true,"easetype",iTween.EaseType.easeOutBounce));
		}
	}
}
