/*
 * Drives the option menu, pause menu, music player, shop and ad button through presses simulated
 * by Host, then checks SharData, renderers and saved prefs. Button builds each pressable part on
 * layer 8, and each clickLayer set here is 1 << 8, the mask for that layer, so presses can reach
 * those parts. Shop and AdButton build the scenes that several tests share. Music reads the
 * AudioSource on SharData's object, so volume checks see what SharData set. The ad tests depend on
 * DateTime.Now and on CultureInfo.CurrentCulture, which one test changes and later puts back.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	// a tagged 100x100 button on layer 8 at (x, y) under parent
	static GameObject Button(Transform parent, string tag, float x, float y)
	{
		GameObject g = new GameObject(tag);
		// Layer 8 matches the 1 << 8 mask the tests give each clickLayer; a part on another layer
		// would not be pressed.
		g.layer = 8;
		g.tag = tag;
		g.AddComponent<BoxCollider2D>();
		g.AddComponent<SpriteRenderer>();
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(100, 100, 1);
		return g;
	}

	/// <summary>
	/// Returns n distinct sprites, so Assert.Same can tell which one a renderer shows.
	/// </summary>
	static Sprite[] Sprites(int n)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++) sprites[i] = new Sprite();
		return sprites;
	}

	/// <summary>
	/// Its volume is 0.75 with music on and 0 with music off in these tests.
	/// </summary>
	static AudioSource Music { get { return SharData.instance.GetComponent<AudioSource>(); } }

	[Fact]
	public void OptionsToggleMusicAndEffectsSaveThemOpenCreditsAndShowSixTutorialPages()
	{
		SharData data = SharData.instance;
		MainOptionMng option = new GameObject("Option").AddComponent<MainOptionMng>();
		// 1 << 8 is the bit for layer 8, the layer Button puts every part on.
		option.clickLayer = 1 << 8;
		option.rotateTool = new[] { new GameObject("r0"), new GameObject("r1"), new GameObject("r2") };
		option.closeButton = new GameObject("close");
		// The close button starts hidden, so the assertion after OptionUp(true) shows that the
		// menu opened it.
		option.closeButton.SetActive(false);
		option.musicButtons = new[] { Button(option.transform, "button1", -200, 200).GetComponent<SpriteRenderer>(), Button(option.transform, "button2", 0, 200).GetComponent<SpriteRenderer>() };
		Button(option.transform, "button3", -200, 0);
		Button(option.transform, "button4", 0, 0);
		option.creditObject = new GameObject("credit");
		option.creditObject.transform.parent = option.transform;
		Button(option.creditObject.transform, "exit", 200, -200);
		// The credits start hidden; their exit button only matters once they are shown.
		option.creditObject.SetActive(false);
		GameObject tuto = new GameObject("tuto");
		tuto.SetActive(false);
		TutoImageMng pages = tuto.AddComponent<TutoImageMng>();
		pages.spriteRenderer = tuto.AddComponent<SpriteRenderer>();
		pages.numText = tuto.AddComponent<TextMesh>();
		pages.sprites = Sprites(6);
		pages.sprites_ens = Sprites(6);
		option.tutoImageMng = pages;

		option.OptionUp(true);
		Host.Run(1.1f);
		// After 1.1 seconds the menu has opened and shown the close button.
		Assert.True(option.closeButton.activeSelf);

		Host.Click(new Vector3(200, -440, 0));
		Assert.False(data.soundEnable);
		Assert.Equal(0, Music.volume);
		Assert.False(option.musicButtons[0].enabled);
		// soundBit reads 1 with music off and effects on, 0 with both off, and 2 with music on and
		// effects off, so music counts 2 and effects 1.
		Assert.Equal(1, PlayerPrefs.GetInt("soundBit", -1));
		Host.Click(new Vector3(400, -440, 0));
		Assert.False(data.effectEnable);
		Assert.False(option.musicButtons[1].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("soundBit", -1));
		Host.Click(new Vector3(200, -440, 0));
		Assert.True(data.soundEnable);
		Assert.Equal(0.75f, Music.volume);
		Assert.True(option.musicButtons[0].enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("soundBit", -1));

		// credits: the other buttons wait until "exit"
		Host.Click(new Vector3(200, -640, 0));
		// State 1 marks the credits; while it holds, the music press below is ignored and
		// soundEnable stays true.
		Assert.Equal(1, option.state);
		Assert.True(option.creditObject.activeSelf);
		Host.Click(new Vector3(200, -440, 0));
		Assert.True(data.soundEnable);
		// The press on exit sets state back to 0 and hides the credits.
		Host.Click(new Vector3(600, -840, 0));
		Assert.Equal(0, option.state);
		Assert.False(option.creditObject.activeSelf);

		// tutorial: pages 1/6 to 6/6, the seventh press closes it
		Host.Click(new Vector3(400, -640, 0));
		Assert.True(tuto.activeSelf);
		Assert.Equal("1/6", pages.numText.text);
		// The pages shown come from sprites_ens, not sprites.
		Assert.Same(pages.sprites_ens[0], pages.spriteRenderer.sprite);
		for (int page = 2; page <= 6; page++)
		{
			Host.Click(new Vector3(400, -640, 0));
			Assert.Equal(page + "/6", pages.numText.text);
			Assert.Same(pages.sprites_ens[page - 1], pages.spriteRenderer.sprite);
		}
		Host.Click(new Vector3(400, -640, 0));
		Assert.False(tuto.activeSelf);
		Assert.Equal(0, option.state);

		// closed: presses do nothing
		option.OptionUp(false);
		Host.Run(0.5f);
		// After closing for half a second the close button is hidden, and the press below leaves
		// soundEnable true.
		Assert.False(option.closeButton.activeSelf);
		Host.Click(new Vector3(200, -440, 0));
		Assert.True(data.soundEnable);
	}

	[Fact]
	public void PauseMenuTogglesMusicAndEffectsAndItsButtonsFollow()
	{
		// Music is turned off before the pause object wakes, so its renderers start as music off
		// and effects on.
		SharData.instance.ChangeSound(false);
		GameObject pause = new GameObject("Pause");
		pause.SetActive(false);
		PahseMng mng = pause.AddComponent<PahseMng>();
		mng.clickLayer = 1 << 8;
		mng.spRenderers = new[] { Button(pause.transform, "button3", 300, 600).GetComponent<SpriteRenderer>(), Button(pause.transform, "button4", 500, 600).GetComponent<SpriteRenderer>() };
		// The object stayed inactive while its fields were set, so its setup on activation already
		// sees spRenderers and the current sound settings.
		pause.SetActive(true);
		Assert.False(mng.spRenderers[0].enabled);
		Assert.True(mng.spRenderers[1].enabled);

		Host.Click(new Vector3(300, 600, 0));
		Assert.True(SharData.instance.soundEnable);
		Assert.Equal(0.75f, Music.volume);
		Assert.True(mng.spRenderers[0].enabled);
		Host.Click(new Vector3(500, 600, 0));
		Assert.False(SharData.instance.effectEnable);
		Assert.False(mng.spRenderers[1].enabled);
	}

	[Fact]
	public void MusicFadesOutSwapsTheClipAndFadesBackInAndPlaysSilentlyWhenOff()
	{
		SharData data = SharData.instance;
		AudioClip first = new AudioClip(), second = new AudioClip(), third = new AudioClip();
		// started with the music off: the clip plays silently until the music is turned on
		data.ChangeSound(false);
		data.PlayMusic(first);
		Host.Frame();
		Assert.Same(first, Music.clip);
		Assert.True(Music.isPlaying);
		Assert.Equal(0, Music.volume);
		// Turning music on restores the full 0.75 at once, with no fade.
		data.ChangeSound(true);
		Assert.Equal(0.75f, Music.volume);

		data.PlayMusic(second);
		Host.Frame();
		Assert.Same(first, Music.clip);
		// One frame after the new clip is asked for, the old clip still plays and the volume has
		// dropped by one step of 5/60.
		Assert.Equal(0.75f - 5 / 60f, Music.volume, 4);
		// From 0.75, nine steps of 5/60 reach 0; up to 20 frames are allowed for the swap.
		for (int i = 0; i < 20 && Music.clip != second; i++) Host.Frame();
		Assert.Same(second, Music.clip);
		// The swap happens at volume 0, and on the next frame the volume climbs by the same 5/60.
		Assert.Equal(0, Music.volume);
		Host.Frame();
		Assert.Equal(5 / 60f, Music.volume, 4);
		Host.Run(0.2f);
		Assert.Equal(0.75f, Music.volume);

		data.ChangeSound(false);
		data.PlayMusic(third);
		Host.Frame();
		Assert.Same(third, Music.clip);
		// With music off, the new clip replaces the old one at once at volume 0, with no fade.
		Assert.Equal(0, Music.volume);
	}

	/// <summary>
	/// Builds the shop with the no-ad item and two products in the scroll, 150 apart, then opens it
	/// and waits 0.8 seconds before any press.
	/// </summary>
	BillingMng Shop()
	{
		BillingMng shop = new GameObject("Billing").AddComponent<BillingMng>();
		shop.clickLayer = 1 << 8;
		shop.scrollTrans = new GameObject("scroll").transform;
		shop.scrollTrans.parent = shop.transform;
		GameObject noAd = Button(shop.scrollTrans, "skill6", 0, 150);
		shop.addButton = noAd.GetComponent<SpriteRenderer>();
		shop.addButtonCollider = noAd.GetComponent<BoxCollider2D>();
		shop.childObjects = new[] { noAd, Button(shop.scrollTrans, "skill1", 0, 0), Button(shop.scrollTrans, "skill2", 0, -150) };
		Host.Frame();
		shop.BillingUp();
		Host.Run(0.8f);
		return shop;
	}

	[Fact]
	public void ProductPressAsksTheStoreWhichAnswersUnpaidAndPressesWaitUntilTheShopOpensAgain()
	{
		BillingMng shop = Shop();

		Host.Click(new Vector3(400, -792, 0));
		// A press on the first product sets isWait and asks the store, which answers unpaid.
		Assert.True(shop.isWait);
		Assert.Contains("purchase gold5000: unpaid", Printed);
		Host.Run(1);
		// While isWait is still true, the second product's press is not sent to the store and no
		// gold is added.
		Host.Click(new Vector3(400, -942, 0));
		Assert.True(shop.isWait);
		Assert.DoesNotContain("gold25000", Printed);
		Assert.Equal(0, SharData.instance.playerGold);

		shop.BillingDown();
		// Closing and opening the shop clears isWait, so the next press is sent.
		shop.BillingUp();
		Assert.False(shop.isWait);
		Host.Run(0.8f);
		Host.Click(new Vector3(400, -942, 0));
		Assert.Contains("purchase gold25000: unpaid", Printed);
		Assert.Equal(0, SharData.instance.playerGold);
	}

	[Fact]
	public void WithNoAdTheNoAdButtonIsGreyAndOffAndADragScrollsBetweenZeroAnd175()
	{
		BillingMng shop = Shop();
		SharData.instance.noAd = true;
		// Once noAd is set, one frame greys the no-ad button and disables its collider.
		Host.Frame();
		Assert.Equal(Color.gray, shop.addButton.color);
		Assert.False(shop.addButtonCollider.enabled);

		// a press on it starts a drag instead
		Host.Press(new Vector3(400, -642, 0));
		Host.Frame();
		Assert.DoesNotContain("noaditem", Printed);
		Host.Move(new Vector3(400, -602, 0));
		Host.Frame();
		// Moving the pointer 40 up scrolls 10, so the scroll follows a quarter of the pointer's
		// travel.
		Assert.Equal(10, shop.scrollTrans.localPosition.y, 4);
		Host.Move(new Vector3(400, 398, 0));
		Host.Frame();
		// A further 1000 up would give 10 + 250 = 260, which is clamped to 175.
		Assert.Equal(175, shop.scrollTrans.localPosition.y);
		Host.Move(new Vector3(400, -602, 0));
		Host.Frame();
		// From 175, 1000 down gives -75, which is clamped to 0.
		Assert.Equal(0, shop.scrollTrans.localPosition.y);
		Host.Move(new Vector3(400, -502, 0));
		Host.Frame();
		Host.Release(new Vector3(400, -502, 0));
		Host.Run(0.5f);
		// Then 100 up gives 25, and the release leaves it there after half a second.
		Assert.Equal(25, shop.scrollTrans.localPosition.y, 4);

		shop.BillingUp();
		// Opening the shop again puts the scroll back to 0.
		Assert.Equal(0, shop.scrollTrans.localPosition.y);
	}

	/// <summary>
	/// Builds the ad button centred at (400, 300), where the tests press it. The first sprite shows
	/// while an ad can be watched and the second during the countdown.
	/// </summary>
	static MovieTimeMng AdButton()
	{
		GameObject g = new GameObject("movie");
		g.transform.position = new Vector3(400, 300, 0);
		g.transform.localScale = new Vector3(100, 100, 1);
		MovieTimeMng movie = g.AddComponent<MovieTimeMng>();
		movie.myColl = g.AddComponent<BoxCollider2D>();
		movie.mySpriteRenderer = g.AddComponent<SpriteRenderer>();
		movie.sprites = Sprites(2);
		movie.timeText = new GameObject("time").AddComponent<TextMesh>();
		movie.goldText = new GameObject("gold").AddComponent<TextMesh>();
		movie.zoneId = "rewardedVideoZone";
		return movie;
	}

	[Fact]
	public void AdPressGivesTheLastClearedStageGoldSavesAndStartsTheFiveMinuteCountdown()
	{
		SharData data = SharData.instance;
		// Marking stage entries 0 to 5 as cleared makes the ad worth 180 gold, shown before any
		// press.
		for (int i = 0; i < 6; i++) data.stageData[i] = 1;
		data.playerGold = 1000;
		MovieTimeMng movie = AdButton();
		Host.Frame();
		Assert.Same(movie.sprites[0], movie.mySpriteRenderer.sprite);
		Assert.Equal("180", movie.goldText.text);
		Assert.False(movie.timeText.gameObject.activeSelf);

		CultureInfo culture = CultureInfo.CurrentCulture;
		// The press is made under ko-KR, and the countdown is read under en-US further down.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		Host.Click(new Vector3(400, 300, 0));
		// One press adds 180 gold (1000 to 1180), adds 180 to achiveValues[4] and 1 to
		// achiveValues[10], saves gold and the achievement, and stores the press time within two
		// seconds of now.
		Assert.Equal(1180, data.playerGold);
		Assert.Equal(180, data.achiveValues[4]);
		Assert.Equal(1, data.achiveValues[10]);
		Assert.Equal(1180, PlayerPrefs.GetInt("gold", 0));
		Assert.Equal(180, PlayerPrefs.GetInt("achiveValues4", 0));
		Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("adviewStringTime", ""))).TotalSeconds, 0, 2);
		Assert.Same(movie.sprites[1], movie.mySpriteRenderer.sprite);
		// Five minutes less a second or two shows as 04:59 or 04:58.
		Assert.Matches("^04:5[89]$", movie.timeText.text);
		Assert.True(movie.timeText.gameObject.activeSelf);
		Assert.False(movie.goldText.gameObject.activeSelf);

		// A second press during the countdown adds no gold and no count.
		Host.Click(new Vector3(400, 300, 0));
		Assert.Equal(1180, data.playerGold);
		Assert.Equal(1, data.achiveValues[10]);

		// the phone's language changes: the countdown still reads the saved time
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Host.Frame();
		// The culture is put back straight away so nothing after this frame runs under en-US.
		CultureInfo.CurrentCulture = culture;
		Assert.True(movie.timeText.gameObject.activeSelf);
		Assert.Matches("^04:5[89]$", movie.timeText.text);
	}

	[Fact]
	public void AnAdCanBeWatchedAgainOnlyFiveMinutesAfterTheLast()
	{
		SharData data = SharData.instance;
		// Four minutes fifty seconds ago is still inside the five minutes, so the press adds no
		// gold.
		data.adviewStringTime = DateTime.Now.AddMinutes(-4).AddSeconds(-50).ToString();
		// The button's reference is not kept; the presses at (400, 300) reach it.
		AdButton();
		Host.Frame();
		Host.Click(new Vector3(400, 300, 0));
		Assert.Equal(0, data.playerGold);

		// a new player's last cleared sub-stage is the first: 100 gold
		data.adviewStringTime = DateTime.Now.AddMinutes(-5).ToString();
		Host.Click(new Vector3(400, 300, 0));
		Assert.Equal(100, data.playerGold);
		Assert.Equal(1, data.achiveValues[10]);

		// a time saved in another language's format can't be read: the ad can be watched
		data.adviewStringTime = DateTime.Now.ToString(new CultureInfo("ko-KR"));
		Host.Click(new Vector3(400, 300, 0));
		// Another 100 gold is added, so the total reaches 200.
		Assert.Equal(200, data.playerGold);
	}
}
