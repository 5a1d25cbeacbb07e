/*
 * Runs an options panel that slides up and down. While it is up, each left click becomes a 2D
 * raycast against tagged buttons. State 0 toggles sound or effects and saves user data, or opens
 * the credit view (state 1) or the tutorial view (state 2). In state 2 any hit pages the tutorial;
 * in any other nonzero state, only an exit hit closes the view. Clicks are ignored until
 * OptionUp(true) is called.
 */
using UnityEngine;

public class MainOptionMng : MonoBehaviour
{
	public GameObject[] rotateTool;
	public GameObject closeButton;

	public SpriteRenderer[] musicButtons;

	public LayerMask clickLayer;
	public AudioClip buttonSound;

	public GameObject creditObject;

	public TutoImageMng tutoImageMng;

	//옵션업일때
	bool isUp;

	//0일대기
	//1이면 크래딧
	public int state;

	/// <summary>
	/// Closes both the credit and tutorial views and returns to state 0, whether it was reached
	/// from the exit button or from the last tutorial page.
	/// </summary>
	void OffCredit()
	{
		state = 0;
		creditObject.SetActive(false);
		tutoImageMng.gameObject.SetActive(false);
		SharData.instance.PlayEffect(buttonSound);
	}

	void CheckClick(Vector3 po)
	{
		Ray camRay = Camera.main.ScreenPointToRay(po);
		// Only colliders on clickLayer within 1000 units can be hit.
		RaycastHit2D hit = Physics2D.Raycast(camRay.origin, camRay.direction, 1000, clickLayer);

		if (hit.collider != null)
		{
			if (state == 0)
			{
				//music
				if (hit.collider.CompareTag("button1"))
				{
					SharData.instance.ChangeSound(!SharData.instance.soundEnable);
					SetButtons();
					SharData.instance.PlayEffect(buttonSound);
					
					SharData.instance.SaveUserData();
				}
				//effect
				if (hit.collider.CompareTag("button2"))
				{
					SharData.instance.effectEnable = !SharData.instance.effectEnable;
					SetButtons();
					SharData.instance.PlayEffect(buttonSound);
					SharData.instance.SaveUserData();
				}
				//크래딧
				if (hit.collider.CompareTag("button3"))
				{
					//크래딧 바꾸기
					state = 1;
					creditObject.SetActive(true);

					SharData.instance.PlayEffect(buttonSound);
				}
				//튜토리얼
				if (hit.collider.CompareTag("button4"))
				{
					//튜토리얼 바꾸기
					state = 2;
					tutoImageMng.gameObject.SetActive(true);
					SharData.instance.PlayEffect(buttonSound);
				}
			}
			//튜토리얼
			else if (state == 2)
			{
				// Any hit on the layer advances a page; when SetNext returns false, the tutorial
				// closes.
				if (!tutoImageMng.SetNext())
				{
					OffCredit();
				}
			}
			else
			{
				//크래딧 나가기
				if (hit.collider.CompareTag("exit"))
				{
					OffCredit();
				}
			}

			
		}
	}
	
	void Update()
	{
		//옵션이 켜진 상황에서
		if (isUp)
		{
			//클릭
			if (Input.GetMouseButtonDown(0))
			{
				//버튼 눌리는거 체크
				CheckClick(Input.mousePosition);
			}
		}

	}

	/// <summary>
	/// Runs 0.35 s after the 0.25 s downward slide starts, so it moves z to -100 only after the
	/// tween has ended.
	/// </summary>
	void ResetPosition()
	{
		Vector3 po = transform.position;
		po.z = -100;
		transform.position = po;
	}

	void SetButtons()
	{
		// Index 0 shows the sound state and index 1 the effect state, so at least two renderers
		// are needed.
		musicButtons[0].enabled = SharData.instance.soundEnable;
		musicButtons[1].enabled = SharData.instance.effectEnable;
	}

	public void OptionUp(bool b)
	{
		isUp = b;

		//올라갈때
		if (b)
		{
			closeButton.SetActive(true);

			//잠시 이동
			transform.position = new Vector3(400, -1776.2f, -200);

			//이동
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(400, -640, -200), "time", 1, "easetype", iTween.EaseType.easeOutCirc));
			
			//흔들
			for (int i = 0; i < 3; i++)
			{
				// Three shakes are started, so rotateTool needs at least three entries.
				iTween.PunchRotation(rotateTool[i], new Vector3(0, 0, 100), 3);
			}

			//버튼 세팅
			SetButtons();
		}
		//내려갈때 
		else
		{
			closeButton.SetActive(false);
			//잠시 이동
			transform.position = new Vector3(400, -640, -200);

			//이동
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(400, -1776.2f, -200), "time", 0.25f, "easetype", iTween.EaseType.linear));

			Invoke("ResetPosition", 0.35f);
		}
	}
}
