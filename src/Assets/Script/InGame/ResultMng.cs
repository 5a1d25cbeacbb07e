/*
 * Runs the end-of-stage result screen as a timed sequence driven from FixedUpdate. SetResult shows
 * the clear or fail banner and calls ResultOpen, which saves and submits progress, fills the three
 * mission labels and check boxes from the stage's saved bits, and starts the sequence after a
 * one-second delay. FixedUpdate then steps stateNum upward: award newly met missions, show the
 * perfect badge, open the treasure box and count up the gold, show SP and grant a random bonus
 * skill. Player data is read and written through SharData.instance, and a rewarded ad offer is
 * armed after several results and paid out in ShowAdvertisement's callback.
 */
using UnityEngine;
using System;

using UnityEngine.Advertisements;

public class ResultMng : MonoBehaviour {

	public string gameID;
	public string zoneId;

	/// <summary>
	/// Set before an ad is shown and never cleared here, so it blocks both a second
	/// ShowAdvertisement call and the offer in FixedUpdate for the rest of this component's life.
	/// </summary>
	bool isAdShow;
	
	public GameObject yesNoObject;
	public GameObject clearObject;
	public GameObject failObject;
	public TextMesh[] texts;
	public GameObject[] checkBoxs;
	
	public GameObject perfectObject;
	public GameObject failBoxObject;

	public TextMesh addGoldPoint;
	public TextMesh addSpPoint;

	public AudioClip[] effectSound;
	public int stateNum;

	public GameObject videoObject;
	public TrasureBoxMng traserMng;
	public SpriteRenderer[] iconRenderers;
	public Sprite[] skillIcons;

	public TextMesh bonusgoldText;

	private float stateTime;
	/// <summary>
	/// Count of missions checked on the latest mission pass, counting both saved and newly met
	/// ones; stage 2 compares it with 3 to decide on the perfect badge.
	/// </summary>
	private int allCheckIng;

	/// <summary>
	/// Gold value currently shown by the count-up, raised by upGold each tick until it reaches
	/// gameResultPoints[0].
	/// </summary>
	private int viewGold;

	bool isGameClear;

	private int advertisementGold;
	/// <summary>
	/// Step size of the gold count-up: 10% of the earned gold, at least 1, or 0 when nothing was
	/// earned.
	/// </summary>
	private int upGold = 1;

	/// <summary>
	/// Gates FixedUpdate so the sequence starts only once DelayStart runs, one second after
	/// ResultOpen.
	/// </summary>
	private bool isUpdateStart;
	/// <summary>
	/// Sub-state for stage 3: 0 chooses the path, 1 to 3 are the clear path (shake, open box,
	/// light, count), 5 is the fail path's count-up.
	/// </summary>
	private int resultState2;

	private void DelayStart()
	{
		isUpdateStart = true;
	}

	/// <summary>
	/// Set by ResultOpen when the ad roll passes; while it is true, FixedUpdate shows the video
	/// offer as soon as an ad is ready.
	/// </summary>
	bool isShowAdd;

	private void ShowAdvertisement(){
		if (isAdShow) {
			return;
		}
		
		isShowAdd = false;
		// Resetting movieCount restarts the count of results needed before the next offer.
		SharData.instance.movieCount = 0;
		isAdShow = true;
		Advertisement.Show(zoneId,new ShowOptions{
			pause= true,resultCallback= result => {
				
				switch(result)
				{
				case ShowResult.Finished:
					// Only a finished view pays out; skipped or failed views leave gold and the
					// offer untouched.
					SharData.instance.playerGold+=advertisementGold;
					SharData.instance.achiveValues[4]=SharData.instance.achiveValues[4]+ advertisementGold;
					SharData.instance.achiveValues[10]=SharData.instance.achiveValues[10]+1;
					videoObject.SetActive(false);
					break;
				case ShowResult.Skipped:
					break;
				case ShowResult.Failed:
					break;
				}
			}
		});
	}
	
	/// <summary>
	/// Pending bonus skill indexes, -1 meaning none; stage 5 grants one per half second into
	/// iconRenderers 0 to 2.
	/// </summary>
	private int bonusSKillType1=-1;
	private int bonusSKillType2=-1;
	private int bonusSKillType3=-1;

