/*
 * Runs a reward-ad button whose payout is the max-stage bonus gold, with a floor of 50. Each
 * frame, it shows the reward, a not-ready sprite with init retries, or the cooldown left. A click
 * shows the ad only if it is ready and at least 5 minutes have passed since the last finished
 * view. A finished ad adds gold, bumps two achievement counters, stores the view time and saves.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
//영화 관련 광고 보기

public class MovieTimeMng : MonoBehaviour
{
	public Collider2D myColl;
	public SpriteRenderer mySpriteRenderer;
	public Sprite[] sprites;

	public TextMesh timeText;
	public TextMesh goldText;

	bool isAdShow;

	int advertisementGold;

	public string gameID;
	public string zoneId;

	//유니티 어드에서 10초 간격으로 초기화해줘야 해서 
	//만약에실패하면 다시 그렇게 10초마다 체크해서 초기화 해주는거고
	float initTime;

	void Start()
	{
		//광고 보상
		advertisementGold = SharData.instance.GetMaxStageBonusGold();
		if (advertisementGold < 50)
		{
			advertisementGold = 50;
		}
		
		ConfigureAndInitializeUnityAds();
	}

	void OnMouseDown()
	{
		bool canWatch = false;
		DateTime getTime;
		// If parsing fails, getTime stays DateTime.MinValue, so the span is huge and watching is
		// allowed.
		DateTime.TryParse(SharData.instance.adviewStringTime, out getTime);
		TimeSpan ts = DateTime.Now - getTime;

		if (ts.TotalMinutes >= 5.0)
		{
			canWatch = true;
		}

		if (Advertisement.isReady(zoneId) && canWatch)
		{
			ShowAdvertisement();
		}
	}

	void ShowAdvertisement()
	{
		// Blocks a second Show until the result callback clears the flag.
		if (isAdShow)
			return;

		isAdShow = true;

		
		ShowOptions so = new ShowOptions();
		so.pause = true;
		so.resultCallback = result => 
		{
			switch (result)
			{
			    case ShowResult.Finished: 
					SharData.instance.playerGold += advertisementGold;
					SharData.instance.achiveValues[4] += advertisementGold; 
					SharData.instance.achiveValues[10]++;
					isAdShow = false;
					// The round-trip "o" format is used so that TryParse can read the value back.
					SharData.instance.adviewStringTime = System.DateTime.Now.ToString("o");
					SharData.instance.SaveUserData();
					break;
			    case ShowResult.Skipped: 
					isAdShow = false;
					break;
			    case ShowResult.Failed: 
					isAdShow = false;
					break;
			}
		};

		Advertisement.Show(zoneId, so);
	}


	public void ConfigureAndInitializeUnityAds()
	{
		if (Advertisement.isInitialized)
		{
			return;
		}

		Advertisement.debugLevel = Advertisement.DebugLevel.None;
		Advertisement.Initialize(gameID, false);
	}
	
	void Update()
	{
		//watch ad
		bool canWatch = false;
		DateTime getTime;
		DateTime.TryParse(SharData.instance.adviewStringTime, out getTime);
		TimeSpan ts = DateTime.Now - getTime;

		if (ts.TotalMinutes >= 5.0)
		{
			canWatch = true;
		}

		if (canWatch &&  Advertisement.isReady(zoneId))
		{
			mySpriteRenderer.sprite = sprites[0];
			timeText.gameObject.SetActive(false);
			goldText.text = advertisementGold.ToString();
			goldText.gameObject.SetActive(true);
		}
		else if (canWatch && !Advertisement.isReady(zoneId))
		{
			mySpriteRenderer.sprite = sprites[1];
			timeText.gameObject.SetActive(false);
			goldText.text = advertisementGold.ToString();
			goldText.gameObject.SetActive(true);
			// A value of 0 means initialize now and then wait 10 s; the countdown clamps at 0 so
			// the next frame retries.
			if (initTime == 0)
			{
				ConfigureAndInitializeUnityAds();
				initTime = 10;
			}
			else
			{
				initTime -= Time.deltaTime;
				if (initTime < 0)
				{
					initTime = 0;
				}
			}
		}
		else
		{
			// For example, 2 min 15 s after a view this shows 02:44.
			int leftMin = 4 - ts.Minutes;
			int leftSec = 59 - ts.Seconds;

			mySpriteRenderer.sprite = sprites[1];
			timeText.text = leftMin.ToString("00") + ":" + leftSec.ToString("00");
			timeText.gameObject.SetActive(true);
			goldText.gameObject.SetActive(false);
		}
			

	}
}
