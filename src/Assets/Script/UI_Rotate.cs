using UnityEngine;

/// <summary>
/// Starts one iTween rotation toward TargetRotation in Start. The public methods can also be called
/// later to restart it.
/// </summary>
public class UI_Rotate : MonoBehaviour
{

	/// Rotate 이동 여부
	public bool IsLocal = false;
	/// 0 RotateTo,1 RotateLoop, 2 RotatePingpong
	public int RotateType = 0;
	/// 이동할 Rotate
	public Vector3 TargetRotation;
	/// 이동하는 데 걸리는 시간
	public float RotateTime = 0f;
	/// 이동시 움직이는 타입
	public iTween.EaseType RotateEaseType;
	/// 이동 시작하기 전 딜레이 시간
	public float RotateDelayTime = 0f;

	// Use this for initialization
	void Start ()
	{
		// Any value other than 0, 1 or 2 starts no tween.
		switch (RotateType) {
		case 0:
			RotateTo ();
			break;
		case 1:
			RotateLoop ();
			break;
		case 2:
			RotatePingpong ();
			break;
		}
	}

	public void RotateTo ()
	{
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", TargetRotation, "time", RotateTime,"easetype",RotateEaseType,"delay",RotateDelayTime,"islocal",IsLocal));
	}

	public void RotateLoop ()
	{
		// loop jumps back to the start rotation each cycle, while pingPong plays forward and back.
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", TargetRotation, "time", RotateTime, "looptype", iTween.LoopType.loop,"easetype",RotateEaseType,"delay",RotateDelayTime,"islocal",IsLocal));
	}

	public void RotatePingpong ()
	{
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", TargetRotation, "time", RotateTime, "looptype", iTween.LoopType.pingPong,"easetype",RotateEaseType,"delay",RotateDelayTime,"islocal",IsLocal));
	}
}
