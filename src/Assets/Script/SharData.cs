/*
 * Keeps one long-lived game-state object that holds player stats, owned animals, per-stage clear
 * and star bits, achievements and mission counters for the rest of the game. The instance property
 * creates it on first use and loads saved values from PlayerPrefs through GetSaveUserData;
 * SaveUserData writes them back under the same keys. Stage layouts and achievement prices are
 * parsed from comma- and backtick-separated text resources. Background music changes through a
 * fade state machine stepped in Update, and leaderboard calls go to Google Play only while the
 * connection state is connected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

public class SharData  : MonoBehaviour
{
    /// <summary>
    /// Every leaderboard call in this class (load, show, submit, read back) uses this one
    /// identifier.
    /// </summary>
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Compared with the number returned by the remote lookup in VersionCheck(double); only the
	/// integer parts decide between updateLog 1 and 2.
	/// </summary>
	public double version = 1.5;

	public GPLeaderBoard loadedLeaderBoard;
    public float screenDelta = 1.0f;

	private GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;
	/// <summary>
	/// Never assigned here, so LoadScore and GetCurrentPlayerScore receive the enum's default
	/// value.
	/// </summary>
	private GPCollectionType displayCollection;

	string playerName = string.Empty;

	public bool noAd;

	public int itemSkillAtkUp = 1;
	/// <summary>
	/// Reset to 0 and its limits reloaded per enemy by GetEnemy from animalSkills and
	/// animalSkillCounts.
	/// </summary>
	public int disAttack = 0;
	public int maxDisAttack = 1;
	public int maxDisAttackCount = 1;
	public int buffDamCount = 0;
	public int buffAtkCount = 0;

	public float buffAtkValue = 1.0f;
	public float buffDamValue = 1.0f;

	public int language = 1;
	public int stageSelected = 0;
	public int stageSubSelected = 0;
	public int stageNowEnemy = 0;
	public int stageMaxEnemy = 1;
	public int normalAdCount = 0;
	public int movieCount = 0;
	public int newChNum = -1;
	
	public bool gamePlayed = false;
	
	AudioSource myBgmAudio;
	AudioSource myEffectAudio;

	private int [] enemyAtks;
	private int [] enemyHps;
	private int [] enemeySkill;
	private int [] enemeyKind;
	
	/// <summary>
	/// Clip waiting to be swapped onto the music source by the fade in Update.
	/// </summary>
	AudioClip changeAudio;

	
	public int playerhelperAnimal1 = -1;
	public int playerhelperAnimal2 = -1;
	
	public bool effectEnable = true;
	public bool soundEnable = true;

	
	float effectVolume = 1.0f;
	float musicVoluem = 0.75f;
	/// <summary>
	/// Fade state: 0 idle, 1 fading the current music out, 2 fading the new music in up to
	/// musicVoluem.
	/// </summary>
	int audioChangeValue = 0;
	
	/// <summary>
	/// Stays 0 until VersionCheck(double) runs; then 1 or 2 when a newer number was found, 3
	/// otherwise.
	/// </summary>
	public int updateLog = 0;

	public int tutorialState= 0;
	private float eAtk = 1.0f;
	private float pHp = 0;
	private float eHp = 0;
	private int pSkill = 0;
	private int pGold = 0;
	private int pSAtk = 1;
	private int psHp = 1;
	private int psGp = 1;

	public int ahchiveMax = 0;
	public int achiveAllLevel = 0;
	public int [] achiveAllPrice; 

	/// <summary>
	/// All four achievement arrays hold 13 entries, the fixed count used by UpdateAchiveMent,
	/// SaveUserData, GetSaveUserData and IntiData.
	/// </summary>
	public int [] achiveValues = new int[13];
	public int[] achiveGets = new int[13];
	public int [] achiveMaxValues = new int[13];
	public int [] achivePrice = new int[13];
	
	/// <summary>
	/// IntiData sets every slot to -1 except slot 0, which it sets to 1.
	/// </summary>
	public int[] animalData = new int[100];
	public byte[] animalEvolution = new byte[100];
	/// <summary>
	/// Each byte is one sub-stage, 16 per stage group: bit 0 is the open or cleared flag tested by
	/// GetMaxStageBonusGold, bits 1 to 3 are the stars counted by GetStarCount and SubmitScore.
	/// </summary>
	public byte[] stageData =  new byte[200];
	
	public int playerSelectAnaimal = 0;
	private float animalAtk = 0;
	private float animalHp = 0;
	/// <summary>
	/// Overwritten by field 4 of the stage line in UpdateStageValueFromFile.
	/// </summary>
	public int rockCount = 3;
	
	#region level Data
	
	/// <summary>
	/// Parallel arrays with one entry per enemy of the loaded sub-stage, reallocated by
	/// UpdateStageValueFromFile and read at index stageNowEnemy.
	/// </summary>
	private int [] animalTypes;
	private int [] animalEvolutions;
	private float [] animalAtks;
	private int [] animalHps;
	private int [] animalSkills;
	private int [] animalSkillCounts;
	public float[] animalSizes;
	
	public  int [] skillCount = new int[6];
	public  int [] missionTypes = new int[3];
	public  int [] missionMaxVale = new int[3];
	public  int [] bonusPoint = new int [3];

	/// <summary>
	/// Zeroed together with gameResultPoints by ResetMissionCount.
	/// </summary>
	public int [] checkMissionCounts = new int [7];
	public int [] gameResultPoints = new int [2];

	public float BOXWIDHT = 115.4f;
	public float BOXHEIGHT = 115.4f;
	public float STARTX = 112.5f;
	public float STARTY = -385.4f;
	#endregion

	//stunning Related
	public GameObject stunEffectObject;
	public int stunCount = 0;
	public bool isShield = false;

	/// <summary>
	/// Asks the App42 score board for the last score stored under the game name "version"; the
	/// answer arrives later through versionCall's scoreEvent, which is wired to
	/// VersionCheck(double).
	/// </summary>
	public void VersionCheck()
	{
		ServiceAPI sp = new ServiceAPI("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
		string lastGame = "version";
		ScoreBoardService scoreBoardService = sp.BuildScoreBoardService();
		scoreBoardService.GetLastGameScore(lastGame, versionCall);
		versionCall.scoreEvent += new VersionCallBack.DelegateScoreEventHandler(VersionCheck);
	}
	/// <summary>
	/// Created with the object, so it exists before the first VersionCheck call hands it to the
	/// request.
	/// </summary>
	VersionCallBack versionCall =new VersionCallBack();
	
	/// <summary>
	/// Example with version 1.5: v 1.7 truncates to 1 like 1.5, so updateLog 1; v 2.0 gives 2; v
	/// 1.5 or lower gives 3. A returned 0 is treated as no answer and also gives 3.
	/// </summary>
	public void VersionCheck(double v)
	{
		Debug.Log(v);
		if(v == 0)
		{
			updateLog = 3;
			return;
		}
		if(version < v)
		{
			int a = (int)version;
			int b = (int)v;
			if(a == b){
				updateLog = 1;	// bug fix;
			}
			else{
				updateLog = 2;	//new ver;
			}
		}
		else{
			
			updateLog = 3; 	// do nothing;
		}
	}
	/// <summary>
	/// Turning sound back on sets musicVoluem (0.75 by default), not whatever volume the source had
	/// before.
	/// </summary>
	public void ChangeSound(bool b){
		soundEnable = b;
		if(!b){
			myBgmAudio.volume = 0;
		}else{
			myBgmAudio.volume = musicVoluem;
		}
	}

	/// <summary>
	/// In state 1 the volume drops 5 per second, so from 0.75 it reaches zero in about 0.15
	/// seconds; then the waiting clip starts and state 2 raises it back. With sound disabled the
	/// clip is swapped at once at volume 0 and the state returns to 0.
	/// </summary>
	void Update()
	{	
		//for audio change
		if(audioChangeValue == 1){
			if(soundEnable)
			{
				myBgmAudio.volume -= Time.deltaTime*5;
				if(myBgmAudio.volume <= 0){
					audioChangeValue = 2;
					myBgmAudio.volume = 0;
					myBgmAudio.clip = changeAudio;
					myBgmAudio.Play();
				}
			}else{
				audioChangeValue = 0;
				myBgmAudio.volume  =0;
				myBgmAudio.clip = changeAudio;
				myBgmAudio.Play();
			}
		}else if(audioChangeValue == 2)	{
			if(soundEnable)
			{
				myBgmAudio.volume += Time.deltaTime*5;
				if(myBgmAudio.volume >= musicVoluem){
					audioChangeValue = 0;
					myBgmAudio.volume = musicVoluem;
				}
			}else{
				audioChangeValue = 0;
				myBgmAudio.volume =0;
				myBgmAudio.clip = changeAudio;
				myBgmAudio.Play();
			}
		}
	}
	
	/// <summary>
	/// When music is already playing, only the clip is stored and the fade-out starts, so the new
	/// clip begins later in Update; otherwise it starts at once and state 2 fades it in. The loop
	/// flag is set right away, so it also applies to the old track while it fades.
	/// </summary>
	public void PlayMusic(AudioClip ad, bool loop)
	{
		if(myBgmAudio == null) return;
		myBgmAudio.loop = loop;
		
		if(myBgmAudio.isPlaying){
			audioChangeValue = 1;
			changeAudio = ad;
		}else
		{
			changeAudio = ad;
			myBgmAudio.clip = ad;
			myBgmAudio.Play();
			audioChangeValue = 2;
		}
	}

	public void PlayMusic(AudioClip ad)
	{
		PlayMusic(ad, true);
	}

	/// <summary>
	/// effectVolume sets the source volume and the volume argument further scales this one shot.
	/// </summary>
	public void PlayEffect(AudioClip ad, float volume)
	{
		if(myBgmAudio == null) return;
		if(!effectEnable) return;
		myEffectAudio.volume = effectVolume;
		myEffectAudio.PlayOneShot(ad, volume);
	}

	public void PlayEffect(AudioClip ad)
	{
		if(myBgmAudio == null) return;
		if(!effectEnable) return;
		myEffectAudio.volume = effectVolume;
		myEffectAudio.PlayOneShot(ad);
	}
	
	/// <summary>
	/// Hooks the connection, score-submit and score-request events; if already connected the player
	/// name is read now, otherwise a connect is started and OnPlayerConnected runs when it
	/// succeeds.
	/// </summary>
	void Start() 
	{
        SA_Singleton<GooglePlayConnection>.instance.addEventListener( "player_connected", OnPlayerConnected );
        GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
        GooglePlayManager.ActionScoreRequestReceived += ActionScoreRequestReceived;

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            OnPlayerConnected();
        }
        else
        {
            SA_Singleton<GooglePlayConnection>.instance.connect();

        }

        
	}
    /// <summary>
    /// Removes the same handlers; the connection listener is removed only when the singleton
    /// exists, so teardown does not create it.
    /// </summary>
    void OnDestroy()
    {
        if (SA_Singleton<GooglePlayConnection>.HasInstance)
        {
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
        }
        GooglePlayManager.ActionScoreSubmited -= OnScoreSbumitted;
        GooglePlayManager.ActionScoreRequestReceived -= ActionScoreRequestReceived;
    }
    /// <summary>
    /// Requests up to 50 scores centred on the player; the result is handled in
    /// ActionScoreRequestReceived.
    /// </summary>
    void LoadScore()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.LoadPlayerCenteredScores(LEADERBOARD_ID, displayTime, displayCollection, 50);
        }
    }
    public void OpenUI()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }
    /// <summary>
    /// Stage group stageNum covers bytes stageNum*16 to stageNum*16+15; e.g. stageNum 2 reads
    /// indices 32 to 47, at most 48 stars. Indices past the array read as 0 through GetStageData.
    /// </summary>
    public int GetStarCount(int stageNum)
    {
        int star = 0;
        int startIndex = stageNum * 16;
        for (int i = startIndex; i < startIndex + 16; i++)
        {
            byte data = GetStageData(i);
            for (int j = 0; j < 3; j++)
            {
                if( GetBitData(data, j + 1))
                {
                    star++;
                }
            }  
        }
        return star;
    }
	/// <summary>
	/// Scores 10 points per star over all stage bytes; five sub-stages with three stars each give
	/// 150. Returns false without sending when not connected; true only means the submit was sent,
	/// and its outcome arrives in OnScoreSbumitted.
	/// </summary>
	public bool SubmitScore()
	{
		int star = 0;
		for (int i = 0; i < stageData.Length; i++)
		{
			byte data = GetStageData(i);
			for (int j = 0; j < 3; j++)
			{
				if (GetBitData(data, j + 1))
				{
					star += 10;
				}
			}
		}
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, star);
            return true;
        }
		return false;

	}
	public void SubmitScore(int score)
	{
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, score);

        }
	}
    /// <summary>
    /// Refreshes loadedLeaderBoard after a score load, returning early when the board is not found.
    /// </summary>
    void ActionScoreRequestReceived(GooglePlayResult obj)
    {
        loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);

        if (loadedLeaderBoard == null)
            return;

        List<GPScore> scores = loadedLeaderBoard.GetScoresList(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);

        GPScore currentPlayer = loadedLeaderBoard.GetCurrentPlayerScore(displayTime, displayCollection);
    }
    public bool isServerConnected = false;
    /// <summary>
    /// Reflects only the outcome of the most recent score submit.
    /// </summary>
    void OnScoreSbumitted(GP_GamesResult result)
    {
        if (result.isFailure)
            isServerConnected = false;
        else
            isServerConnected = true;
    }
	void OnPlayerConnected()
	{
		playerName = SA_Singleton<GooglePlayManager>.instance.player.name;
	}
	public void ResetMissionCount()
	{
		for(int i=0; i<7; i++)
		{
			checkMissionCounts[i] = 0;
		}
		gameResultPoints[0] = 0;
		gameResultPoints[1] = 0;
	}
	/// <summary>
	/// Each enemy takes six fields, so the loop probes index 6, 12, 18 and stops at the end or an
	/// empty field. Example: 17 fields give probes 6 and 12, then 18 is past the end, so the count
	/// is 2.
	/// </summary>
	int CheckCount(string [] stringList)	//check the animal Count in stage
	{
		bool isbreak = false;
		int i = 6;
		int count = 0;
		
		while(!isbreak)
		{
			if(i >= stringList.Length) {
				isbreak = true;
				continue;
			}
			
			if(stringList[i].CompareTo(string.Empty) == 0) {
				isbreak = true;
				continue;
			}
			
			count++;
			i = i+6;
		}
		return count;
	}
	
	
	public void UpdateAchiveMent()
	{
		string filename = "achivement";
		TextAsset ta = (TextAsset)Resources.Load(filename);
		string result = ta.text;
		string [] boxString = result.Split(new char [] {'\n'});
		
		string [] lineString;
		
		lineString = boxString[0].Split(new char [] {','});
		int tmpCount = Int32.Parse(lineString[0]);
		achiveAllPrice = new int[tmpCount]; 
		
		for(int v=0; v < tmpCount; v++)
		{
			achiveAllPrice[v] = Int32.Parse(lineString[v+1]);
		}
		for(int v=0; v < 13; v++)
		{
			lineString = boxString[achiveAllLevel+1].Split(new char [] {','});
			string []tempArr;
			tempArr = lineString[v].Split(new char [] {'`'});
			achiveMaxValues[v] = Int32.Parse(tempArr[0]);
			achivePrice[v] = Int32.Parse(tempArr[1]);
		}
	}

	/// <summary>
	/// Bit 0 is the lowest bit; shift binds tighter than &amp;. Example: data 5 (binary 101) gives
	/// true for count 2 and false for count 1.
	/// </summary>
	public bool  GetBitData(byte data, int count)
	{
		if((data & 1 << count) != 0) return true;
		return false;
	}
	public byte SetBitData(byte data, int count, bool b)
	{
		if(b)
			return System.Convert.ToByte(data | (1<<count));
		// Setting bit 8 or higher gives a value above 255, and Convert.ToByte then throws
		// OverflowException; clearing always stays within a byte.
		return System.Convert.ToByte(data & ~(1 << count));
	}
	public int GetMaxStageBonusGold()
	{
		int bonusGold = 0;
		int maxClear = 0;
        for (int i = 0; i < stageData.Length; i++)
        {
            byte data = GetStageData(i);
			if(!instance.GetBitData(data,0))
			{
				maxClear = i-1;
				break;
			}
        }
        int stageN = maxClear / 16;
		
        stageN++;
		int subStageN = maxClear % 16;
		if(subStageN == 0)
		{
			subStageN = 1;
		}
		string filename = "stage" + stageN.ToString();
        TextAsset ta = (TextAsset)Resources.Load(filename);
        string result = ta.text;
		string [] boxString = result.Split(new char [] {'\n'});
		// A missing line leaves the bonus at 0.
		if(boxString.Length > subStageN)
		{
			string [] lineString = boxString[subStageN].Split(new char [] {','});
			string [] tempStringPoint = lineString[0].Split(new char [] {'`'});
			string [] tempStringType1 = lineString[1].Split(new char [] {'`'});
			string [] tempStringType2 = lineString[2].Split(new char [] {'`'});
			string [] tempStringType3 = lineString[3].Split(new char [] {'`'});
			
			bonusGold = Convert.ToInt32(tempStringPoint[0]);
		}
		return bonusGold;
	}
	/// <summary>
	/// Line layout: field 0 holds three backtick-separated bonus points, fields 1 to 3 are
	/// "type`max" for the three missions, field 4 is rockCount, then six fields per enemy from
	/// index 5: "type`evolution", attack, hp, skill, skill count, size. Malformed numbers throw
	/// from Convert and are not caught here.
	/// </summary>
	public void UpdateStageValueFromFile(int stageNum, int stageSubNum)
	{
		string filename = "stage"+ stageNum.ToString();
		TextAsset ta = (TextAsset)Resources.Load(filename);
		string result = ta.text;
		string [] boxString = result.Split(new char [] {'\n'});
		if(boxString.Length > stageSubNum)
		{
			string [] lineString = boxString[stageSubNum].Split(new char [] {','});
			string [] tempStringPoint = lineString[0].Split(new char [] {'`'});
			string [] tempStringType1 = lineString[1].Split(new char [] {'`'});
			string [] tempStringType2 = lineString[2].Split(new char [] {'`'});
			string [] tempStringType3 = lineString[3].Split(new char [] {'`'});
			
			rockCount = Convert.ToInt32(lineString[4]);
			for(int i =0; i < 3; i++){
				bonusPoint[i] = Convert.ToInt32(tempStringPoint[i]);
			}
			
			missionTypes[0] = Convert.ToInt32(tempStringType1[0]);
			missionMaxVale[0] = Convert.ToInt32(tempStringType1[1]);
			missionTypes[1] = Convert.ToInt32(tempStringType2[0]);
			missionMaxVale[1] = Convert.ToInt32(tempStringType2[1]);
			missionTypes[2] = Convert.ToInt32(tempStringType3[0]);
			missionMaxVale[2] = Convert.ToInt32(tempStringType3[1]);
			
			int animalcount = CheckCount(lineString);
			
			animalTypes = new int[animalcount];
			animalEvolutions= new int[animalcount];
			animalAtks = new float[animalcount];
			animalHps = new int[animalcount];
			animalSkills= new int[animalcount];
			animalSkillCounts= new int[animalcount];
			animalSizes= new float[animalcount];
			
			// Sets the enemy count so callers can keep stageNowEnemy below it when indexing the
			// arrays.
			stageMaxEnemy = animalcount;
			
			for(int i=0; i<animalcount; i++)
			{
				string [] tempString;
				tempString = lineString[5 + (i*6)].Split(new char [] {'`'});
				
				animalTypes[i] = Convert.ToInt32(tempString[0]);
				animalEvolutions[i] = Convert.ToInt32(tempString[1]);
				animalAtks[i] = Convert.ToSingle(lineString[6 + (i*6)]);
				animalHps[i]  = Convert.ToInt32(lineString[7 + (i*6)]);
				animalSkills[i]  = Convert.ToInt32(lineString[8 + (i*6)]);
				animalSkillCounts[i] = Convert.ToInt32(lineString[9 + (i*6)]);
				animalSizes[i] = Convert.ToSingle(lineString[10 + (i*6)]);
			}
		}else
		{
			Debug.Log("bug!!stage Data Not Exist!");
		}
	}
	#region user data field
	/// <summary>
	/// Indices at or past the end are ignored by the setters; the getters return -1 for animal data
	/// and 0 for stage data.
	/// </summary>
	public void SetAnimalEvolution(int i, byte value){
		if(i >= animalEvolution.Length) return;
		animalEvolution[i] = value;
	}
	public void SetAnimalData(int i, int value){
		if(i >= animalData.Length) return;
		animalData[i] = value;
	}
	public int GetAnimalData(int i)
	{
		if(i >= animalData.Length) return -1;
		return animalData[i];
	}
	public int GetAnimalEvolution(int i)
	{
		if(i >= animalEvolution.Length) return -1;
		return animalEvolution[i];
	}
	public bool SetStageData(int i, byte value)
	{
		if(i >= stageData.Length) return false;
		stageData[i] = value;
		return true;
	}
	public byte GetStageData(int i)
	{
		
		if(i >= stageData.Length) return 0;
		return stageData[i];
	}
	#endregion
	
	const int SAVEVERSION = 10;
	/// <summary>
	/// The counts 100 and 200 are stored with the data, and GetSaveUserData reads them back as loop
	/// bounds. Sound flags are packed into one byte, bit 0 effects and bit 1 music, so both on
	/// stores 3.
	/// </summary>
	public void SaveUserData(){
		
		PlayerPrefs.SetInt("version", SAVEVERSION);
		PlayerPrefs.SetInt("atk", playerSoloAtk);
		PlayerPrefs.SetInt("hp", playerSoloHP);
		PlayerPrefs.SetInt("gp", playerSoloGp);
		PlayerPrefs.SetInt("skill", playerSkillPoint);

		PlayerPrefs.SetInt("gold", playerGold);
		PlayerPrefs.SetInt("selectAnimal", playerSelectAnaimal);
		PlayerPrefs.SetInt("selectHelperAnimal1", playerhelperAnimal1);
		PlayerPrefs.SetInt("selectHelperAnimal2", playerhelperAnimal2);
		PlayerPrefs.SetInt("animalCount",100);
		for(int i=0; i < 100; i++)
		{
			PlayerPrefs.SetInt("anmal" + i.ToString(), GetAnimalData(i));	
		}
		for(int i=0; i < 100; i++)
		{
			PlayerPrefs.SetInt("anmalEvolution" + i.ToString(), GetAnimalEvolution(i));	
		}
		
		PlayerPrefs.SetInt("stageCount",200);
		
		for(int i=0; i < 200; i++)
		{
			PlayerPrefs.SetInt("stage" + i.ToString(), GetStageData(i));	
		}
		
		PlayerPrefs.SetInt("tutorialState",tutorialState);
		PlayerPrefs.SetInt("stageSelected",stageSelected);

		PlayerPrefs.SetInt("ahchiveMax",ahchiveMax);
		PlayerPrefs.SetInt("achiveAllLevel",achiveAllLevel);
		for(int i=0; i < 13; i++){
			PlayerPrefs.SetInt("achiveValues"+i.ToString(), achiveValues[i]);
		}
		for(int i=0; i < 13; i++){
			PlayerPrefs.SetInt("achiveGets"+i.ToString(), achiveGets[i]);
		}
		
		for(int i=0; i < 6; i++){
			PlayerPrefs.SetInt("skillCount"+i.ToString(), skillCount[i]);
		}
		
		byte value = 0;
		value = SetBitData(value,0,effectEnable);
		value = SetBitData(value,1,soundEnable);
		
		PlayerPrefs.SetInt("soundBit", value);

		PlayerPrefs.SetString("adviewStringTime",adviewStringTime);
	}
	
	/// <summary>
	/// Every read falls back to the current field value, so a missing key keeps what is already in
	/// memory. Any exception makes it return false, and InitSharData then resets all data.
	/// </summary>
	public bool GetSaveUserData()
	{
		try{
			int tversion = PlayerPrefs.GetInt("version",0);
			
			playerSoloAtk = PlayerPrefs.GetInt("atk",playerSoloAtk);
			playerSoloHP = PlayerPrefs.GetInt("hp",playerSoloHP);
			playerSoloGp = PlayerPrefs.GetInt("gp",playerSoloGp);
			playerSkillPoint = PlayerPrefs.GetInt("skill",playerSkillPoint);
			playerGold = PlayerPrefs.GetInt("gold",playerGold);
			playerSelectAnaimal = PlayerPrefs.GetInt("selectAnimal",playerSelectAnaimal);
			playerhelperAnimal1 = PlayerPrefs.GetInt("selectHelperAnimal1",playerhelperAnimal1);
			playerhelperAnimal2 = PlayerPrefs.GetInt("selectHelperAnimal2",playerhelperAnimal2);
			
			int animalCount = PlayerPrefs.GetInt("animalCount",100);
			for(int i=0; i < animalCount; i++)
			{
				SetAnimalData(i, PlayerPrefs.GetInt("anmal"+i.ToString(), GetAnimalData(i)));	
			}
			for(int i=0; i < 100; i++)
			{
				SetAnimalEvolution(i,(byte)PlayerPrefs.GetInt("anmalEvolution"+i.ToString(), GetAnimalEvolution(i)));	
			}
		
			int isreSP = 0;
			isreSP = PlayerPrefs.GetInt("isReSp",isreSP);

			int stageCount = PlayerPrefs.GetInt("stageCount",200);
			
			for(int i=0; i < stageCount; i++)
			{
				SetStageData(i, (byte)PlayerPrefs.GetInt("stage"+i.ToString(), GetStageData(i)));	
			}

			// One-time grant when the isReSp key is absent: each stage byte above 1 in group 5 or
			// later adds (group - 4) skill points, e.g. index 90 is group 5 and adds 1.
			if(isreSP == 0) //reSP
			{
				for(int i = 0; i< stageCount; i++)
				{
					int stageName = i/16;
					stageName -=4; 
					if(stageName > 0)
					{
						if(GetStageData(i) > 1)
						{
							playerSkillPoint+=stageName;
						}
					}
				}
			}

			tutorialState = PlayerPrefs.GetInt("tutorialState",tutorialState);
			stageSelected = PlayerPrefs.GetInt("stageSelected", stageSelected);

			ahchiveMax = PlayerPrefs.GetInt("ahchiveMax",ahchiveMax);
			achiveAllLevel = PlayerPrefs.GetInt("achiveAllLevel",achiveAllLevel);
			for(int i=0; i < 13; i++){
				achiveValues[i]  = PlayerPrefs.GetInt("achiveValues"+i.ToString(), achiveValues[i]) ;
			}
			for(int i=0; i < 13; i++){
				achiveGets[i]  = PlayerPrefs.GetInt("achiveGets"+i.ToString(), achiveGets[i]) ;
			}
			
			for(int i=0; i < 6; i++){
				skillCount[i]  = PlayerPrefs.GetInt("skillCount"+i.ToString(), skillCount[i]) ;
			}
			
			// 3 sets both sound bits, so with no save both effects and music start enabled.
			int values = 3;
		
			values = PlayerPrefs.GetInt("soundBit", values);
			effectEnable = GetBitData((byte)values, 0);
			soundEnable = GetBitData((byte)values, 1);
			
			// Default ad-view time is one day before now in round-trip "o" format, used only when
			// no saved time exists.
			System.DateTime tpTime = System.DateTime.Now;
			tpTime = tpTime.AddDays(-1);
			adviewStringTime =tpTime.ToString("o"); 
			adviewStringTime = PlayerPrefs.GetString("adviewStringTime", adviewStringTime);


			// Saving before setting isReSp keeps the granted points stored and stops the grant
			// from running again.
			if(isreSP == 0) //reSP
			{SaveUserData(); PlayerPrefs.SetInt("isReSp", 1); }

			return true;
		}catch{
			return false;
		}
	}
	
	private void SetUserData(JSONClass json)
	{

	}
	public void SetPlayerStateAddAnimal(float atk, float hp)
	{
		animalAtk = atk;
		animalHp = hp;
	}
	/// <summary>
	/// Example: animalHp 50 and playerSoloHP 3 give 50 + 30 + 100 = 180.
	/// </summary>
	public float playerMaxHp{
		get{return animalHp + (playerSoloHP * 10) + 100;}
	}
	public float playerHp{
		get{return pHp;}
		set{pHp = value;}
	}
	public float enemyHp{
		get{return eHp;}
		set{eHp = value;}
	}
	/// <summary>
	/// Example: animalAtk 20 and playerSoloAtk 1 give 20 + 10 + 90 = 120; the animal part comes
	/// from SetPlayerStateAddAnimal.
	/// </summary>
	public float playerAtk
	{
		get{return animalAtk + (playerSoloAtk*10) + 90; }
	}
	public float enemyAtk
	{
		get{return eAtk; }
		set {eAtk = value;}
	}
	public  int playerSoloAtk
	{
		get{return pSAtk;}
		set
        {
			pSAtk = value;
		}
	}
	public  int playerSoloHP
	{
		get{return  psHp;}
		set{psHp = value;}
	}
	public  int playerSoloGp
	{
		get{return psGp;}
		set{psGp = value;}
	}
	public  float playerGp
	{
		get{return (playerSoloGp);}
	}

	public  int playerSkillPoint
	{
		get{return pSkill;}
		set{pSkill = value;}
	}
	public  int playerGold{
		get{return pGold;}
		set{pGold=value;}
	}
	/// <summary>
	/// Needs UpdateStageValueFromFile to have filled animalTypes and stageNowEnemy to be below
	/// stageMaxEnemy.
	/// </summary>
	public  int GetEnemyNum()
	{
		return animalTypes[stageNowEnemy];
	}
	/// <summary>
	/// Copies the current enemy's attack, hp, skill limit and skill count into shared state and
	/// resets disAttack; mincount and maxcount are always 8 and 15.
	/// </summary>
	public  int GetEnemy(out int mincount, out int maxcount, out int evolution)
	{
		evolution = 0;
		mincount = 8;
		maxcount = 15;
		
		disAttack = 0;
		
		enemyAtk = animalAtks[stageNowEnemy];
		maxDisAttack = animalSkills[stageNowEnemy];
		maxDisAttackCount = animalSkillCounts[stageNowEnemy];
		evolution = animalEvolutions[stageNowEnemy];
		enemyHp = animalHps[stageNowEnemy];
		return animalTypes[stageNowEnemy];
	}

    int enemykind = 0;
	#region singleton code
	static SharData s_Instance = null;

	/// <summary>
	/// A component found in the scene is returned as is; only the created object gets its two audio
	/// sources (looping music and effects) and loads saved data. PlayMusic and PlayEffect return
	/// early while myBgmAudio is null.
	/// </summary>
	public static SharData instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SharData)) as SharData;
			}
			
			if (s_Instance == null) {
				var go = new GameObject("SharData");
				s_Instance = go.AddComponent(typeof(SharData)) as SharData;
				s_Instance.myBgmAudio = go.AddComponent<AudioSource>();
				s_Instance.myBgmAudio.loop = true;
				s_Instance.myEffectAudio= go.AddComponent<AudioSource>();
				s_Instance.InitSharData();
				Debug.Log("Could not locate an SharData object.  SharData was Generated Automaticly.");
			}
			
			return s_Instance;
		}
	}
	public void DataReset()
	{
		IntiData();
		SaveUserData();
	}
	public string adviewStringTime;

	
	/// <summary>
	/// A failed load or tutorialState 0 resets and saves everything; tutorialState 1 sets the solo
	/// stats and skill points to 1, animal slot 1 to 0 and clears the helpers, without saving.
	/// </summary>
	public void InitSharData()
    {

		if(!GetSaveUserData())
			DataReset();
		if(instance.tutorialState == 0)
		{
			DataReset();
		}else if(instance.tutorialState == 1)
		{
			playerSoloAtk=1;
			playerSoloGp=1;
			playerSoloHP=1;
			playerSkillPoint=1;
			SetAnimalData(1,0);
			
			playerhelperAnimal1 = -1;
			playerhelperAnimal2 = -1;
		}
	}
	/// <summary>
	/// Leaves only animal 0 owned and only stage byte 0 open; skillCount, sound flags and the
	/// ad-view time are not touched.
	/// </summary>
	void IntiData()
	{
		tutorialState= 0;
		
		ahchiveMax = 0;
		achiveAllLevel =0;
		
		for(int i=0; i < 13; i++){
			achiveValues[i] = 0;
			achiveGets[i] = 0;
		}
		for(int i =0; i< 100; i++)
		{
			animalData[i] = -1;
		}
		for(int i =0; i< 100; i++)
		{
			animalEvolution[i] = 0;
		}
		
		animalData[0] = 1;
		stageSelected = 0;
		playerSelectAnaimal = 0;
		playerhelperAnimal1 = -1;
		playerhelperAnimal2 = -1;
		playerSkillPoint = 0;
		playerGold = 0;
		
		playerSoloAtk =1;
		playerSoloHP=1;
		playerSoloGp=1;
		
		for(int i =0; i< 200; i++)
		{
			stageData[i] = 0;
		}
		stageData[0] = 1; // first Node
	}

	void OnApplicationQuit()
	{
		// Clears the static reference so a later instance access does not return a destroyed
		// object.
		s_Instance = null;
	}
	void  Awake()
	{
		// Keeps the object across scene loads so the singleton and its music source persist.
		DontDestroyOnLoad(this);
	}
	#endregion
}
