/*
 * Holds a UI_Number reference assigned in the Inspector and has no behavior of its own.
 */
using UnityEngine;

public class CriticalMng : MonoBehaviour {

	public UI_Number ui_num;


}
