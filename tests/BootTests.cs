using System.Globalization;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void IntroStartsANewPlayerAndLoadsLevelOneOnATouchAfterFourSeconds()
	{
		new GameObject("IntroMng").AddComponent<IntroMng>();
		Host.Run(2);
		Host.Click(new Vector3(400, 640, 0));
		Assert.Equal(0, Application.loadedLevel);

		SharData data = SharData.instance;
		Assert.Equal(0, data.playerGold);
		Assert.Equal(0, data.playerSkillPoint);
		Assert.Equal(1, data.GetAnimalData(0));
		Assert.Equal(-1, data.GetAnimalData(1));
		Assert.Equal(1, data.GetStageData(0));
		Assert.Equal(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? 0 : 1, data.language);
		Assert.Equal(3, data.updateLog);
		Assert.Empty(AndroidDialog.open);

		Host.Run(2.1f);
		Host.Click(new Vector3(400, 640, 0));
		Assert.Equal(1, Application.loadedLevel);
	}
}
