/*
 * Holds Inspector-assigned hand sprite, circle transform and touch object references, with no
 * logic.
 */
using UnityEngine;

public class TutoTouchMng : MonoBehaviour {

	public SpriteRenderer hand;
	public Transform circle;

	public GameObject Touch;
}
