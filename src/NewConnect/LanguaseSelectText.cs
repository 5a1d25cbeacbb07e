/*
 * Sets the text mesh to texts[0] for Korean, or texts[1] otherwise, once at start.
 */
using UnityEngine;

public class LanguaseSelectText : MonoBehaviour
{
	public TextMesh textmesh;
	public string[] texts;

	//0일 한국어 1일 영어
	
	void Start()
	{
		if (SharData.instance.language == 0)
			textmesh.text = texts[0];
		else
			textmesh.text = texts[1];
	}

}