	void FixedUpdate()
	{
		if (!isUpdateStart) {
			return;
		}

		// Re-evaluated every tick, so the offer shows as soon as the ad is ready even partway
		// through the sequence.
		if (Advertisement.isReady(zoneId) && isShowAdd && !isAdShow) {

			// Ad reward is three times bonusPoint[1] with a floor of 50, e.g. 10 gives 30, raised
			// to 50; 40 gives 120.
			advertisementGold =  SharData.instance.bonusPoint[1]*3;
			if(advertisementGold<50)
			{
				advertisementGold=50;
			}

			bonusgoldText.text = advertisementGold.ToString();
			videoObject.SetActive(true);
		}


		if(stateNum==1)
		{
			//为了用户体验，结算要从上到下


			if(isGameClear)
			{
				traserMng.gameObject.SetActive(true);
				stateTime+=Time.deltaTime;
				if(stateTime>=0.5f)
				{
					// Flat stage index with 16 sub-stages per stage; stageSelected 2 and
					// stageSubSelected 3 give 34.
					int stageNum= SharData.instance.stageSelected*16+SharData.instance.stageSubSelected-1;
					allCheckIng=0;
					byte gtemp =  SharData.instance.GetStageData(stageNum);
					bool isTaskAllcheck=false;
					// Each pass awards at most one newly met mission because of the break below,
					// so missions light up one by one every half second; only a pass that reaches
					// i == 2 without a new award moves to stage 2.
					for(int i=0;i<3;i++)
					{
						// Bit i+1 of the stage byte records mission i as already done; done
						// missions are only counted, not paid again.
						if( !SharData.instance.GetBitData(gtemp,i+1))
						{
							bool missionDone=false;
							switch( SharData.instance.missionTypes[i])
							{
							// Type 0 is the only upper-limit mission: it passes while the count
							// stays at or under the target; every other type needs the count to
							// reach the target.
							case 0:
								if(SharData.instance.checkMissionCounts[0]<=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							case 1:
								if(SharData.instance.checkMissionCounts[1]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							case 2:
								if(SharData.instance.checkMissionCounts[2]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							case 3:
								if(SharData.instance.checkMissionCounts[3]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							case 4:
								if(SharData.instance.checkMissionCounts[4]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							case 5:
								if(SharData.instance.checkMissionCounts[5]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;

							case 6:
								if(SharData.instance.checkMissionCounts[6]>=SharData.instance.missionMaxVale[i])
								{
									missionDone=true;
								}
								break;
							}

							if(missionDone)
							{
								// Reward is bonusPoint[1] scaled by 0.9 plus 0.1 per playerSoloGp,
								// truncated; 100 with playerSoloGp 6 gives about 150. The same
								// amount goes to gold, achievement slot 4 and the result gold that
								// the count-up later shows.
								SharData.instance.playerGold = SharData.instance.playerGold+(int)(SharData.instance.bonusPoint[1]*(0.9f+SharData.instance.playerSoloGp*0.1f));
								SharData.instance.achiveValues[4]=SharData.instance.achiveValues[4]+(int)(SharData.instance.bonusPoint[1]*(0.9f+SharData.instance.playerSoloGp*0.1f));
								SharData.instance.gameResultPoints[0]=SharData.instance.gameResultPoints[0]+(int)(SharData.instance.bonusPoint[1]*(0.9f+SharData.instance.playerSoloGp*0.1f));
								allCheckIng++;
								checkBoxs[i].SetActive(true);
								// The bit is written back to the stage data at once, so the next
								// pass treats this mission as already done.
								gtemp = SharData.instance.SetBitData( gtemp,i+1,true);
								iTween.ScaleFrom(checkBoxs[i],iTween.Hash("scale",new Vector3(4,4,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
								SharData.instance.PlayEffect( effectSound[0]);

								SharData.instance.SetStageData(stageNum,gtemp);
								break;
							}
							

						}else{
							allCheckIng++;
						}

						if(i==2)
						{
							isTaskAllcheck=true;
						}
					}

					if(isTaskAllcheck)
					{
						stateNum=2;
					}


					stateTime=0.0f;
				}

			}else{

				//실패한경우는  동일.
				traserMng.gameObject.SetActive(false);
				// A failed stage skips mission rewards entirely and goes straight to the gold
				// count-up after half a second.
				stateTime+=Time.deltaTime;
				if(stateTime>=0.5f)
				{
					failBoxObject.SetActive(true);
					iTween.ScaleFrom(failBoxObject,iTween.Hash("scale",new Vector3(4,4,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
					SharData.instance.PlayEffect( effectSound[0]);
					// E.g. 235 earned gold gives 23 per tick: 23, 46, ... 230, then 253 is clamped
					// to 235 after 11 ticks; 9 earned gives 0, raised to 1.
					upGold =	(int) (SharData.instance.gameResultPoints[0]*0.1f);
					if(upGold<=1)
					{
						upGold=1;
					}
					if(SharData.instance.gameResultPoints[0]==0)
					{
						upGold=0;
					}
					stateNum=3;
					stateTime=0.0f;

				}

			}

		}
		else if(stateNum==2)
		{
			stateTime+=Time.deltaTime;
			if(stateTime>=0.1f)
			{

				// Skips the animation when ResultOpen already showed the badge from saved bits, so
				// a stage perfected earlier is not re-announced.
				if(!perfectObject.activeSelf&&allCheckIng==3)
				{
					perfectObject.SetActive(true);
					iTween.ScaleFrom(perfectObject,iTween.Hash("scale",new Vector3(4,4,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
					SharData.instance.PlayEffect( effectSound[0]);
				}

				upGold =	(int) (SharData.instance.gameResultPoints[0]*0.1f);
				if(upGold<=1)
				{
					upGold=1;
				}
				if(SharData.instance.gameResultPoints[0]==0)
				{
					upGold=0;
				}
				stateNum=3;
				stateTime=0.0f;
			}

		}else  if(stateNum==3)
		{

			// The count-up stages keep adding time until the wait passes and then do not reset
			// stateTime, so the value rises every tick until it is clamped.
			switch(resultState2)
			{
				case 0:
				   if(isGameClear)
				   {
						resultState2=1;

						iTween.ShakeRotation(traserMng.gameObject,iTween.Hash("x", 5,"z",30,"time",1,"easetype",iTween.EaseType.easeInBack));
					}else{
						// Failure goes to the count-up without the treasure box shake and opening.
						resultState2=5;
					}
					break;

				case 1:
					if(stateTime>=1.0f)
					{
						traserMng.OpenBox();
						stateTime=0.0f;
						resultState2=2;
					}else{
						
						stateTime+=Time.deltaTime;
					}
					break;
				case 2:
					// A very short pause so the light follows the box opening by about one tick.
					if(stateTime>=0.02f)
					{
						traserMng.OpenLight();
						stateTime=0.0f;
						resultState2=3;
					}else{
						
						stateTime+=Time.deltaTime;
					}
					break;

				case 3:
					if(stateTime>=1.0f)
					{
						if(!addGoldPoint.gameObject.activeSelf)
						{
							addGoldPoint.gameObject.SetActive(true);
							SharData.instance.PlayEffect( effectSound[0]);
						}
						
						viewGold+=upGold;
						if(viewGold>=SharData.instance.gameResultPoints[0])
						{
							viewGold=SharData.instance.gameResultPoints[0];
							stateNum=4;
							stateTime=0.0f;
						}
						addGoldPoint.text = viewGold.ToString();

					}else{
						stateTime+=Time.deltaTime;
					}
					break;
				case 5:
					if(stateTime>=0.5f)
					{
						if(!addGoldPoint.gameObject.activeSelf)
						{
							addGoldPoint.gameObject.SetActive(true);
							SharData.instance.PlayEffect( effectSound[0]);
						}
						
						viewGold+=upGold;
						if(viewGold>=SharData.instance.gameResultPoints[0])
						{
							viewGold=SharData.instance.gameResultPoints[0];
							// The fail path ends here and skips the SP display and bonus skill
							// roll.
							stateNum=6;
							stateTime=0.0f;
						}
						addGoldPoint.text = viewGold.ToString();
					}else{
						stateTime+=Time.deltaTime;
					}
					break;
				}


		}
		
		else if(stateNum==4)
		{
			stateTime+=Time.deltaTime;
			if(stateTime>=0.5f)
			{
				addSpPoint.gameObject.SetActive(true);
				addSpPoint.text ="+"+ SharData.instance.gameResultPoints[1].ToString()+" SP";
				iTween.ScaleFrom(addSpPoint.gameObject,iTween.Hash("scale",new Vector3(4,4,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
				SharData.instance.PlayEffect( effectSound[0]);

				bonusSKillType1=-1;
				bonusSKillType2=-1;
				bonusSKillType3=-1;

				stateTime=0.0f;
				stateNum=5;
					// Random.Range with ints excludes 100, so the roll is 0 to 99: below 15 gives
					// skill 1 (15%), 15-24 skill 0 (10%), 25-34 skill 2 (10%), 35-41 skill 3 (7%),
					// 42-44 skill 4 (3%), and 45 or above grants nothing (55%).
					int bonus =UnityEngine.Random.Range(0,100);
					if(bonus<15)
					{
					bonusSKillType1=1;
					}else if(bonus<25){
					bonusSKillType1=0;
					}else if(bonus<35){
					bonusSKillType1=2;
					}else if(bonus<42){
					bonusSKillType1=3;
					}else if(bonus<45){
					bonusSKillType1=4;
					}
			}
		}else if(stateNum==5)
		{
			stateTime+=Time.deltaTime;
			if(stateTime>=0.5f)
			{
				stateTime=0.0f;

				// One pending skill is granted per half second, in slot order, and cleared so the
				// next tick moves to the following slot.
				if(bonusSKillType1>=0)
				{
					iconRenderers[0].sprite = skillIcons[bonusSKillType1];
					iconRenderers[0].gameObject.SetActive(true);
					iTween.ScaleFrom(iconRenderers[0].gameObject,iTween.Hash("scale",new Vector3(2,2,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
					SharData.instance.skillCount[bonusSKillType1]=SharData.instance.skillCount[bonusSKillType1]+1;
					bonusSKillType1=-1;
				}else if(bonusSKillType2>=0)
				{
					iconRenderers[1].sprite = skillIcons[bonusSKillType2];
					iconRenderers[1].gameObject.SetActive(true);
					iTween.ScaleFrom(iconRenderers[1].gameObject,iTween.Hash("scale",new Vector3(2,2,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
					SharData.instance.skillCount[bonusSKillType2]=SharData.instance.skillCount[bonusSKillType2]+1;
					bonusSKillType2=-1;
				}else if(bonusSKillType3>=0)
				{
					iconRenderers[2].sprite = skillIcons[bonusSKillType3];
					iconRenderers[2].gameObject.SetActive(true);
					iTween.ScaleFrom(iconRenderers[2].gameObject,iTween.Hash("scale",new Vector3(2,2,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBounce));
					SharData.instance.skillCount[bonusSKillType3]=SharData.instance.skillCount[bonusSKillType3]+1;
					bonusSKillType3=-1;
				}
				
				// Once no skill is pending the sequence moves on, which happens on the first tick
				// when the roll granted nothing.
				if(bonusSKillType1<0&&bonusSKillType2<0&&bonusSKillType3<0)
				{
					stateNum=6;
				}


			}
		}else if(stateNum==6)
		{
			// Without a server connection the yes/no prompt is shown; either way the sequence
			// settles in stage 7, which FixedUpdate does nothing for.
			if(!SharData.instance.isServerConnected)
			{
				yesNoObject.SetActive(true);
				stateNum=7;
			}
			stateNum=7;
			
		}
	}

	
	private void ResultOpen(bool save)
	{
		// Progress is saved and the score submitted before the screen animates, so rewards granted
		// later by the sequence are not part of this save.
		SharData.instance.SaveUserData();
		bool isSubmit =SharData.instance.SubmitScore();
		traserMng.gameObject.SetActive(save);
		
		videoObject.SetActive(false);
		Invoke("DelayStart",1.0f);

		SharData.instance.movieCount=SharData.instance.movieCount+1;
		// Int Range excludes 5, so the threshold is 3 or 4: a movieCount of 3 arms the offer half
		// the time and 4 or more always does.
		int randomValue = UnityEngine.Random.Range(3,5);
		//3판이후...



		if(randomValue<=SharData.instance.movieCount)
		{
			isShowAdd=true;
			ConfigureAndInitializeUnityAds();

		}

		isGameClear=save;
		stateNum=1;
		stateTime=0.0f;
		// Hidden first, then set again below from the saved mission bits.
		perfectObject.SetActive(false);


		// Language 0 shows Korean labels with progress as count/target; any other language shows
		// English labels with the target only.
		if(SharData.instance.language==0){
			int max = 3;
			for(int i=0;i<max;i++)
			{
				string tempStr=string.Empty;
				switch( SharData.instance.missionTypes[i])
				{
				case 0:
					tempStr= (SharData.instance.missionMaxVale[i]).ToString() + "턴 이하("+SharData.instance.checkMissionCounts[0].ToString()+"/"+SharData.instance.missionMaxVale[i]+")";
					break;
				case 1:
					//파란 블록____개 이상 파괴하기
					tempStr= "파란 블럭 " + (SharData.instance.missionMaxVale[i]).ToString() + "개 이상("+SharData.instance.checkMissionCounts[1].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 
					//파란 블럭 20개 이상 (17/20)
					break;
				case 2:
					//초록 블록____개 이상 파괴하기
					tempStr= "초록 블럭"+ (SharData.instance.missionMaxVale[i]).ToString() + "개 이상("+SharData.instance.checkMissionCounts[2].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 
					//초록 블럭 20개 이상 (17/20)
					break;
				case 3:
					tempStr= "빨간 블럭 " + (SharData.instance.missionMaxVale[i]).ToString() + "개 이상("+SharData.instance.checkMissionCounts[3].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 
					//빨간 블럭 20개 이상 (17/20)
					break;
				case 4:
					tempStr= "노란 블럭 " + (SharData.instance.missionMaxVale[i]).ToString() + "개 이상("+SharData.instance.checkMissionCounts[4].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 
					//노란 블럭 20개 이상 (17/20)
					break;
				case 5:
					//콤보____회 이상 성공시키기
					tempStr= "콤보 합계" + (SharData.instance.missionMaxVale[i]).ToString() + " 이상("+SharData.instance.checkMissionCounts[5].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 
					//콤보 합계 20개 이상 (17/20)
					break;
				case 6:
					tempStr= "스킬 성공 횟수 " + (SharData.instance.missionMaxVale[i]).ToString() + "번 이상("+SharData.instance.checkMissionCounts[6].ToString()+"/"+SharData.instance.missionMaxVale[i]+")"; 

					break;
				}
				
				texts[i].text=tempStr;

			}

		}else{
			int max = 3;
			for(int i=0;i<max;i++)
			{
				string tempStr=string.Empty;
				switch( SharData.instance.missionTypes[i])
				{
				case 0:
					
					tempStr= "Turn Count Less " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 1:

					tempStr= "Blue Block Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 2:
					
					tempStr= "Green Block Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 3:
					
					tempStr= "Red Block Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 4:
					
					tempStr= "Yellow Block Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 5:

					tempStr= "Max Combo Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				case 6:
					
					tempStr= "Skill Count Over " + (SharData.instance.missionMaxVale[i]).ToString();
					break;
				}
				
				texts[i].text=tempStr;
			}
		}

		// Same stage index as the mission pass; boxes reflect missions saved before this result,
		// and newly met ones are added by stage 1.
		int stageNum= SharData.instance.stageSelected*16+SharData.instance.stageSubSelected-1;
		int totalCheckNum =0;
		byte gtemp =  SharData.instance.GetStageData(stageNum);
		for(int i=0;i<3;i++)
		{
			if( SharData.instance.GetBitData(gtemp,i+1))
			{
				checkBoxs[i].SetActive(true);
				totalCheckNum++;
			}else{
				checkBoxs[i].SetActive(false);
			}
		}
		if(totalCheckNum==3)
		{
			perfectObject.SetActive(true);
		}else{
			perfectObject.SetActive(false);
		}
	}

	public void ConfigureAndInitializeUnityAds() {
		// Initialization runs once; later calls return early.
		if(Advertisement.isInitialized) { return ; }

		Advertisement.debugLevel = Advertisement.DebugLevel.None;
		Advertisement.Initialize(gameID,false);
		
	}
	

	/// <summary>
	/// Shows the clear banner for true or the fail banner for false, then hands the same flag to
	/// ResultOpen as the clear state.
	/// </summary>
	private void SetResult(bool b)
	{
		if(b)
		{
			clearObject.SetActive(true);
		}else{
			failObject.SetActive(true);
		}

		ResultOpen(b);

	}
}
