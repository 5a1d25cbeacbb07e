/*
 * Shows a tutorial message and splits long text across two text meshes before activating the child
 * object.
 */
using UnityEngine;

public class tutoMsg : MonoBehaviour {

	public TextMesh textMesh;
	public TextMesh textMesh2;

	public GameObject childObj;

	public void SetOn(string text)
	{
		int count = text.Length;

		// Text under 18 characters fits on one line centred at y 0, and the second line is
		// cleared.
		if (count < 18) {
			textMesh.text = text;
			textMesh.transform.localPosition = new Vector3(0, 0, -1);
			
			textMesh2.text = string.Empty;
		} else {

			// Longer text is split on spaces and divided by word count, not by character length.
			string[] tempstring = text.Split(' ');

			// Integer division puts the extra word on the second line, so 5 words give 2 on the
			// first line and 3 on the second.
			int half = tempstring.Length/2;
			string tempstring1 = string.Empty;

			string tempstring2 = string.Empty;

			int i = 0;
				for (; i < half; i++) {
				// Each word is followed by a space, so both lines end with a trailing space.
				tempstring1 += tempstring[i];
				tempstring1 += " ";
			}

			for(; i < tempstring.Length; i++)
			{
				tempstring2 += tempstring[i];
				tempstring2 += " ";
			}

			textMesh.text = tempstring1;
			textMesh2.text = tempstring2;

			// The two lines sit 30 units above and below the centre.
			textMesh.transform.localPosition = new Vector3(0, 30, -1);
			textMesh2.transform.localPosition = new Vector3(0, -30, -1);
		}
		childObj.SetActive (true);
	}
}
