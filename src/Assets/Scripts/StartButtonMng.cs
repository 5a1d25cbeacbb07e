/*
 * Holds Inspector-assigned text meshes, check box objects, count texts and a skill text, with no
 * logic.
 */
using UnityEngine;

public class StartButtonMng : MonoBehaviour {

	public TextMesh[] textMeshs;

	public GameObject[] checkBoxs;

	public TextMesh[] countTexts;

	public TextMesh skillText;
}
