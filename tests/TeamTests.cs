/*
 * Exercises the stage-select, team and animal-shop screens end to end with xUnit. The constructor
 * builds eight animal templates, and each test wires a screen's serialized fields by hand,
 * advances time through Host, clicks colliders, and then checks SharData and the displayed texts.
 * Make creates a named GameObject and returns or adds the component. Button adds a tagged 100-unit
 * collider on layer 8, which the screens' click mask 1 << 8 picks up, and Press and Tap click at a
 * collider's world position. Player and View build a screen, open it and wait 1.1 s, so each test
 * starts with the layout in place. State is shared through SharData.instance, the animal manager
 * and the stage manager.
 */
using System.Linq;
using GAMEPROTOCOL;
using UnityEngine;
using Xunit;

public class TeamTests : GameTest
{
	/// <summary>
	/// Deactivated parent for every template object, so templates stay inactive in the hierarchy
	/// and their own scripts don't run.
	/// </summary>
	Transform holder;
	AnimalManager zoo;
	StageManager stage;
	/// <summary>
	/// Two box shapes shared by every shape UI the tests build.
	/// </summary>
	BoxShapeObject shapes;

	public TeamTests()
	{
		holder = Make<Transform>(null);
		holder.gameObject.SetActive(false);
		shapes = Make<BoxShapeObject>(null);
		shapes.boxShape = new BoxShape[] { new BoxShape(), new BoxShape() };
		// Shape 0 blocks one cell and shape 1 blocks two; the team test checks those two cells
		// through the renderers under a shape-1 leader's box.
		shapes.boxShape[0].isBlocked[0] = shapes.boxShape[1].isBlocked[0] = shapes.boxShape[1].isBlocked[1] = true;
		// animals 1 and 2 share shape and colour, 0 and 3 only their shape; 4..7 are the evolved forms
		zoo = Make<AnimalManager>(null);
		zoo.animals = new TopAnimalMng[4];
		zoo.evolutionAnimals = new TopAnimalMng[4];
		for (int i = 0; i < 8; i++)
		{
			TopAnimalMng a = Make<TopAnimalMng>(holder);
			Make<SpriteRenderer>(a.transform).sprite = new Sprite();
			// Animal i has Hp 100(i+1) and atk 10(i+1), and the tests' figures add 10 Hp and 2 atk
			// per level, e.g. animal 3 at level 1 gives 400 + 10 = 410.
			a.Hp = 100 * (i + 1); a.addHp = 10; a.atk = 10 * (i + 1); a.addAtk = 2;
			// Index 5 gives shape 1 (5 % 3 != 0), colour 2 and price 700; the evolved form of
			// animal k sits at index k + 4, and its price is what evolving costs.
			a.shapeNum = i % 3 == 0 ? 0 : 1; a.skillColor = new[] { 1, 2, 2, 3 }[i % 4]; a.buyGold = 200 + 100 * i;
			(i < 4 ? zoo.animals : zoo.evolutionAnimals)[i % 4] = a;
		}
		stage = Make<StageManager>(null);
		stage.animalMng = zoo;
		stage.playerAnimalTrans = Make<Transform>(null);
		stage.hpText = Make<TextMesh>(null);
		stage.atkText = Make<TextMesh>(null);
	}

