/*
 * Checks that SharData's values come back after the game is closed and started again, using the
 * per-test prefs file that GameTest sets up. It also checks that the version posted to the score
 * board service decides whether an update dialog appears and what each answer does. Boot and
 * Restart both call Host.Quit and then read SharData.instance. The tests therefore compare what
 * was saved with what is read back, not with what was only set in memory. Boot also runs the intro
 * for a tenth of a second so its version check runs.
 */
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	// the game closed and started again: the intro's first frames, the version answer heard on the second
	static SharData Boot(double version)
	{
		Host.Quit();
		// Dialogs from an earlier Boot in the same test would otherwise still be listed and break
		// Assert.Single.
		AndroidDialog.open.Clear();
		// A version of 0 posts nothing, so only the saved prefs decide what the intro sees.
		if (version > 0)
			new ServiceAPI("", "").BuildScoreBoardService().SaveUserScore("version", "admin", version);
		new GameObject("IntroMng").AddComponent<IntroMng>();
		Host.Run(0.1f);
		return SharData.instance;
	}

	/// <summary>
	/// Unlike Boot, no intro runs and no version is posted, so only what SharData does when read
	/// again after a quit applies.
	/// </summary>
	static SharData Restart()
	{
		Host.Quit();
		return SharData.instance;
	}

	[Fact]
	public void ABugFixVersionAsksToUpdateAndYesOpensTheMarketAndQuits()
	{
		SharData data = Boot(1.6);
		// updateLog is 1 after this first boot in a fresh prefs file.
		Assert.Equal(1, data.updateLog);
		AndroidDialog dialog = Assert.Single(AndroidDialog.open);
		Assert.Equal("UPDATE", dialog.title);
		Assert.DoesNotContain("Application.Quit", Printed);

		dialog.Answer(AndroidDialogResult.YES);
		// IndexOf gives -1 when the URL is missing, which fails the lower bound below; the upper
		// bound requires the URL to be printed before the quit.
		int market = Printed.IndexOf("Application.OpenURL market://details?id=com.LanveFen.KingOfPuzzle");
		Assert.InRange(market, 0, Printed.IndexOf("Application.Quit"));
	}

	[Fact]
	public void NoGoesOnAfterABugFixVersionButQuitsAfterANewOneAndTheSameVersionAsksNothing()
	{
		Boot(1.6);
		Assert.Single(AndroidDialog.open).Answer(AndroidDialogResult.NO);
		// Four seconds lets the intro run on; loading level 1 after the press shows the game
		// carried on after NO.
		Host.Run(4);
		Host.Click(new Vector3(400, 640, 0));
		Assert.Equal(1, Application.loadedLevel);
		Assert.DoesNotContain("Application.Quit", Printed);

		SharData data = Boot(2.0);
		// The prefs file persists within one test, so updateLog rises by one on each Boot here: 1,
		// then 2, then 3.
		Assert.Equal(2, data.updateLog);
		Assert.Single(AndroidDialog.open).Answer(AndroidDialogResult.NO);
		Assert.Contains("Application.Quit", Printed);
		Assert.DoesNotContain("Application.OpenURL", Printed);

		data = Boot(1.5);
		Assert.Equal(3, data.updateLog);
		Assert.Empty(AndroidDialog.open);
	}

	[Fact]
	public void AFinishedTutorialKeepsEverySavedValueAfterTheGameIsClosed()
	{
		SharData data = SharData.instance;
		data.tutorialState = 2;
		data.playerGold = 1234;
		data.playerSkillPoint = 7;
		data.playerSoloAtk = 3;
		data.playerSoloHP = 4;
		data.playerSoloGp = 5;
		data.playerSelectAnaimal = 2;
		data.playerhelperAnimal1 = 3;
		data.playerhelperAnimal2 = 4;
		data.SetAnimalData(2, 21);
		data.SetAnimalEvolution(2, 1);
		data.SetAnimalData(3, 0);
		data.SetStageData(5, 11);
		data.stageSelected = 1;
		data.ahchiveMax = 2;
		data.achiveAllLevel = 1;
		data.achiveValues[4] = 500;
		data.achiveGets[12] = 1;
		data.skillCount[4] = 6;
		data.effectEnable = false;
		data.adviewStringTime = "2020-01-02 03:04:05";
		data.SaveUserData();

		data = Boot(0);
		Assert.Equal(2, data.tutorialState);
		Assert.Equal(1234, data.playerGold);
		Assert.Equal(7, data.playerSkillPoint);
		Assert.Equal(3, data.playerSoloAtk);
		Assert.Equal(4, data.playerSoloHP);
		Assert.Equal(5, data.playerSoloGp);
		Assert.Equal(2, data.playerSelectAnaimal);
		Assert.Equal(3, data.playerhelperAnimal1);
		Assert.Equal(4, data.playerhelperAnimal2);
		Assert.Equal(21, data.GetAnimalData(2));
		Assert.Equal(1, data.GetAnimalEvolution(2));
		Assert.Equal(0, data.GetAnimalData(3));
		// An animal never set reads -1, while animal 3 set to 0 keeps 0, so zero and unset stay
		// apart.
		Assert.Equal(-1, data.GetAnimalData(4));
		Assert.Equal(11, data.GetStageData(5));
		Assert.Equal(2, data.GetStarCount(0));
		Assert.Equal(1, data.stageSelected);
		Assert.Equal(2, data.ahchiveMax);
		Assert.Equal(1, data.achiveAllLevel);
		Assert.Equal(500, data.achiveValues[4]);
		Assert.Equal(1, data.achiveGets[12]);
		Assert.Equal(6, data.skillCount[4]);
		Assert.False(data.effectEnable);
		// soundEnable was never touched, so true here shows that turning effects off was saved
		// apart from music.
		Assert.True(data.soundEnable);
		Assert.Equal("2020-01-02 03:04:05", data.adviewStringTime);
	}

	[Fact]
	public void TutorialStateZeroStartsANewPlayerAndOnePutsTheTutorialStatsBack()
	{
		SharData data = SharData.instance;
		data.playerGold = 300;
		data.playerSkillPoint = 9;
		data.playerSoloAtk = 5;
		data.playerSoloGp = 6;
		data.playerhelperAnimal1 = 3;
		data.SetAnimalData(1, 7);
		data.SetStageData(1, 1);
		data.SaveUserData();

		data = Restart();
		// With tutorialState still 0, the restart discards the saved progress: gold and skill
		// points are 0, solo attack is 1, and helper, animal and stage are back to -1, -1 and 0.
		Assert.Equal(0, data.playerGold);
		Assert.Equal(0, data.playerSkillPoint);
		Assert.Equal(1, data.playerSoloAtk);
		Assert.Equal(-1, data.playerhelperAnimal1);
		Assert.Equal(-1, data.GetAnimalData(1));
		Assert.Equal(0, data.GetStageData(1));

		data.tutorialState = 1;
		data.playerGold = 300;
		data.playerSkillPoint = 9;
		data.playerSoloAtk = 5;
		data.playerSoloHP = 4;
		data.playerSoloGp = 6;
		data.playerhelperAnimal1 = 3;
		data.playerhelperAnimal2 = 4;
		data.SetAnimalData(1, 7);
		data.SetStageData(1, 1);
		data.SaveUserData();

		data = Restart();
		// At tutorialState 1, gold and stage 1 survive. Skill points and the three solo stats go
		// back to 1, helpers to -1, and animal 1 from 7 to 0.
		Assert.Equal(1, data.tutorialState);
		Assert.Equal(300, data.playerGold);
		Assert.Equal(1, data.playerSkillPoint);
		Assert.Equal(1, data.playerSoloAtk);
		Assert.Equal(1, data.playerSoloHP);
		Assert.Equal(1, data.playerSoloGp);
		Assert.Equal(-1, data.playerhelperAnimal1);
		Assert.Equal(-1, data.playerhelperAnimal2);
		Assert.Equal(0, data.GetAnimalData(1));
		Assert.Equal(1, data.GetStageData(1));
	}

	[Fact]
	public void AnOlderSaveGetsTheSkillPointsOfStagesPastTheFourthOnceOnly()
	{
		// saved before isReSp existed: sub-stages 80 (stage 5 from 0) and 100 (stage 6) cleared, 82 only open, 79 (stage 4) cleared
		PlayerPrefs.SetInt("tutorialState", 2);
		PlayerPrefs.SetInt("skill", 3);
		PlayerPrefs.SetInt("stage79", 3);
		PlayerPrefs.SetInt("stage80", 3);
		PlayerPrefs.SetInt("stage82", 1);
		PlayerPrefs.SetInt("stage100", 2);

		SharData data = Boot(0);
		// The first boot raises the skill points from 3 to 6 and saves isReSp as 1.
		Assert.Equal(6, data.playerSkillPoint);
		Assert.Equal(1, PlayerPrefs.GetInt("isReSp", 0));

		// The second boot sees isReSp set and adds nothing, leaving 6; stage 100 keeps its saved
		// 2.
		data = Boot(0);
		Assert.Equal(6, data.playerSkillPoint);
		Assert.Equal(2, data.GetStageData(100));
	}

	[Fact]
	public void EachSubStageReadsItsOwnLineAndOnePastTheFileChangesNothing()
	{
		SharData data = SharData.instance;
		int min, max, evolution;

		data.UpdateStageValueFromFile(1, 2);
		Assert.Equal(new[] { 120, 35, 1 }, data.bonusPoint);
		Assert.Equal(new[] { 1, 4, 0 }, data.missionTypes);
		Assert.Equal(new[] { 11, 11, 25 }, data.missionMaxVale);
		Assert.Equal(0, data.rockCount);
		Assert.Equal(1, data.stageMaxEnemy);
		data.stageNowEnemy = 0;
		data.disAttack = 2;
		// With stageNowEnemy 0 and disAttack 2, both calls return 2, and GetEnemy leaves disAttack
		// at 0.
		Assert.Equal(2, data.GetEnemyNum());
		Assert.Equal(2, data.GetEnemy(out min, out max, out evolution));
		Assert.Equal(8, min);
		Assert.Equal(15, max);
		Assert.Equal(0, data.disAttack);
		Assert.Equal(0, evolution);
		Assert.Equal(30, data.enemyAtk);
		Assert.Equal(300, data.enemyHp);
		Assert.Equal(0, data.maxDisAttack);
		Assert.Equal(3, data.maxDisAttackCount);

		data.UpdateStageValueFromFile(1, 15);
		Assert.Equal(new[] { 380, 100, 4 }, data.bonusPoint);
		Assert.Equal(new[] { 0, 3, 6 }, data.missionTypes);
		Assert.Equal(new[] { 18, 24, 16 }, data.missionMaxVale);
		Assert.Equal(4, data.rockCount);
		Assert.Equal(3, data.stageMaxEnemy);
		data.stageNowEnemy = 2;
		Assert.Equal(1, data.GetEnemyNum());

		data.UpdateStageValueFromFile(1, 17);
		// Sub-stage 17 only prints the message; missionTypes, rockCount and stageMaxEnemy keep the
		// sub-stage 15 values.
		Assert.Contains("bug!!stage Data Not Exist!", Printed);
		Assert.Equal(new[] { 0, 3, 6 }, data.missionTypes);
		Assert.Equal(4, data.rockCount);
		Assert.Equal(3, data.stageMaxEnemy);
		// GetEnemy runs here with stageNowEnemy still 2 from above, and its results differ from
		// the first call: evolution 1, attack 115, hp 1150.
		Assert.Equal(1, data.GetEnemy(out min, out max, out evolution));
		Assert.Equal(1, evolution);
		Assert.Equal(115, data.enemyAtk);
		Assert.Equal(1150, data.enemyHp);
		Assert.Equal(2, data.maxDisAttack);
		Assert.Equal(5, data.maxDisAttackCount);
	}

	[Fact]
	public void BonusGoldComesFromTheLastClearedSubStageAndAchievementsFromTheirLevelsLine()
	{
		SharData data = SharData.instance;
		// A new player gets 100; marking sub-stages 1 to 5 cleared raises it to 180.
		Assert.Equal(100, data.GetMaxStageBonusGold());
		for (int i = 1; i <= 5; i++)
			data.SetStageData(i, 1);
		Assert.Equal(180, data.GetMaxStageBonusGold());

		data.UpdateAchiveMent();
		Assert.Equal(new[] { 1000, 3000, 9000 }, data.achiveAllPrice);
		Assert.Equal(100, data.achiveMaxValues[0]);
		Assert.Equal(100, data.achivePrice[0]);
		Assert.Equal(5000, data.achiveMaxValues[4]);
		Assert.Equal(220, data.achivePrice[12]);

		// Raising achiveAllLevel to 2 and reloading changes the limits and prices:
		// achiveMaxValues[4] goes from 5000 to 30000 and achivePrice[12] from 220 to 420.
		data.achiveAllLevel = 2;
		data.UpdateAchiveMent();
		Assert.Equal(30000, data.achiveMaxValues[4]);
		Assert.Equal(60, data.achiveMaxValues[12]);
		Assert.Equal(420, data.achivePrice[12]);
	}
}
