/*
 * Drives one cube on the puzzle board: it keeps its grid cell, color and state, shows match,
 * shape, rock and ice overlays, and moves with iTween to positions computed from SharData's board
 * origin and cell size. Tweened moves end in iTweenMoveComplete, which sets the state to stop.
 * SetDie and AllFallCube end with a delayed SetDisable that sets it to end, which other code reads
 * through GetCubeState. OnEnable and OnDisable reset overlays and cancel that pending call so the
 * object can be reused.
 */
using UnityEngine;
using GAMEPROTOCOL;

public class CubeManager : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer;
	public GameObject[] rockObjects;
	public GameObject matchObject;
	public GameObject[] shapeObjects;
	public GameObject trailObject;
	public GameObject iceObject;

	public Sprite[] colorSprite;
	public int zValue;

	public int colorNumber = 1;

	private CUBESTATE cubeState;
	private int arrayX;
	private int arrayY;

	/// <summary>
	/// 0 is plain, 1 to 4 are rock levels shown by RealSetBlack, and 5 marks ice set by SetIce.
	/// </summary>
	public int isBlack;

	private Vector3 targetPosition;

	private bool isMatched;
	private Transform myTrans;
	/// <summary>
	/// Extra z offset subtracted from -zValue to bring rock cubes forward; RealSetBlack sets it to
	/// 1 and OnDisable clears it.
	/// </summary>
	private float frontValue;

	void Update()
	{
		if(arrayY == 0)
		{
			spriteRenderer.enabled = false;
		}
		else
		{
			spriteRenderer.enabled = true;
		}
	}

	void OnEnable()
	{
		isMatched = false;
		spriteRenderer.sprite = colorSprite[colorNumber - 1];

		for(int i = 0; i < 4; i++)
		{
			shapeObjects[i].SetActive(false);
		}

		matchObject.SetActive(false);

		for(int i = 0; i < 3; i++)
		{
			rockObjects[i].SetActive(false);
		}

		iceObject.SetActive(false);

		isBlack = 0;

		// A SetDisable still pending from a previous life would otherwise mark the reused cube as
		// ended.
		CancelInvoke("SetDisable");

		myTrans = transform;
	}

	void FrontReset()
	{
		Vector3 t = myTrans.position;
		t.z = -zValue - frontValue;
		myTrans.position = t;
	}

	void OnDisable()
	{
		for(int i = 0; i < 4; i++)
		{
			shapeObjects[i].SetActive(false);
		}

		matchObject.SetActive(false);
		
		for(int i = 0; i < 3; i++)
		{
			rockObjects[i].SetActive(false);
		}
		
		iceObject.SetActive(false);
		
		isBlack = 0;
		
		CancelInvoke("SetDisable");

		frontValue = 0;
	}

	void SetDisable()
	{
		cubeState = CUBESTATE.end;
	}
	
	public void GetNum(out int numX, out int numY)
	{
		numX = arrayX;
		numY = arrayY;
	}

	public void ShakeObject()
	{
		iTween.ShakePosition(gameObject, new Vector3(5,5,0), 0.5f);
	}
	
	void iTweenMoveComplete()
	{
		cubeState = CUBESTATE.stop;
	}

	void RealSetBlack()
	{
		// SetIce's value 5 is not a rock level, so it is ignored here.
		if(isBlack == 0 || isBlack > 4)
		{
			return;
		}

		frontValue = 1;
		FrontReset();

		// Levels 2 to 4 leave one rock active; e.g. level 3 turns on index 1 and turns off (3 - 1)
		// % 3 = 2 and 3 % 3 = 0.
		if(isBlack == 1)
		{
			rockObjects[0].SetActive(true);
		}
		else
		{
			rockObjects[isBlack - 2].SetActive(true);
			rockObjects[(isBlack - 1) % 3].SetActive(false);
			rockObjects[isBlack % 3].SetActive(false);
		}
	}

	public void SetIce(bool b)
	{
		if(b)
		{
			isBlack = 5;
			iceObject.SetActive(true);
		}
		else
		{
			isBlack = 0;
			iceObject.SetActive(false);
		}
	}

	public void SetBlack(int b)
	{
		if(b > 4)
		{
			return;
		}

		isBlack = b;

		// The overlay changes half a second later, not immediately.
		Invoke("RealSetBlack", 0.5f);
	}

	public void GetCubeState(out CUBESTATE gf)
	{
		gf = cubeState;
	}

	public void SetCube(int color, int x, int y, CUBESTATE state)
	{
		arrayX = x;
		arrayY = y;
		colorNumber = color;

		if(colorNumber < 1)
		{
			colorNumber = 1;
		}

		spriteRenderer.sprite = colorSprite[colorNumber - 1];
		
		// Stops any running tween so the new move does not compete with it.
		iTween.Stop(gameObject);
		// Larger y means lower on screen.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SharData.instance.STARTX + x * SharData.instance.BOXWIDHT, SharData.instance.STARTY - y * SharData.instance.BOXHEIGHT, -zValue - frontValue), "time", .75f, "oncomplete", "iTweenMoveComplete", 
		                                      "easetype", iTween.EaseType.easeOutBounce)); 
		cubeState = state;
	}

	public void AllFallCube()
	{
		// Drops the cube far below the board, and the state becomes end just after the 0.5 second
		// move.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SharData.instance.STARTX + arrayX * SharData.instance.BOXWIDHT, SharData.instance.BOXWIDHT * -arrayX - 1500, -zValue - frontValue), "time", .5f,
		                                      "easetype", iTween.EaseType.linear)); 
		
		Invoke("SetDisable", 0.6f);
	}

	public void RotateCube(int color, int x, int y, CUBESTATE state)
	{
		arrayX = x;
		arrayY = y;
		colorNumber = color;
		
		if(colorNumber < 1)
		{
			colorNumber = 1;
		}
		
		spriteRenderer.sprite = colorSprite[colorNumber - 1];
		
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SharData.instance.STARTX + x * SharData.instance.BOXWIDHT, SharData.instance.STARTY - y * SharData.instance.BOXHEIGHT, -zValue - frontValue), "time", .5f, "oncomplete", "iTweenMoveComplete"));
		 
		cubeState = state;
	}

	public void SetDie()
	{
		GameObject obj = (GameObject)GameObject.Instantiate(trailObject, transform.position, Quaternion.identity);
		// The trail receives a zero-based color index.
		obj.SendMessage("SetColor", colorNumber - 1, SendMessageOptions.DontRequireReceiver);

		cubeState = CUBESTATE.die;

		// Color n increments checkMissionCounts[n] and achiveValues[n - 1].
		switch(colorNumber)
		{
		case 1:
			SharData.instance.checkMissionCounts[1]++;
			SharData.instance.achiveValues[0]++;
			break;
		case 2:
			SharData.instance.checkMissionCounts[2]++;
			SharData.instance.achiveValues[1]++;
			break;
		case 3:
			SharData.instance.checkMissionCounts[3]++;
			SharData.instance.achiveValues[2]++;
			break;
		case 4:
			SharData.instance.checkMissionCounts[4]++;
			SharData.instance.achiveValues[3]++;
			break;
		}
		
		Invoke("SetDisable", 0.4f);
	}
	
	public void SetCompusionCube(int color, int x, int y)
	{
		int n = 0;
		// Row 0 is placed 15 units higher; placement is instant with no tween.
		if(y == 0)
		{
			n = 15;
		}
		
		arrayX = x;
		arrayY = y;
		colorNumber = color;
		
		if(colorNumber < 1)
		{
			colorNumber = 1;
		}
		
		cubeState = CUBESTATE.stop;
		
		spriteRenderer.sprite = colorSprite[colorNumber - 1];
		
		transform.position = new Vector3(SharData.instance.STARTX + x * SharData.instance.BOXWIDHT, SharData.instance.STARTY - y * SharData.instance.BOXHEIGHT + n, -zValue - frontValue);
	}

	public void SetIntorFallCube(int color, int x, int y, float time)
	{
		arrayX = x;
		arrayY = y;
		colorNumber = color;
		
		if(colorNumber < 1)
		{
			colorNumber = 1;
		}
		
		cubeState = CUBESTATE.stop;
		
		spriteRenderer.sprite = colorSprite[colorNumber - 1];
		
		// Starts 15 units above the board origin in its column, then tweens down after the given
		// delay.
		transform.position = new Vector3(SharData.instance.STARTX + x * SharData.instance.BOXWIDHT, SharData.instance.STARTY + 15, -zValue);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(SharData.instance.STARTX + x * SharData.instance.BOXWIDHT, SharData.instance.STARTY - y * SharData.instance.BOXHEIGHT, -zValue - frontValue), "time", .5f, "oncomplete", "iTweenMoveComplete", "delay", time,
		                                      "easetype", iTween.EaseType.easeInOutSine)); 
	}

	public void SetMatch(int matchIdx)
	{
		// Any nonzero index shows the match overlay.
		bool b = (matchIdx == 0) ? false : true;
		isMatched = b;

		matchObject.SetActive(b);
	}

	public void SetShape(byte i)
	{
		// Bits 3 to 6 of i, as read by GetBitData, toggle the four shape overlays in order.
		shapeObjects[0].SetActive(SharData.instance.GetBitData(i, 3));
		shapeObjects[1].SetActive(SharData.instance.GetBitData(i, 4));
		shapeObjects[2].SetActive(SharData.instance.GetBitData(i, 5));
		shapeObjects[3].SetActive(SharData.instance.GetBitData(i, 6));
	}
}
