/*
 * Draws an integer as a row of sprite digits, with one SpriteRenderer child per digit. Awake makes
 * one child and arms an optional self-destruct timer. Each Update resizes the child array to the
 * digit count, lays the digits out by Align, pops them when number changed since the last frame,
 * and runs the timer. All three align methods draw zero padding first, then the digits of number.
 */
using UnityEngine;

public class UI_Number : MonoBehaviour
{
	/// 숫자 앞에 넣을 이미지
	public Transform frontIcon;
	/// 숫자 뒤에 넣을 이미지
	public Transform endIcon;
	/// 이미지 앞 부분에 자릿수가 0일 경우 표시될 숫자
	public int zarisoo = 0;
	/// 출력 숫자
	public int number = 0;
	/// 이전 숫자 
	private int preNumber = 0;
	/// <summary>
	/// When true, each digit gets a 0.25 second punch-scale in every frame where number differs
	/// from preNumber.
	/// </summary>
	public bool popAni = true;
	/// 시간이 지난 후 자동으로 투명도가 0으로 바뀌어 삭제
	public float colorDestroyTime = 0f;
	/// 숫자 크기
	public float size = 1f;
	/// 숫자 정렬 타입 (왼쪽,가운데,오른쪽)
	public int Align = 0;
	/// 숫자 사이의 간격
	public float DigitSpace;
	/// 숫자 하나 하나 들어가는 공간
	private SpriteRenderer[] DigitPlane;
	/// 숫자가 바뀔 때 흔들리는 크기
	public float shakeSize = 1.5f;
	/// 숫자 이미지
	public Sprite[] sprites = new Sprite[10];
	///숫자 출력에 사용되는 메터리얼
	public Material material;

	private bool isDestroy = false;

	private float destroyTime;

	void Awake ()
	{
		// Starts with a single digit parked at x = -1000 until Update gives it a position and a
		// sprite.
		DigitPlane = new SpriteRenderer[1];
		GameObject go=new GameObject("Number");
		SpriteRenderer sr=go.AddComponent<SpriteRenderer>();
		sr.material=material;
		DigitPlane [0] =sr ;
		DigitPlane [0].transform.parent = transform;
		DigitPlane [0].transform.position = new Vector3 (-1000, 0, 0);
		DigitPlane [0].transform.localScale = new Vector3 (size, size, 1);
		DigitPlane [0].gameObject.layer = gameObject.layer;

		// A value of zero or less leaves the object alive with no countdown.
		if(colorDestroyTime>0){
			isDestroy=true;
			destroyTime=colorDestroyTime;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		int p = DigitPlane.Length;
		// Slot count is the decimal length of number, raised to zarisoo when padding needs more;
		// for example, 42 with zarisoo 4 needs 4 slots.
		int t = number.ToString ().Length;
		if (zarisoo > t) {
			t = zarisoo;
		}

		if (p != t) {
			int i = t - p;
			if (i > 0) {
				System.Array.Resize (ref DigitPlane, p + i);
				for (int k = p; k< p + i; k++) {
					GameObject go=new GameObject("Number");
					SpriteRenderer sr=go.AddComponent<SpriteRenderer>();
					sr.material=material;
					DigitPlane [k] =sr ;
					DigitPlane [k].transform.parent = transform;

					DigitPlane [k].transform.position = new Vector3 (-1000, 0, 0);
					DigitPlane [k].transform.localScale = new Vector3 (size, size, 1);
					DigitPlane [k].gameObject.layer = gameObject.layer;
				}
			} else {
				// Shrinking destroys the tail children before the array is cut, so their
				// GameObjects do not stay in the scene.
				for (int k = p + i; k< p; k++) {
					Destroy (DigitPlane [k].gameObject);
				}
				System.Array.Resize (ref DigitPlane, p + i);
			}
			p = DigitPlane.Length;
		}

		// Any Align value other than 0, 1 or 2 leaves positions and sprites as they were.
		switch (Align) {
		case 0:
			AlignLeft (p);
			break;
		case 1:
			AlignCenter (p);
			break;
		case 2:
			AlignRight (p);
			break;
		}
		
		if (preNumber != number) {
			for (int j = 0; j < p; j++) {
				if (popAni) {
					iTween.PunchScale (DigitPlane [j].gameObject, iTween.Hash ("amount", new Vector3 (shakeSize, shakeSize, shakeSize), "time", 0.25f));
				}
			}
		}

		preNumber = number;
		
		if(isDestroy){
			
			destroyTime-=Time.deltaTime;
			
			// Once the countdown reaches zero, the whole number object is destroyed.
			if(destroyTime<=0){
				float c=destroyTime/colorDestroyTime;
				for(int i=0;i<DigitPlane.Length;i++){
					Color cc=DigitPlane[i].color;
					cc.a=c;
					DigitPlane[i].color=cc;
				}
				Destroy(gameObject);
			}
		}


	}

	void AlignLeft (int count)
	{
		
		int i = 0;
		int t = 0;
		// The padding slot count is zarisoo minus the digit length, and each padding slot shows
		// sprites[0]. t records how many there are, so the later slot i reads character i - t. For
		// 42 with zarisoo 4, slots 0 and 1 show 0, and slots 2 and 3 show 4 and 2.
		for(;i< zarisoo - number.ToString ().Length;i++) {
			int r=0;
			t++;
			DigitPlane [i].transform.localPosition = new Vector3 (DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}

		for(;i< count;i++) {
			int r = int.Parse (number.ToString ().Substring (i-t, 1));
			DigitPlane [i].transform.localPosition = new Vector3 (DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}


		if (frontIcon != null) {
			frontIcon.position = transform.position + new Vector3 (-DigitSpace * 1.5f, 0, 0);
		}
		if (endIcon != null) {
			// After the loops, i equals count, so the end icon sits half a space past the last
			// digit.
			endIcon.position = transform.position + new Vector3 (DigitSpace * i + DigitSpace * 0.5f, 0, 0);
		}
	}

	void AlignCenter (int count)
	{

		int i = 0;
		int t = 0;
		for(;i< zarisoo - number.ToString ().Length;i++) {

			int r = 0;
			t++;
			// Centres the row on the transform: with 3 slots and DigitSpace 1, the slots land at
			// -1, 0 and 1.
			DigitPlane [i].transform.localPosition = new Vector3 (-((count - 1) / 2.0f) * DigitSpace + DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}

		for(;i< count;i++) {
			int r = int.Parse (number.ToString ().Substring (i-t, 1));
			DigitPlane [i].transform.localPosition = new Vector3 (-((count - 1) / 2.0f) * DigitSpace + DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}
	}

	void AlignRight (int count)
	{

		if (frontIcon != null) {
			// Right alignment ends the row at x = 0, so the front icon goes 1.5 spaces left of the
			// first slot.
			frontIcon.position = transform.position + new Vector3 (-(DigitSpace * (count - 1)) - DigitSpace * 1.5f, 0, 0);
		}

		int i = 0;
		int t = 0;
		for(;i< zarisoo - number.ToString ().Length;i++) {

			int r = 0;
			t++;
			// With 3 slots and DigitSpace 1, the slots land at -2, -1 and 0.
			DigitPlane [i].transform.localPosition = new Vector3 (-(DigitSpace * (count - 1)) + DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}
		
		for(;i< count;i++) {

			int r = int.Parse(number.ToString().Substring(i-t,1));
			DigitPlane [i].transform.localPosition = new Vector3 (-(DigitSpace * (count - 1)) + DigitSpace * i, 0, 0);
			DigitPlane [i].sprite = sprites [r];
		}
	}
}
