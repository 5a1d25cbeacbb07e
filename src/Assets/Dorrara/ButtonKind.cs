/*
 * Tags a GameObject with a public integer kind for other scripts.
 */
using UnityEngine;

public class ButtonKind : MonoBehaviour {
	public int kind;
}
