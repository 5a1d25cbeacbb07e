using UnityEngine;

/// <summary>
/// Starts one iTween scale toward TargetScale in Start, chosen by ScaleType.
/// </summary>
public class UI_Scale : MonoBehaviour
{
	/// 0 정지 2.ScaleTo 3.ScalePingpang 4.ScaleLoop 
	public int ScaleType = 0;
	///시작하는 크기
	private Vector3 StartScale;
	///이동할 크기
	public Vector3 TargetScale;
	///크기 이동하는 데 걸리는 시간
	public float ScaleTime = 0f;
	///크기 이동 시 움직이는 타입
	public iTween.EaseType ScaleEaseType;
	///크기 이동 시작하기 전 딜레이 시간
	public float ScaleDelayTime = 0f;

	// Use this for initialization
	void Start ()
	{
		// Captured before any tween runs so that Reset can restore the scale the object had at
		// start.
		StartScale = transform.localScale;
		// Values 0 and 1 start nothing, and so does any value above 4.
		if(ScaleType>1){
			MoveScale ();
		}
	}

	void MoveScale ()
	{

		switch (ScaleType) {
		case 2:
			ScaleTo ();
			break;
		case 3:
			ScalePingpong ();
			break;
		case 4:
			ScaleLoop ();
			break;
		}
	}

	public void ScaleTo ()
	{

		iTween.ScaleTo (gameObject, iTween.Hash ("scale", TargetScale, "time", ScaleTime,"delay",ScaleDelayTime,"easetype",ScaleEaseType));
	}

	public void ScalePingpong ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", TargetScale, "time", ScaleTime,"delay",ScaleDelayTime,"easetype",ScaleEaseType, "looptype", iTween.LoopType.pingPong));
	}

	public void ScaleLoop ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", TargetScale, "time", ScaleTime,"delay",ScaleDelayTime,"easetype",ScaleEaseType, "looptype", iTween.LoopType.loop));
	}

	/// <summary>
	/// Sets the scale back immediately. It does not stop a tween that is still running.
	/// </summary>
	public void Reset(){
		transform.localScale=StartScale;
	}
}