	/// <summary>
	/// Transform already exists on every GameObject, so Make&lt;Transform&gt; returns that one;
	/// other types are added.
	/// </summary>
	static T Make<T>(Transform parent, float x = 0, float y = 0) where T : Component
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g.GetComponent<T>() ?? g.AddComponent<T>();
	}

	static T[] Many<T>(Transform parent, int n) where T : Component
	{
		return Enumerable.Range(0, n).Select(i => Make<T>(parent)).ToArray();
	}

	/// <summary>
	/// The 100 by 100 box on layer 8 makes a click at the collider's position hit it under the
	/// screens' mask 1 &lt;&lt; 8; the tag names the button the tests tap.
	/// </summary>
	static BoxCollider2D Button(Transform parent, string tag, float x, float y)
	{
		BoxCollider2D b = Make<BoxCollider2D>(parent, x, y);
		b.size = new Vector2(100, 100);
		b.gameObject.layer = 8;
		b.tag = tag;
		return b;
	}

	/// <summary>
	/// Tap presses the first collider below c with the given tag.
	/// </summary>
	static void Press(Component c) { Host.Click(c.transform.position); }

	static void Tap(Component c, string tag) { Press(c.GetComponentsInChildren<BoxCollider2D>().First(b => b.tag == tag)); }

	static GameObject Go(Transform parent) { return Make<Transform>(parent).gameObject; }

	static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(i => new Sprite()).ToArray(); }

	BoxShapeUiManager Shape(Transform parent)
	{
		BoxShapeUiManager s = Make<BoxShapeUiManager>(parent);
		// The sprite goes under the holder, not under the manager, so the manager's children are
		// only what it creates itself; the team test counts them.
		s.sprite = Make<SpriteRenderer>(holder);
		s.boxShape = shapes;
		s.colors = new Color[4];
		return s;
	}

	[Fact]
	public void StageSelectLaysOutSixteenBoxesWithTheirStarsAndBossLocks()
	{
		SharData data = SharData.instance;
		// Stages 0–9 get 15, stage 10 and stages 14–15 get 1, and stages 11–13 get 0; the star and
		// boss assertions below read these values.
		for (int i = 0; i < 16; i++) data.SetStageData(i, (byte)(i < 10 ? 15 : i == 10 || i > 13 ? 1 : 0));
		stageBoxMng box = Make<stageBoxMng>(holder);
		box.renderer = box.gameObject.AddComponent<SpriteRenderer>();
		box.bossSprite = new Sprite();
		box.startImages = Sprites(2);
		box.startRenderer = Many<SpriteRenderer>(box.transform, 3);
		box.stageNum = Make<TextMesh>(box.transform);
		box.lockImage = Go(box.transform);
		box.bossmapText = Make<TextMesh>(box.transform);
		CoverManager cover = Make<CoverManager>(null);
		cover.stageNum = Make<TextMesh>(cover.transform);
		cover.stageName = Make<TextMesh>(cover.transform);
		cover.coverCap = Go(cover.transform);
		cover.backImage = Make<SpriteRenderer>(cover.transform);
		cover.coverMain = Make<Transform>(cover.transform);
		cover.arrowObject = new[] { Go(cover.transform), Go(cover.transform) };
		cover.prefabStageBox = box;
		Host.Frame();

		cover.SetStage(new Sprite(), 1, "Forest", 0);
		Assert.Equal("1 stage", cover.stageNum.text);
		Assert.False(cover.arrowObject[0].activeSelf);
		Assert.True(cover.arrowObject[1].activeSelf);
		cover.SelectedUp();
		// The boxes appear after a delay: none exist 0.35 s after SelectedUp, and all sixteen
		// exist after a further 1.2 s.
		Host.Run(0.35f);
		Assert.Empty(cover.GetComponentsInChildren<stageBoxMng>());
		Host.Run(1.2f);
		stageBoxMng[] boxes = cover.GetComponentsInChildren<stageBoxMng>();
		Assert.False(cover.coverCap.activeSelf);
		Assert.Equal(new Vector3(14, 14, 1), cover.coverMain.localScale);
		Assert.Equal(16, boxes.Length);
		// Boxes form a 4 by 4 grid at z = -1. Column i % 4 picks x from -210 to 210 in steps of
		// 140, and row i / 4 lowers y by 140 from 400, so box 6 sits at (70, 260, -1).
		for (int i = 0; i < 16; i++)
			Assert.Equal(new Vector3(new[] { -210, -70, 70, 210 }[i % 4], 400 - i / 4 * 140, -1), boxes[i].transform.localPosition);
		Assert.Equal("10", boxes[9].stageNum.text);
		Assert.All(boxes[9].startRenderer, r => Assert.Same(box.startImages[0], r.sprite));
		Assert.All(boxes[10].startRenderer, r => Assert.Same(box.startImages[1], r.sprite));
		Assert.False(boxes[11].startRenderer[0].gameObject.activeSelf);
		Assert.Equal("30/30", boxes[14].bossmapText.text);
		Assert.False(boxes[14].lockImage.activeSelf);
		Assert.Equal("30/32", boxes[15].bossmapText.text);
		Assert.True(boxes[15].lockImage.activeSelf);

		cover.SelectedDown();
		Host.Frame();
		// Unity's == reports a destroyed object as null, so this checks that SelectedDown removed
		// the old boxes within one frame.
		Assert.True(boxes[0] == null);
		// Raising stage 10 from 1 to 7 and reopening rebuilds the boxes from the new data, turning
		// box 15 into 32/32 and unlocking it.
		data.SetStageData(10, 7);
		cover.SelectedUp();
		Host.Run(0.5f);
		boxes = cover.GetComponentsInChildren<stageBoxMng>();
		Assert.Equal("32/32", boxes[15].bossmapText.text);
		Assert.False(boxes[15].lockImage.activeSelf);
	}

	/// <summary>
	/// Builds the team screen with 13 player texts, three animal slots with shape boxes, six tagged
	/// buttons and a list prefab. It then opens the screen with PlayerUp(true) and waits 1.1 s, so
	/// team stats are shown before any tap.
	/// </summary>
	newPlayerMng Player(out StageAnimalSelectList list)
	{
		newPlayerMng p = Make<newPlayerMng>(null);
		Transform t = p.transform;
		list = p.animalSelectList = Make<StageAnimalSelectList>(t);
		p.playerTexts = Many<TextMesh>(t, 13);
		p.etcObject = Go(t);
		p.animalMng = zoo;
		p.animalPositions = Many<Transform>(t, 3);
		p.boxShapes = new[] { Shape(t), Shape(t), Shape(t) };
		p.helperButtonRenderer = Many<SpriteRenderer>(t, 2);
		p.addminusSprite = Sprites(2);
		p.animalTexts = Many<TextMesh>(t, 6);
		p.clickLayer = 1 << 8;
		p.stageMng = stage;
		p.buttonSounds = new AudioClip[2];
		p.buttonSprites = Sprites(2);
		p.buttonSpriteRenderers = Many<SpriteRenderer>(t, 3);
		p.leaderSpriterenderer = Make<SpriteRenderer>(t);
		p.leaderText = Make<TextMesh>(t);
		p.leaderColors = list.leaderColors = new Color[3];
		p.newButton = Go(t);
		// Button i sits at x = i * 110 - 400, y = 500, so button1 is at -290 and button6 at 260;
		// the 100-wide boxes 110 apart don't overlap.
		for (int i = 1; i <= 6; i++) Button(t, "button" + i, i * 110 - 400, 500);
		SelectAnimalListOne one = Make<SelectAnimalListOne>(holder);
		one.boxUi = Shape(one.transform);
		one.stateTexts = Many<TextMesh>(one.transform, 3);
		one.animalRender = one.leaderSpriterenderer = Make<SpriteRenderer>(one.transform);
		one.leaderText = Make<TextMesh>(one.transform);
		// Listed and Pick find list entries by the ButtonKind on this animal-tagged collider.
		one.button = Button(one.transform, "animal", 0, 0).gameObject.AddComponent<ButtonKind>();
		list.prefabList = one;
		list.Liast = Make<Transform>(list.transform);
		Host.Frame();
		p.PlayerUp(true);
		Host.Run(1.1f);
		return p;
	}

	/// <summary>
	/// Waits for the list to fill, then returns the kinds of its entries in hierarchy order.
	/// </summary>
	static int[] Listed(StageAnimalSelectList list)
	{
		Host.Run(1.1f);
		return list.Liast.GetComponentsInChildren<ButtonKind>().Select(b => b.kind).ToArray();
	}

	/// <summary>
	/// Presses the entry of that kind and waits 0.3 s for the choice to apply.
	/// </summary>
	static void Pick(StageAnimalSelectList list, int kind)
	{
		Press(list.Liast.GetComponentsInChildren<ButtonKind>().First(b => b.kind == kind));
		Host.Run(0.3f);
	}

	[Fact]
	public void SkillPointsRaiseHpAtkAndGpByTheirLevelWithTheTeamCounted()
	{
		SharData data = SharData.instance;
		data.playerSkillPoint = 4;
		data.SetAnimalData(0, 2);
		data.SetAnimalData(3, 1);
		data.playerhelperAnimal1 = 3;
		StageAnimalSelectList list;
		newPlayerMng p = Player(out list);

		// team: animal 0 at level 2 (hp 120, atk 14) and animal 3 at level 1 (hp 410, atk 42)
		Tap(p, "button1");
		// 650 is the team's 530 (120 + 410) plus 120 from the player's own HP at LV.2.
		Assert.Equal(650, data.playerMaxHp);
		Assert.Equal(new[] { "3", "LV.2", "650", "[+530]", "SP 2" }, p.playerTexts.Take(5).Select(x => x.text));
		Tap(p, "button2");
		// Attack is likewise 56 from the team (14 + 42) plus 110.
		Assert.Equal(new[] { "LV.2", "166", "[+56]" }, p.playerTexts.Skip(5).Take(3).Select(x => x.text));
		Tap(p, "button3");
		Assert.Equal("110%", p.playerTexts[10].text);
		Tap(p, "button1");
		Assert.Equal(1, data.playerSkillPoint);
		Assert.Equal(2, data.playerSoloHP);

		data.tutorialState = 1;
		stage.tutoState = 16;
		data.playerSkillPoint = 2;
		Tap(p, "button2");
		// With the tutorial at step 16, tapping button2 advances it to 17 and hides newButton; the
		// later tap with five points still leaves the HP level at 2.
		Assert.Equal(17, stage.tutoState);
		Assert.False(p.newButton.activeSelf);
		data.playerSkillPoint = 5;
		Tap(p, "button1");
		Assert.Equal(2, data.playerSoloHP);
	}

	[Fact]
	public void TheStageSceneStartsWithTheTeamsHpAtkAndItsLeader()
	{
		SharData data = SharData.instance;
		data.SetAnimalData(0, 6);
		data.SetAnimalData(2, 3);
		data.playerhelperAnimal1 = 2;
		StageAnimalSelectList list;
		newPlayerMng p = Player(out list);

		// animal 0 at level 6 (hp 160, atk 22) and animal 2 at level 3 (hp 330, atk 36)
		Assert.Equal(new[] { "600", "158" }, new[] { p.playerTexts[2].text, p.playerTexts[6].text });
		// The stage shows the same numbers: 600 is the team's 490 (160 + 330) plus 110, and 158 is
		// 58 (22 + 36) plus 100.
		Assert.Equal(new[] { "600", "158" }, new[] { stage.hpText.text, stage.atkText.text });
		// The stage holds a single animal whose Hp of 100 matches animal 0's unlevelled template.
		Assert.Equal(100, stage.playerAnimalTrans.GetComponentsInChildren<TopAnimalMng>().Single().Hp);
	}

	[Fact]
	public void TheTeamTakesAnOwnedLeaderAndHelpersOfAnotherKind()
	{
		SharData data = SharData.instance;
		data.SetAnimalData(1, 3);
		data.SetAnimalData(2, 1);
		data.SetAnimalData(3, 1);
		data.SetAnimalEvolution(3, 1);
		StageAnimalSelectList list;
		newPlayerMng p = Player(out list);

		// animal 3 evolved: hp 800 + 10, shape 1, colour 3
		Tap(p, "button4");
		// Only animals 1, 2 and 3, the ones given levels above, are offered as leader.
		Assert.Equal(new[] { 1, 2, 3 }, Listed(list));
		Assert.Equal("810", list.Liast.GetComponentsInChildren<SelectAnimalListOne>()[2].stateTexts[0].text);
		Pick(list, 1);
		Assert.Empty(list.Liast.GetComponentsInChildren<ButtonKind>());
		// Picking 1 closes the list, puts animal 1's template (Hp 200) on the stage, and makes the
		// HP 340 = 230 at level 3 plus 110.
		Assert.Equal(200, stage.playerAnimalTrans.GetComponentsInChildren<TopAnimalMng>().Single().Hp);
		Assert.Equal("340", stage.hpText.text);
		// Animal 1 has shape 1, whose two blocked cells match the two renderers in the leader's
		// shape box.
		Assert.Equal(2, p.boxShapes[0].GetComponentsInChildren<SpriteRenderer>().Length);

		Tap(p, "button5");
		// Animal 2 shares the leader's shape and colour and is left out; 0 and 3 differ in colour.
		Assert.Equal(new[] { 0, 3 }, Listed(list));
		Pick(list, 3);
		// 1150 = 340 + 810 from evolved animal 3; the second helper list then offers only 0, and
		// adding it gives 1260, which is 110 more.
		Assert.Equal(1150, data.playerMaxHp);
		Tap(p, "button6");
		Assert.Equal(new[] { 0 }, Listed(list));
		Pick(list, 0);
		Assert.Equal(1260, data.playerMaxHp);

		Tap(p, "button5");
		Tap(p, "button6");
		// Tapping a filled helper button again empties it: both helpers become -1, HP falls back
		// to 340 and the helper text is cleared.
		Assert.Equal(new[] { -1, -1 }, new[] { data.playerhelperAnimal1, data.playerhelperAnimal2 });
		Assert.Equal(340, data.playerMaxHp);
		Assert.Equal(string.Empty, p.animalTexts[4].text);
	}

	/// <summary>
	/// Builds the animal shop: a box prefab whose collider is tagged button2, a hidden yes/no
	/// dialog with yes and no buttons, the action button tagged button3 at (0, 300) and a gold
	/// counter. AnimalUp then opens the shop and 1.1 s passes.
	/// </summary>
	AnimalViewMng View(out GoldPointUpdateManager gold)
	{
		AnimalViewBox box = Make<AnimalViewBox>(holder);
		box.lvText = Make<TextMesh>(box.transform);
		box.selectLine = Go(box.transform);
		box.animalSprite = box.spriteRenderer = box.boxRenderer = Make<SpriteRenderer>(box.transform);
		box.levelObject = Go(box.transform);
		box.boxCollider = Button(box.transform, "button2", 0, 0);
		box.boxSprites = Sprites(2);
		AnimalViewMng v = Make<AnimalViewMng>(null);
		Transform t = v.transform;
		v.yesNoObject = Make<YesNoManager>(t);
		v.yesNoObject.childObject = Go(t);
		Button(v.yesNoObject.childObject.transform, "yes", -100, 100);
		Button(v.yesNoObject.childObject.transform, "no", 100, 100);
		v.yesNoObject.SetOff();
		v.evolutionEffect = Go(holder);
		v.evolutionBox = Go(t);
		v.exitButton = v.newButton = Go(t);
		v.stageMng = stage;
		v.animalView = box;
		v.selectAnimal = Make<Transform>(t);
		v.animalMng = zoo;
		v.textMeshs = Many<TextMesh>(t, 6);
		v.button = Button(t, "button3", 0, 300).gameObject;
		v.boxUi = Shape(t);
		v.scrollTrans = Make<Transform>(t);
		v.clickLayer = 1 << 8;
		v.buttonSounds = new AudioClip[1];
		v.buttonSprites = Sprites(3);
		v.buttonRenderer = v.leaderSpriterenderer = Make<SpriteRenderer>(t);
		v.leaderText = v.yesNoObject.textmesh = v.yesNoObject.textmesh2 = Make<TextMesh>(t);
		v.leaderColors = new Color[3];
		gold = Make<GoldPointUpdateManager>(null);
		gold.text = Make<TextMesh>(gold.transform);
		Host.Frame();
		v.AnimalUp();
		Host.Run(1.1f);
		return v;
	}

	static void Choose(AnimalViewMng v, int kind)
	{
		Press(v.scrollTrans.GetComponentsInChildren<AnimalViewBox>().First(b => b.kind == kind));
	}

	[Fact]
	public void AMetAnimalIsBoughtAfterYesAndAnOwnedOneLevelsUpForItsGold()
	{
		SharData data = SharData.instance;
		data.playerGold = 1000;
		data.SetAnimalData(1, 0);
		data.SetAnimalData(3, 0);
		GoldPointUpdateManager gold;
		AnimalViewMng v = View(out gold);
		Transform up = v.button.transform;
		GameObject dialog = v.yesNoObject.childObject;

		Choose(v, 1);
		// Animal 1 is at level 0, so the action reads Buy at its price 300 (200 + 100 x 1).
		Assert.Equal(new[] { "Buy", "300" }, v.textMeshs.Skip(4).Select(x => x.text));
		Press(up);
		Assert.True(dialog.activeSelf);
		// Both no and EscapeAction close the dialog without spending gold; only yes buys.
		Tap(v, "no");
		Assert.False(dialog.activeSelf);
		Press(up);
		v.EscapeAction();
		Assert.False(dialog.activeSelf);
		Press(up);
		Tap(v, "yes");
		Assert.Equal(700, data.playerGold);
		// Gold is already 700, but the counter still shows a value between 1000 and 700 and
		// reaches 700 later.
		Assert.Equal("943", gold.text.text);
		Host.Run(1.1f);
		// The purchase lands between 1.1 s and 1.3 s after yes.
		Assert.Equal(0, data.GetAnimalData(1));
		Host.Run(0.2f);
		Assert.Equal(1, data.GetAnimalData(1));
		Assert.Equal("700", gold.text.text);

		// animal 1 at level 1 costs 100 to raise, at level 2 200
		Press(up);
		// Levelling from 1 to 2 costs 100 and adds one to achiveValues[8]; with 150 gold, the next
		// level, costing 200, is refused.
		Assert.Equal(600, data.playerGold);
		Assert.Equal(2, data.GetAnimalData(1));
		Assert.Equal(1, data.achiveValues[8]);
		data.playerGold = 150;
		Press(up);
		Assert.Equal(2, data.GetAnimalData(1));
		Assert.Equal(150, data.playerGold);
		Choose(v, 3);
		Press(up);
		// Animal 3 costs 500 against 150 gold, so no dialog opens and it stays at level 0.
		Assert.False(dialog.activeSelf);
		Assert.Equal(0, data.GetAnimalData(3));
	}

	[Fact]
	public void AtLevelTwentyTheAnimalEvolvesForTheEvolvedFormsPriceAndFortyIsTheLimit()
	{
		SharData data = SharData.instance;
		data.playerGold = 500;
		data.SetAnimalData(0, 20);
		GoldPointUpdateManager gold;
		AnimalViewMng v = View(out gold);
		Transform up = v.button.transform;

		Press(up);
		// At level 20 the next step is evolving at the evolved form's price, 600 (200 + 100 x 4).
		// 500 gold opens nothing, while 2000 opens the dialog and leaves 1400.
		Assert.False(v.yesNoObject.childObject.activeSelf);
		data.playerGold = 2000;
		Press(up);
		Assert.True(v.yesNoObject.childObject.activeSelf);
		Tap(v, "yes");
		Assert.Equal(1400, data.playerGold);
		Host.Run(1.3f);
		Assert.Equal(21, data.GetAnimalData(0));
		Assert.Equal(1, data.GetAnimalEvolution(0));
		// After evolving, the texts show level 21 with the evolved stats 500 + 10 x 21 = 710 and
		// 50 + 2 x 21 = 92, and the stage HP becomes 710 plus 110.
		Assert.Equal(new[] { "21", "710", "92" }, v.textMeshs.Take(3).Select(x => x.text));
		Assert.Equal("820", stage.hpText.text);

		data.SetAnimalData(0, 40);
		Choose(v, 0);
		// At level 40 the action reads Limited, and pressing it changes neither level nor gold.
		Assert.Equal("Limited", v.textMeshs[5].text);
		Press(up);
		Assert.Equal(40, data.GetAnimalData(0));
		Assert.Equal(1400, data.playerGold);
	}
}
