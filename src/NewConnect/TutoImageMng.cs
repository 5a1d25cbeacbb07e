/*
 * Pages through tutorial images from the Korean or English set. It resets to the first page on
 * enable and advances with SetNext, updating a page counter.
 */
using UnityEngine;

public class TutoImageMng : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public Sprite[] sprites;
	public Sprite[] sprites_ens;

	public TextMesh numText;

	int spriteNum;

	void OnEnable()
	{
		spriteNum = 0;
		if (SharData.instance.language == 0)
		{
			spriteRenderer.sprite = sprites[spriteNum];
		}
		else
		{
			spriteRenderer.sprite = sprites_ens[spriteNum];
		}
		numText.text = (spriteNum + 1).ToString() + "/6";

	}

	//다음으로 넘어가면
	//넘어가는데 못넘어가면 FALSE
	public bool SetNext()
	{
		spriteNum++;
		// Past the last page it returns false without changing the sprite, and spriteNum stays
		// past the end until the next enable.
		if (spriteNum >= sprites.Length)
		{
			return false;
		}

		numText.text = (spriteNum + 1).ToString() + "/6";
		if (SharData.instance.language == 0)
		{
			spriteRenderer.sprite = sprites[spriteNum];
		}
		else
		{
			spriteRenderer.sprite = sprites_ens[spriteNum];
		}
		return true;
	}
}
