using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	static T Add<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	// a prefab: a child of an inactive holder
	static T Prefab<T>() where T : Component
	{
		GameObject holder = new GameObject("holder");
		holder.SetActive(false);
		GameObject prefab = new GameObject(typeof(T).Name);
		prefab.transform.parent = holder.transform;
		return prefab.AddComponent<T>();
	}

	static string Digits(UI_Number n)
	{
		return string.Join(",", n.GetComponentsInChildren<SpriteRenderer>().Select(s => s.sprite.name + "@" + s.transform.localPosition.x));
	}

	[Fact]
	public void NumberShowsItsDigitsInOrderPaddedAlignedAndGoesAtItsDestroyTime()
	{
		UI_Number prefab = Prefab<UI_Number>();
		for (int d = 0; d < 10; d++) prefab.sprites[d] = new Sprite { name = d.ToString() };
		prefab.DigitSpace = 0.5f;
		prefab.number = 105;
		UI_Number[] nums = new UI_Number[3];
		for (int a = 0; a < 3; a++)
		{
			prefab.Align = a;
			nums[a] = UnityEngine.Object.Instantiate(prefab);
		}
		prefab.colorDestroyTime = 0.5f;
		UI_Number fading = UnityEngine.Object.Instantiate(prefab);
		nums[0].frontIcon = new GameObject("front").transform;
		nums[0].endIcon = new GameObject("end").transform;
		Host.Frame();
		Assert.Equal("1@0,0@0.5,5@1", Digits(nums[0]));
		Assert.Equal(-0.75f, nums[0].frontIcon.position.x);
		Assert.Equal(1.75f, nums[0].endIcon.position.x);
		Assert.Equal("1@-0.5,0@0,5@0.5", Digits(nums[1]));
		Assert.Equal("1@-1,0@-0.5,5@0", Digits(nums[2]));

		nums[0].number = 7;
		Host.Frame();
		Assert.Equal("7@0", Digits(nums[0]));
		nums[0].number = 12345;
		nums[1].zarisoo = 5;
		Host.Frame();
		Assert.Equal("1@0,2@0.5,3@1,4@1.5,5@2", Digits(nums[0]));
		Assert.Equal("0@-1,0@-0.5,1@0,0@0.5,5@1", Digits(nums[1]));

		Host.Run(0.4f);
		Assert.True(fading != null);
		Host.Run(0.1f);
		Assert.True(fading == null);
	}

	[Fact]
	public void TweensEndOnTheirTargetsAfterTheirTimeAndDelay()
	{
		// progress of each tween from start (0) to target (1): move, scale, rotate, colour; To, PingPong, Loop
		Func<float>[,] p = new Func<float>[4, 3];
		for (int k = 0; k < 3; k++)
		{
			UI_Move m = Add<UI_Move>();
			m.MoveType = 2 + k;
			m.TargetPosition = new Vector3(10, 0, 0);
			m.MoveTime = 1;
			m.MoveDelayTime = 0.5f;
			UI_Scale s = Add<UI_Scale>();
			s.ScaleType = 2 + k;
			s.TargetScale = new Vector3(3, 3, 3);
			s.ScaleTime = 1;
			s.ScaleDelayTime = 0.5f;
			UI_Rotate r = Add<UI_Rotate>();
			r.RotateType = new[] { 0, 2, 1 }[k];
			r.TargetRotation = new Vector3(0, 0, 90);
			r.RotateTime = 1;
			r.RotateDelayTime = 0.5f;
			UI_Color c = Add<SpriteRenderer>().gameObject.AddComponent<UI_Color>();
			c.ColorType = 2 + k;
			c.TargetColor = new Color(1, 1, 1, 0);
			c.ColorTime = 1;
			c.ColorDelayTime = 0.5f;
			p[0, k] = () => m.transform.position.x / 10;
			p[1, k] = () => (s.transform.localScale.x - 1) / 2;
			p[2, k] = () => r.transform.eulerAngles.z / 90;
			p[3, k] = () => 1 - c.GetComponent<Renderer>().material.color.a;
		}
		UI_Move from = Add<UI_Move>();
		from.MoveType = 5;
		from.TargetPosition = new Vector3(10, 0, 0);
		from.MoveTime = 1;
		from.MoveDelayTime = 0.5f;
		emptyItween empty = Add<emptyItween>();
		empty.transform.position = new Vector3(5, 5, 0);
		UI_Destroy gone = Add<UI_Destroy>();
		gone.DelayTime = 1;
		UI_Billboard board = Add<UI_Billboard>();

		Host.Run(0.4f);
		foreach (Func<float> f in p) Assert.Equal(0, f(), 4);
		Assert.Equal(new Vector3(10, 0, 0), from.transform.position);
		Assert.True(gone != null);
		Host.Run(1);
		for (int i = 0; i < 4; i++) Assert.InRange(p[i, 0](), 0.01f, 0.99f);
		Assert.True(gone == null);
		Host.Run(0.2f);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(1, p[i, 0](), 4);
			Assert.InRange(p[i, 1](), 0.5f, 0.99f);
			Assert.InRange(p[i, 2](), 0.01f, 0.5f);
		}
		Assert.Equal(Vector3.zero, from.transform.position);
		Assert.Equal(Vector3.zero, empty.transform.position);
		Assert.Equal(new Vector3(0, 0, -1), board.transform.forward);
	}

	[Fact]
	public void PoolReusesAnIdleTouchEffectBeforeMakingAnother()
	{
		TouchEffect prefab = Prefab<TouchEffect>();
		prefab.circle = new GameObject("circle");
		prefab.circle.transform.parent = prefab.transform;
		prefab.circle.transform.localScale = new Vector3(3, 3, 1);
		ObjectPool pool = Add<ObjectPool>();
		pool.prefabObj = prefab.gameObject;
		pool.pooledObjects = new List<GameObject>();

		GameObject a = pool.ActiveObject(new Vector3(10, 20, 0));
		Transform circle = a.GetComponent<TouchEffect>().circle.transform;
		Assert.Equal(new Vector3(10, 20, 0), a.transform.position);
		Assert.Equal(Vector3.one, circle.localScale);
		Host.Run(0.25f);
		GameObject b = pool.ActiveObject();
		Assert.NotSame(a, b);

		Host.Run(0.25f);
		Assert.False(a.activeSelf);
		Assert.Equal(new Vector3(3, 3, 1), circle.localScale);
		Host.Run(0.3f);
		Assert.Same(a, pool.ActiveObject(new Vector3(30, 0, 0)));
		Assert.Equal(new Vector3(30, 0, 0), a.transform.position);
		Assert.Same(b, pool.ActiveObject());
		Assert.NotSame(a, pool.ActiveObject());
		Assert.Equal(3, pool.pooledObjects.Count);
	}

	[Fact]
	public void AnimationsColoursAndTheChestLightRunTheirCycles()
	{
		Sprite[] frames = { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
		UI_Animation[] anims = new UI_Animation[3];
		string[] seen = { "", "", "" };
		for (int k = 0; k < 3; k++)
		{
			UI_Animation an = anims[k] = Add<UI_Animation>();
			an.spriteRenderer = an.gameObject.AddComponent<SpriteRenderer>();
			an.textures = frames;
			an.TextureCount = 3;
			an.AnimationType = 2 + k;
			an.startDelay = 0.29f;
			an.Delay = 0.09f;
		}
		RandomColor colour = Add<RandomColor>();
		colour.spR = colour.gameObject.AddComponent<SpriteRenderer>();
		colour.speed = 9;
		List<string> corners = new List<string>();
		TrasureBoxMng box = Add<TrasureBoxMng>();
		box.topRenderer = box.gameObject.AddComponent<SpriteRenderer>();
		box.openSprite = frames[0];
		box.lightRenerer = Hidden();
		box.screenLight = Hidden();
		box.OpenBox();
		box.OpenLight();
		float low = 1, high = 0;

		for (int frame = 1; frame <= 150; frame++)
		{
			Host.Frame();
			Color c = colour.spR.color;
			string corner = "" + c.r + c.g + c.b;
			if (corner.Length == 3) corners.Add(corner);
			if (frame < 19) Assert.Null(anims[0].spriteRenderer.sprite);
			else if (frame <= 61 && (frame - 19) % 6 == 0) for (int k = 0; k < 3; k++) seen[k] += anims[k].spriteRenderer.sprite.name;
			if (frame > 20)
			{
				low = Math.Min(low, box.lightRenerer.color.a);
				high = Math.Max(high, box.lightRenerer.color.a);
			}
		}
		Assert.Equal(new[] { "abcccccc", "abccbaab", "abcabcab" }, seen);
		Assert.Equal(new[] { "101", "001", "011", "010", "110", "100", "101" }, corners.Take(7));
		Assert.Equal((frames[0], 0f), (box.topRenderer.sprite, box.screenLight.color.a));
		Assert.InRange(low, 0.4f * 29 / 30, 0.4f);
		Assert.InRange(high, 0.9f, 0.9f + 0.1f / 30);
	}

	static SpriteRenderer Hidden()
	{
		SpriteRenderer r = Add<SpriteRenderer>();
		r.gameObject.SetActive(false);
		return r;
	}

	[Fact]
	public void MessageSplitsLongTextsItemsGreyWithoutMoneyAndTextsFollowTheLanguage()
	{
		tutoMsg tuto = Add<tutoMsg>();
		tuto.childObj = Hidden().gameObject;
		tuto.textMesh = Add<TextMesh>();
		tuto.textMesh2 = Add<TextMesh>();
		tuto.SetOn("Match three blocks");
		Assert.True(tuto.childObj.activeSelf);
		Assert.Equal("Match |three blocks ", tuto.textMesh.text + "|" + tuto.textMesh2.text);
		Assert.Equal(new Vector3(0, 30, -1), tuto.textMesh.transform.localPosition);
		tuto.SetOn("Match the blocks!");
		Assert.Equal("Match the blocks!|", tuto.textMesh.text + "|" + tuto.textMesh2.text);
		Assert.Equal(new Vector3(0, 0, -1), tuto.textMesh.transform.localPosition);

		itemMng item = Add<itemMng>();
		Sprite on = new Sprite(), off = new Sprite();
		item.sprites = new[] { on, off };
		item.spriteRenderer = item.gameObject.AddComponent<SpriteRenderer>();
		item.collider = item.gameObject.AddComponent<BoxCollider2D>();
		item.textMEsh = item.gameObject.AddComponent<TextMesh>();
		item.SetMoney(300);
		item.SetOff();
		item.SetOn();
		Assert.Equal(("300", on, true), (item.textMEsh.text, item.spriteRenderer.sprite, item.collider.enabled));
		item.SetMoney(0);
		item.SetOn();
		Assert.Equal(("0", off, false), (item.textMEsh.text, item.spriteRenderer.sprite, item.collider.enabled));

		for (int language = 0; language < 2; language++)
		{
			SharData.instance.language = language;
			LanguaseSelectText text = Add<LanguaseSelectText>();
			text.textmesh = Add<TextMesh>();
			text.texts = new[] { "시작", "Start" };
			Host.Frame();
			Assert.Equal(text.texts[language], text.textmesh.text);
		}
	}
}
