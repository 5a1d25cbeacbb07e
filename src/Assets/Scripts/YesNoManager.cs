/*
 * Shows a two-text prompt: SetOn fills both text meshes and activates the child object, and SetOff
 * hides it again.
 */
using UnityEngine;

public class YesNoManager : MonoBehaviour {

	public TextMesh textmesh;
	public TextMesh textmesh2;

	public GameObject childObject;

	public void SetOn(string text, string text2)
	{
		textmesh.text = text;
		textmesh2.text = text2;
		childObject.SetActive (true);
	}

	public void SetOff()
	{
		childObject.SetActive (false);
	}
}
