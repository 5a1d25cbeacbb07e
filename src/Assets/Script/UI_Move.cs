using UnityEngine;

public class UI_Move : MonoBehaviour
{
	/// 0 정지,2 MoveTo,3 MovePingpong, 4 MoveLoop, 5 MoveFrom
	public int MoveType = 0;
	/// 이동할 좌표
	public Vector3 TargetPosition;
	/// 스타트 좌표
	private Vector3 StartPosition;
	/// 이동하는 데 걸리는 시간
	public float MoveTime = 0f;
	/// 이동시 움직이는 타입
	public iTween.EaseType MoveEaseType;
	/// 이동 시작하기 전 딜레이 시간
	public float MoveDelayTime = 0f;
	/// 로컬 이동 여부
	public bool IsLocal = false;
	/// 이펙트 이동 여부
	public bool IsEffect = false;

	// Use this for initialization
	void Start ()
	{
		StartPosition = transform.position;
		if (IsEffect) {
			TargetPosition += StartPosition;
		}
		MovePosition ();
	}

	void MovePosition ()
	{
		switch (MoveType) {
		case 2:
			MoveTo ();
			break;
		case 3:
			MovePingPong ();
			break;
		case 4:
			MoveLoop ();
			break;
		case 5:
			MoveFrom ();
			break;
		}

	}

	/// MoveFrom 타입 이동
	public void MoveFrom ()
	{
		iTween.MoveFrom (gameObject, iTween.Hash ("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	/// MoveTo 타입 이동
	public void MoveTo ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	/// MoveTo 역방향 이동
	public void ReverseMoveTo ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", StartPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	/// MoveTo 핑퐁 타입 이동
	public void MovePingPong ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType, "looptype", iTween.LoopType.pingPong));
	}

	/// MoveTo 가 반복 이동
	public void MoveLoop ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType, "looptype", iTween.LoopType.loop));
	}

	public void Reset (){
		transform.position = StartPosition;
	}
}
