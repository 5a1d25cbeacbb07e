/*
 * Runs a store panel that slides in and out with iTween, scrolls its item list by drag with
 * momentum, and turns taps on tagged items into purchase requests. Start must call
 * GameBillingManagerExample.init before taps can buy anything; until isInited is true, every tap
 * only starts a drag. Each frame while the panel is up, Update applies momentum, shows only the
 * children inside a vertical band, greys out the ad button once noAd is set, and reads mouse
 * input. PurchaseCoins sets isWait, which blocks new presses until the billing manager reports
 * isConsumed.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Security;

public class BillingMng : MonoBehaviour
{
	public bool isWait;
	public LayerMask clickLayer;
	public AudioClip buttonSound;
	public bool isUp;
	public SpriteRenderer addButton;
	public Collider2D addButtonCollider;
	public Transform scrollTrans;
	public GameObject[] childObjects;

	public bool isTouched;
	
	private bool isTouchMoved;
	private float yPosition;
	private float fStartTime;
	private float smoothMove;
	private float fResistanceFactor = 0.96f;
	private bool isSmoothMove;
	private float scrollCheckValue;

	void Start()
	{
		GameBillingManagerExample.init();
	}

	/// <summary>
	/// Moves the list by a pixel delta scaled by screenDelta * 0.25 and clamps it to 0..175 local
	/// units; for example, f = 40 with screenDelta = 2 adds 20.
	/// </summary>
	void UpdateScroll(float f)
	{
		Vector3 vec = scrollTrans.localPosition;

		vec.y += f * SharData.instance.screenDelta * 0.25f;

		if(vec.y < 0) vec.y = 0;
		else if(vec.y > 175) vec.y = 175;

		scrollTrans.localPosition = vec;
	}
	
	/// <summary>
	/// Scrolls the list back to the top and clears isWait. It then snaps the panel to y = -1953 and
	/// eases it up to -792 over 0.75 s.
	/// </summary>
	public void BillingUp()
	{
		Debug.Log("BllingUp");
		scrollCheckValue =  Screen.height * 0.00390625f;
		ResetPosition();
		isWait = false;
		isUp = true;
		transform.position = new Vector3(400,-1953,-200);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(400,-792,-200), "time", 0.75f, "easetype", iTween.EaseType.easeOutCirc)); 
	}

	/// <summary>
	/// Reverses BillingUp with a 0.25 s linear slide down. Clearing isUp stops Update from handling
	/// input or scrolling.
	/// </summary>
	public void BillingDown()
	{
		isUp = false;
		transform.position = new Vector3(400,-792,-200);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(400,-1953,-200), "time", 0.25f, "easetype", iTween.EaseType.linear)); 
	}

	void ResetPosition()
	{
		scrollTrans.localPosition = Vector3.zero;
	}

	void Update()
	{
		if(!isUp) return;

		// Momentum decays by 0.96 each frame, so a speed of 1 falls below the 0.01 cutoff after
		// about 113 frames.
		if(isSmoothMove)
		{
			UpdateScroll(smoothMove);
			smoothMove *= fResistanceFactor;
			if(Mathf.Abs(smoothMove) < 0.01f) isSmoothMove = false;
		}

		// Children are active only while their world y lies between -1370 and -375. Items scrolled
		// outside that window are hidden.
		for(int i = 0; i < childObjects.Length; i++)
		{
			if(childObjects[i].transform.position.y < -1370)
			{
				childObjects[i].SetActive(false);
			}
			else if(childObjects[i].transform.position.y > -375)
			{
				childObjects[i].SetActive(false);
			}
			else
			{
				childObjects[i].gameObject.SetActive(true);
			}
		}

		// Once the collider is off, the raycast can no longer hit this button, so it can't be
		// bought again.
		if(SharData.instance.noAd)
		{
			addButton.color = Color.gray;
			addButtonCollider.enabled = false;
		}
		// Inside the if, a hit collider with a known tag buys that product. Any other press starts
		// a drag and stops the current momentum.
		if(Input.GetMouseButtonDown(0) && !isWait)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1000, clickLayer);
			
			//clicked
			if(hit.collider != null)
			{
				if(GameBillingManagerExample.isInited)
				{
					if(hit.collider.CompareTag("skill1"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("gold5000");
					}
					else if(hit.collider.CompareTag("skill2"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("gold25000");
					}
					else if(hit.collider.CompareTag("skill3"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("gold50000");
					}
					else if(hit.collider.CompareTag("skill4"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("gold100000");
					}
					else if(hit.collider.CompareTag("skill5"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("gold200000");
					}
					else if(hit.collider.CompareTag("skill6"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("noaditem");
					}
					else if(hit.collider.CompareTag("skillbuy1"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("itemobject1");
					}
					else if(hit.collider.CompareTag("skillbuy2"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("itemobject2");
					}
					else if(hit.collider.CompareTag("skillbuy3"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("itemobject3");
					}
					else if(hit.collider.CompareTag("skillbuy4"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("itemobject4");
					}
					else if(hit.collider.CompareTag("skillbuy5"))
					{
						iTween.PunchScale(hit.collider.gameObject, new Vector3(0.25f, 0.25f, 0), 0.5f);
						PurchaseCoins("itemobject5");
					}
					else
					{
						isTouched = true;
						yPosition = Input.mousePosition.y;
						fStartTime = Time.time;
						isSmoothMove = false;
					}

					
				}
				else
				{
					isTouched = true;
					yPosition = Input.mousePosition.y;
					fStartTime = Time.time;
					isSmoothMove = false;
				}
			}
			else
			{
				isTouched = true;
				yPosition = Input.mousePosition.y;
				fStartTime = Time.time;
				isSmoothMove = false;
			}
		}
		else if(Input.GetMouseButton(0))
		{
			// Scrolling starts only after the finger travels more than screenDelta pixels, so a
			// tap with slight jitter doesn't move the list.
			if(isTouched)
			{
				if(isTouchMoved)
				{
					float temp = Input.mousePosition.y - yPosition;
					UpdateScroll(temp);
					yPosition = Input.mousePosition.y;
				}
				else 
				{
					float temp = Input.mousePosition.y - yPosition;
					if(Mathf.Abs(temp) > SharData.instance.screenDelta)
					{
						isTouchMoved = true;
						UpdateScroll(temp);
						yPosition = Input.mousePosition.y;
					}
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(isTouched && isTouchMoved)
			{
				// The release speed is the last movement divided by the time since the press,
				// scaled per frame and doubled. For example, 30 px, 0.5 s and deltaTime 0.016 give
				// 1.92.
				smoothMove = (Input.mousePosition.y - yPosition)/(Time.time-fStartTime) * Time.deltaTime * 2f;
				isSmoothMove = true;
			}
			isTouched = false;
			isTouchMoved = false;
		}

		// The isConsumed flag is reset here so the next purchase waits for its own completion.
		if(isWait && GameBillingManagerExample.isConsumed)
		{
			GameBillingManagerExample.isConsumed = false;
			
			isWait = false;
		}
	}

	void PurchaseCoins(string code)
	{
		// isWait is set before the call, so a second tap can't start a parallel purchase while
		// this one is pending.
		isWait = true;
		GameBillingManagerExample.purchase(code);
	}
}
