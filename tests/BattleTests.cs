using System;
using GAMEPROTOCOL;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests : GameTest
{
	readonly GameObject prefabs;
	TopAnimalMng player, enemy;

	public BattleTests()
	{
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
	}

	T Prefab<T>(string name) where T : Component
	{
		return Child(prefabs, name).AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static GameObject[] Children(GameObject parent, int n)
	{
		GameObject[] all = new GameObject[n];
		for (int i = 0; i < n; i++) all[i] = Child(parent, "Child" + i);
		return all;
	}

	static bool[] Shown(GameObject[] all) { return Array.ConvertAll(all, g => g.activeSelf); }

	// the player and an enemy copied from it, facing each other
	void Face()
	{
		GameObject g = new GameObject("Player");
		g.transform.position = new Vector3(-200, 100, 0);
		player = g.AddComponent<TopAnimalMng>();
		player.isPlayer = true;
		player.avartar = Child(g, "Avatar").AddComponent<Animator>();
		player.effectTrans = Child(g, "EffectTrans").transform;
		player.effectTrans.localPosition = new Vector3(0, 60, 0);
		player.effect = player.skillEffect = player.stunEffect = Child(prefabs, "Effect");
		player.prefabNum = player.prefabNum2 = Prefab<UI_Number>("Number");
		player.prefabNum3 = Prefab<CriticalMng>("Critical");
		player.prefabNum3.ui_num = Child(player.prefabNum3.gameObject, "Digits").AddComponent<UI_Number>();
		player.effectSound = new[] { new AudioClip(), new AudioClip() };
		enemy = (TopAnimalMng)Object.Instantiate(player, new Vector3(200, 100, 0), Quaternion.identity);
		enemy.isPlayer = false;
		player.frontAnimal = enemy;
		enemy.frontAnimal = player;
	}

	[Fact]
	public void AttackHitsTheEnemyHalfASecondLaterWithItsNumber()
	{
		SharData data = SharData.instance;
		Face();
		data.enemyHp = 500;
		player.SetAttack(120);
		Assert.Equal("Attack", player.avartar.state);
		Host.Run(0.45f);
		Assert.Equal(500, data.enemyHp);
		Host.Run(0.1f);
		Assert.Equal(380, data.enemyHp);
		Assert.Equal("Damage", enemy.avartar.state);
		UI_Number num = (UI_Number)Object.FindObjectOfType(typeof(UI_Number));
		Assert.Equal(120, num.number);
		Assert.Equal(new Vector3(200, 160, -11), num.transform.position);
		Assert.Equal(0, data.stunCount);

		// the enemy is gone before the hit lands
		player.SetAttack(50);
		Object.Destroy(enemy.gameObject);
		Host.Run(0.55f);
		Assert.Equal(380, data.enemyHp);
	}

	[Fact]
	public void CriticalStunSkillHealAndBuffs()
	{
		SharData data = SharData.instance;
		Face();
		data.playerHp = 200;
		enemy.SetAttack(40, true, true);
		Host.Run(0.55f);
		Assert.Equal(160, data.playerHp);
		Assert.Equal("Damage", player.avartar.state);
		CriticalMng crit = (CriticalMng)Object.FindObjectOfType(typeof(CriticalMng));
		Assert.Equal(40, crit.ui_num.number);
		Assert.Equal(1, data.stunCount);
		Object.Destroy(crit.gameObject);

		data.enemyHp = 1000;
		data.stunCount = 0;
		player.skillHitTime = 0.8f;
		player.SetAttackSkillAction(300, true, true);
		Host.Run(0.75f);
		Assert.Equal(1000, data.enemyHp);
		Host.Run(0.1f);
		Assert.Equal(700, data.enemyHp);
		Assert.Equal("Damage", enemy.avartar.state);
		Assert.Equal(300, ((CriticalMng)Object.FindObjectOfType(typeof(CriticalMng))).ui_num.number);
		Assert.Equal(1, data.stunCount);
		Assert.Equal(new Vector3(200, 160, -10), data.stunEffectObject.transform.position);

		// max HP 150 + 5 x 10 + 100 = 300; a quarter of it is 75
		data.SetPlayerStateAddAnimal(0, 150);
		data.playerSoloHP = 5;
		data.playerHp = 250;
		player.SetHillSkillAction(0.25f);
		Host.Run(0.85f);
		Assert.Equal(300, data.playerHp);
		data.playerHp = 100;
		player.SetHillSkillAction(0.25f);
		Host.Run(0.85f);
		Assert.Equal(175, data.playerHp);

		player.SetBuffSkillAction(1.5f);
		enemy.buffKind = 1;
		enemy.SetBuffSkillAction(0.5f);
		Host.Run(0.55f);
		Assert.Equal(3, data.buffAtkCount);
		Assert.Equal(1.5f, data.buffAtkValue);
		Assert.Equal(3, data.buffDamCount);
		Assert.Equal(0.5f, data.buffDamValue);
	}

	[Fact]
	public void LifeBarNoticeAndCombos()
	{
		GameObject bar = new GameObject("PlayerLife");
		LifeManager life = bar.AddComponent<LifeManager>();
		life.isPlayer = true;
		life.maskTrans = Child(bar, "Mask").transform;
		life.text = Child(bar, "Text").AddComponent<TextMesh>();
		life.sprite = Child(bar, "Bar").AddComponent<SpriteRenderer>();
		life.prefabRedCaution = Prefab<Animator>("RedCaution").gameObject;
		life.SetLife(300);
		Host.Run(0.9f);
		Assert.Null(life.text.text);
		Host.Run(3);
		Assert.Equal("300", life.text.text);
		life.life = 60;
		Host.Frame();
		Assert.NotNull(Object.FindObjectOfType(typeof(Animator)));
		Assert.NotEqual("60", life.text.text);
		Host.Run(3);
		Assert.Equal("60", life.text.text);
		Assert.Equal(0.2f, life.maskTrans.localScale.x, 4);
		life.life = 90;
		Host.Run(0.1f);
		Assert.Null(Object.FindObjectOfType(typeof(Animator)));

		SharData data = SharData.instance;
		GameObject ui = new GameObject("Notice");
		GameNoticeUi notice = ui.AddComponent<GameNoticeUi>();
		notice.childs = Children(ui, 3);
		notice.nums = new UI_Number[] { Child(ui, "Now").AddComponent<UI_Number>(), Child(ui, "Max").AddComponent<UI_Number>() };
		data.stageMaxEnemy = 3;
		data.stageNowEnemy = 1;
		notice.SetKind(1);
		Assert.Equal(new[] { false, true, false }, Shown(notice.childs));
		Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(notice.nums, n => n.number));
		data.stageNowEnemy = 2;
		notice.SetKind(1);
		Assert.Equal(new[] { false, false, true }, Shown(notice.childs));
		notice.SetKind(0);
		Assert.Equal(new[] { true, false, false }, Shown(notice.childs));

		ComboMng combo = new GameObject("Combo").AddComponent<ComboMng>();
		combo.uiNumber = Child(combo.gameObject, "Count").AddComponent<UI_Number>();
		combo.comboSprite = Child(combo.gameObject, "Sprite");
		combo.percentText = Child(combo.gameObject, "Percent").AddComponent<TextMesh>();
		combo.effectSounds = new[] { new AudioClip(), new AudioClip() };
		combo.noDestroy = true;
		combo.SetComboDelay(2, 0.2f);
		Host.Run(0.15f);
		Assert.Equal(0, combo.uiNumber.number);
		Host.Run(0.1f);
		Assert.Equal(2, combo.uiNumber.number);
		Assert.Equal("X " + 1.4f + "%", combo.percentText.text);
		combo.noDestroy = false;
		combo.SetCombo(5);
		Assert.Equal(5, combo.uiNumber.number);
		Host.Run(0.95f);
		Assert.False(combo == null);
		Host.Run(0.1f);
		Assert.True(combo == null);
	}

	CubeManager Cube()
	{
		GameObject g = new GameObject("Cube");
		g.SetActive(false);
		CubeManager cube = g.AddComponent<CubeManager>();
		cube.spriteRenderer = Child(g, "Sprite").AddComponent<SpriteRenderer>();
		cube.colorSprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		cube.rockObjects = Children(g, 3);
		cube.shapeObjects = Children(g, 4);
		cube.matchObject = Child(g, "Match");
		cube.iceObject = Child(g, "Ice");
		cube.trailObject = Prefab<Transform>("Trail").gameObject;
		cube.zValue = 10;
		g.SetActive(true);
		return cube;
	}

	static CUBESTATE State(CubeManager cube)
	{
		CUBESTATE state;
		cube.GetCubeState(out state);
		return state;
	}

	[Fact]
	public void CubeMovesToItsCellStopsDiesAndEnds()
	{
		SharData data = SharData.instance;
		CubeManager cube = Cube();
		cube.SetCube(2, 3, 4, CUBESTATE.end);
		Host.Run(0.7f);
		Assert.Equal(CUBESTATE.end, State(cube));
		Host.Run(0.1f);
		Assert.Equal(CUBESTATE.stop, State(cube));
		Assert.Equal(new Vector3(112.5f + 3 * 115.4f, -385.4f - 4 * 115.4f, -10), cube.transform.position);
		cube.SetDie();
		Assert.Equal(CUBESTATE.die, State(cube));
		Assert.Equal(1, data.checkMissionCounts[2]);
		Assert.Equal(1, data.achiveValues[1]);
		Host.Run(0.45f);
		Assert.Equal(CUBESTATE.end, State(cube));
	}

	[Fact]
	public void CubeMarksShowAsSetUntilPutAway()
	{
		CubeManager cube = Cube();
		cube.SetBlack(1);
		Host.Run(0.55f);
		Assert.Equal(new[] { true, false, false }, Shown(cube.rockObjects));
		Assert.Equal(-11, cube.transform.position.z);
		cube.SetBlack(3);
		Host.Run(0.55f);
		Assert.Equal(new[] { false, true, false }, Shown(cube.rockObjects));
		cube.SetIce(true);
		Assert.True(cube.iceObject.activeSelf);
		cube.SetShape((byte)(1 << 3 | 1 << 6));
		Assert.Equal(new[] { true, false, false, true }, Shown(cube.shapeObjects));
		cube.SetMatch(1);
		cube.gameObject.SetActive(false);
		cube.gameObject.SetActive(true);
		Assert.False(cube.iceObject.activeSelf || cube.matchObject.activeSelf || cube.shapeObjects[3].activeSelf || cube.rockObjects[2].activeSelf);
	}

	[Fact]
	public void RotatorTurnsIdleEffectsAreReused()
	{
		GameObject g = new GameObject("Rotation");
		RotationManager rot = g.AddComponent<RotationManager>();
		rot.childObj = Child(g, "Arrow");
		rot.zValue = 20;
		rot.SetCompusionNum(2, 1);
		Assert.Equal(new Vector3(112.5f + 115.4f * 0.5f + 2 * 115.4f, -385.4f + 115.4f - 115.4f * 0.5f - 115.4f, -20), g.transform.position);
		rot.Rotate90();
		Host.Run(0.55f);
		Assert.Equal(270, rot.childObj.transform.eulerAngles.z, 3);
		rot.Rotate270();
		Host.Run(0.55f);
		Assert.Equal(0, rot.childObj.transform.eulerAngles.z, 3);

		RotationEffectMng effects = new GameObject("Effects").AddComponent<RotationEffectMng>();
		teachRotation teach = Prefab<teachRotation>("Teach");
		teach.rotationCircle = Child(teach.gameObject, "Circle");
		effects.rotationTeachEffect = teach.gameObject;
		effects.SetTeachEffect(new Vector3(10, 20, 0), 1);
		teachRotation first = effects.GetComponentsInChildren<teachRotation>()[0];
		effects.SetTeachEffect(new Vector3(30, 40, 0), 1);
		Assert.Equal(2, effects.GetComponentsInChildren<teachRotation>().Length);
		Host.Run(1.05f);
		Assert.Empty(effects.GetComponentsInChildren<teachRotation>());
		effects.SetTeachEffect(new Vector3(50, 60, 0), 1);
		Assert.Same(first, effects.GetComponentsInChildren<teachRotation>()[0]);
		Assert.Equal(new Vector3(50, 60, -200), first.transform.position);
	}

	[Fact]
	public void BoxShapeShowsASquarePerBlockedCell()
	{
		BoxShapeUiManager ui = new GameObject("BoxShapeUi").AddComponent<BoxShapeUiManager>();
		ui.boxShape = new GameObject("Shapes").AddComponent<BoxShapeObject>();
		ui.boxShape.boxShape = new BoxShape[] { new BoxShape(), new BoxShape() };
		foreach (int i in new[] { 4 + 4 * 6, 5 + 4 * 6, 5 + 5 * 6 }) ui.boxShape.boxShape[0].isBlocked[i] = true;
		foreach (int i in new[] { 1 + 3 * 6, 5 + 5 * 6 }) ui.boxShape.boxShape[1].isBlocked[i] = true;
		ui.sprite = Prefab<SpriteRenderer>("Square");
		ui.colors = new Color[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), Color.white };
		// 2x2 extent: squares 20 wide, centred
		ui.SetShape(0, 3);
		SpriteRenderer[] squares = ui.GetComponentsInChildren<SpriteRenderer>();
		Assert.Equal(3, squares.Length);
		Assert.Equal(new Vector3(10, -10, -1), squares[2].transform.localPosition);
		Assert.Equal(ui.colors[2], squares[2].color);
		// 5x3 extent: squares 0.7 x 20 = 14 wide
		ui.SetShape(1, 1);
		Host.Frame();
		squares = ui.GetComponentsInChildren<SpriteRenderer>();
		Assert.Equal(2, squares.Length);
		Assert.Equal(new Vector3(0.7f, 0.7f, 1), squares[0].transform.localScale);
		Assert.Equal(ui.colors[0], squares[0].color);
	}
}
