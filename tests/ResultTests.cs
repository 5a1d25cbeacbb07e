using System;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	static GameObject Part(string name)
	{
		GameObject g = new GameObject(name);
		// Each part is inactive as in the scene, so the result itself must turn on what it shows.
		g.SetActive(false);
		return g;
	}

	static TextMesh Text(string name) { return Part(name).AddComponent<TextMesh>(); }

	static SpriteRenderer Icon(string name) { return Part(name).AddComponent<SpriteRenderer>(); }

	// the result screen as the scene holds it: everything but the chest hidden until the result shows it
	static ResultMng BuildResult()
	{
		ResultMng r = new GameObject("ResultMng").AddComponent<ResultMng>();
		r.yesNoObject = Part("reconnect");
		r.clearObject = Part("clear");
		r.failObject = Part("fail");
		r.texts = new TextMesh[] { Text("mission1"), Text("mission2"), Text("mission3") };
		r.checkBoxs = new GameObject[] { Part("check1"), Part("check2"), Part("check3") };
		r.perfectObject = Part("perfect");
		r.failBoxObject = Part("failBox");
		r.addGoldPoint = Text("gold");
		r.addSpPoint = Text("sp");
		r.effectSound = new AudioClip[] { new AudioClip() };
		r.videoObject = Part("video");
		r.bonusgoldText = Text("bonusGold");
		r.traserMng = new GameObject("chest").AddComponent<TrasureBoxMng>();
		r.traserMng.openSprite = new Sprite();
		r.traserMng.topRenderer = new GameObject("top").AddComponent<SpriteRenderer>();
		r.traserMng.lightRenerer = Icon("light");
		r.traserMng.screenLight = Icon("screenLight");
		r.iconRenderers = new SpriteRenderer[] { Icon("icon1"), Icon("icon2"), Icon("icon3") };
		r.skillIcons = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		return r;
	}

	// the end of sub-stage sub of stage 1 with these mission counts (turns, blue, green, red, yellow, combo, skills)
	static ResultMng Play(int sub, bool clear, params int[] counts)
	{
		SharData data = SharData.instance;
		data.UpdateStageValueFromFile(1, sub);
		data.stageSelected = 0;
		data.stageSubSelected = sub;
		// Counts go in mission-type order from index 0.
		counts.CopyTo(data.checkMissionCounts, 0);
		ResultMng result = BuildResult();
		// RequireReceiver reports an error if nothing takes SetResult, instead of passing
		// silently.
		result.gameObject.SendMessage("SetResult", clear, SendMessageOptions.RequireReceiver);
		// 10 s lets the result's reveal and gold count-up finish before anything is checked.
		Host.Run(10);
		return result;
	}

	static ReConnectServerYEs Button(GameObject prompt, bool isNo, float x)
	{
		GameObject g = new GameObject(isNo ? "no" : "yes");
		g.transform.parent = prompt.transform;
		g.transform.position = new Vector3(x, 100, 0);
		g.AddComponent<BoxCollider2D>();
		ReConnectServerYEs button = g.AddComponent<ReConnectServerYEs>();
		button.parentObject = prompt;
		button.isNo = isNo;
		return button;
	}

	static long Board()
	{
		// This is the all-time global score the Google Play connection holds for the id the game
		// submits to.
		return SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
	}

	[Fact]
	public void AClearedStageStarsItsNewMissionsOpensTheChestAndCountsUpTheGold()
	{
		SharData data = SharData.instance;
		// One frame first, so SharData has started before the values below are set.
		Host.Frame();
		data.playerSoloGp = 2;
		data.playerGold = 1000;
		// The second mission was starred before, so only the first and third can pay.
		data.SetStageData(3, 1 | 4);
		data.gameResultPoints[0] = 100;
		data.gameResultPoints[1] = 2;

		// sub-stage 4: red 13, skills 5 (starred before), green 13; 45 x 1.1 = 49 gold a new star
		ResultMng r = Play(4, true, 0, 0, 13, 13, 0, 0, 5);

		Assert.True(r.clearObject.activeSelf);
		Assert.Equal("Red Block Over 13", r.texts[0].text);
		Assert.Equal("Skill Count Over 5", r.texts[1].text);
		Assert.Equal("Green Block Over 13", r.texts[2].text);
		Assert.Equal(1 | 2 | 4 | 8, data.GetStageData(3));
		Assert.All(r.checkBoxs, c => Assert.True(c.activeSelf));
		Assert.True(r.perfectObject.activeSelf);
		// Two new stars at 49 each: 1000 + 98.
		Assert.Equal(1098, data.playerGold);
		Assert.Equal(98, data.achiveValues[4]);
		Assert.Same(r.traserMng.openSprite, r.traserMng.topRenderer.sprite);
		Assert.True(r.traserMng.lightRenerer.gameObject.activeSelf);
		// The shown gold starts from the 100 set above: 100 + 98 = 198.
		Assert.Equal(198, data.gameResultPoints[0]);
		Assert.Equal("198", r.addGoldPoint.text);
		Assert.Equal("+2 SP", r.addSpPoint.text);
		Assert.False(r.failBoxObject.activeSelf);

		// at most one bonus skill item, shown with its icon
		Assert.InRange(data.skillCount[0] + data.skillCount[1] + data.skillCount[2] + data.skillCount[3] + data.skillCount[4], 0, 1);
		if (r.iconRenderers[0].gameObject.activeSelf)
			Assert.Equal(1, data.skillCount[Array.IndexOf(r.skillIcons, r.iconRenderers[0].sprite)]);

		// signed in: the score went to the leaderboard, no reconnect prompt
		Assert.True(data.isServerConnected);
		Assert.False(r.yesNoObject.activeSelf);
	}

	[Fact]
	public void EachMissionTypeIsMetAtItsLimitAndAFailedStageGivesNoStar()
	{
		SharData data = SharData.instance;
		Host.Frame();
		// This is set after the first frame, so the result finds the player signed out and opens
		// the reconnect prompt.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;

		// sub-stage 1: at most 25 turns (26 taken), red 10, skills 2; 30 gold a star
		Assert.True(Play(1, true, 26, 0, 0, 10, 0, 0, 2).yesNoObject.activeSelf);
		// Bits 2, 4 and 8 are the first, second and third missions.
		Assert.Equal(1 | 4 | 8, data.GetStageData(0));
		// sub-stage 3: green 12, combo 5, blue 12 (11 broken); 40 gold a star
		Play(3, true, 0, 11, 12, 0, 0, 5, 0);
		Assert.Equal(2 | 4, data.GetStageData(2));
		// sub-stage 2: blue 11 (10 broken), yellow 11, at most 25 turns; 35 gold a star
		ResultMng r = Play(2, true, 25, 10, 0, 0, 11, 0, 0);
		Assert.Equal(4 | 8, data.GetStageData(1));
		Assert.False(r.checkBoxs[0].activeSelf);
		Assert.False(r.perfectObject.activeSelf);
		// Two new stars on each: 2×30 + 2×40 + 2×35 = 210.
		Assert.Equal(210, data.playerGold);

		// the same stage again, all met: only its first mission is new
		Play(2, true, 25, 11, 0, 0, 11, 0, 0);
		Assert.Equal(2 | 4 | 8, data.GetStageData(1));
		// One new star at 35: 210 + 35 = 245.
		Assert.Equal(245, data.playerGold);

		// a failed stage: the fail box, the gold counted, no star
		data.gameResultPoints[0] = 50;
		r = Play(5, false, 0, 0, 0, 14, 14, 0, 0);
		Assert.True(r.failObject.activeSelf);
		Assert.False(r.clearObject.activeSelf);
		Assert.True(r.failBoxObject.activeSelf);
		Assert.False(r.traserMng.gameObject.activeSelf);
		Assert.Equal("50", r.addGoldPoint.text);
		Assert.All(r.checkBoxs, c => Assert.False(c.activeSelf));
		Assert.Equal(0, data.GetStageData(4));
		Assert.Equal(245, data.playerGold);
		Assert.True(r.yesNoObject.activeSelf);
	}

	[Fact]
	public void TheLeaderboardGetsTenAStarOnceSignedInAndTheReconnectPromptRetries()
	{
		SharData data = SharData.instance;
		Host.Frame();
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		// Only bits 2, 4 and 8 are stars. 15 and 255 give three each and 2 gives one.
		data.SetStageData(0, 15);
		data.SetStageData(5, 255);
		data.SetStageData(20, 2);

		Assert.False(data.SubmitScore());
		data.OpenUI();
		Assert.DoesNotContain("ShowLeaderBoard", Printed);
		Assert.False(data.isServerConnected);

		GameObject prompt = new GameObject("reconnect");
		ReConnectServerYEs yes = Button(prompt, false, 100);
		Button(prompt, true, 300);
		Host.Click(yes.transform.position);
		Assert.True(prompt.activeSelf);

		// signed in: 7 stars, 70 points; the prompt that was answered yes closes
		SA_Singleton<GooglePlayConnection>.instance.connect();
		Assert.True(data.SubmitScore());
		Assert.Equal(70, Board());
		Assert.True(data.isServerConnected);
		Host.Frame();
		Assert.False(prompt.activeSelf);
		data.OpenUI();
		Assert.Contains("ShowLeaderBoardById YOUR_LEADERBOARD_ID", Printed);

		// yes submits again and closes; no only closes
		data.SetStageData(30, 2);
		prompt.SetActive(true);
		Host.Click(yes.transform.position);
		Assert.Equal(80, Board());
		Assert.False(prompt.activeSelf);
		data.SetStageData(31, 2);
		prompt.SetActive(true);
		Host.Click(new Vector3(300, 100, 0));
		Assert.False(prompt.activeSelf);
		Assert.Equal(80, Board());
		// A given score is sent as it is, not as 10 a star.
		data.SubmitScore(85);
		Assert.Equal(85, Board());
	}
}
