/*
 * Draws a life bar whose shown value eases toward the real life after a start delay and blinks
 * while it drops. It scales a mask by the shown fraction. For the player, it keeps a warning
 * object alive while life is low but above zero.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour
{
	public bool isPlayer;

	public GameObject prefabRedCaution;

	GameObject redCaution;

	public float MaxLife = 100.0f;
	public float life = 100.0f;

	public Transform maskTrans;

	public TextMesh text;
	public SpriteRenderer sprite;

	float alpha = 1.0f;
	bool isColorChangeUp = true;

	float nowLife;

	public float startTime = 1.0f;
	bool isStart;

	/// <summary>
	/// Sets both current and maximum life, so the bar ends up full; the shown value still starts
	/// from 0 and eases up.
	/// </summary>
	public void SetLife(int x)
	{
		life = x;
		MaxLife = x;
	}

	void Update()
	{
		//start time
		if (!isStart)
		{
			startTime -= Time.deltaTime;
			if (startTime <= 0)
			{
				isStart = true;
			}
			return;
		}

		float v = 0.0f;
		if (nowLife != life)
		{
			// The lerp factor is deltaTime*5, so at 60 fps it closes about 8% of the gap each
			// frame, then snaps to life once within 0.1.
			nowLife = Mathf.Lerp(nowLife, life, Time.deltaTime * 5);
			if (Mathf.Abs(nowLife - life) < 0.1f)
			{
				nowLife = life;
			}

			// Rising life stays solid; falling life swings alpha between 0 and 1 at 10 units per
			// second.
			if (nowLife < life)
				alpha = 1;
			else
			{
				if (isColorChangeUp)
				{
					alpha -= Time.deltaTime * 10;
					if (alpha <= 0)
					{
						isColorChangeUp = false;
					}
				}
				else
				{
					
					alpha += Time.deltaTime * 10;
					if (alpha > 0.99f)
					{
						isColorChangeUp = true;
					}
				}	
			}

			v = nowLife;
		}
		else
		{
			isColorChangeUp = true;
			v = nowLife;
			alpha = 1.0f;
		}

		if (v < 0.0f)
			v = 0.0f;

		sprite.color = new Color(1, 1, 1, alpha);

		float scaleV = 0.0f;

		// With MaxLife 0 the scale stays 0, which avoids a division by zero.
		if (MaxLife != 0)
		{
			scaleV = v / MaxLife;
		}


		text.text = ((int)v).ToString();
		maskTrans.localScale = new Vector3(scaleV, 1, 1);

		//plaeyr red caution
		if (isPlayer)
		{
			// Tests the real life, not the shown value: with MaxLife 100, life 29 creates the
			// warning, while 30 or 0 removes it.
			if (life < MaxLife * 0.3f && life > 0)
			{
				if (redCaution == null)
				{
					redCaution = Instantiate(prefabRedCaution);
				}
			}
			else
			{
				if (redCaution != null)
				{
					Destroy(redCaution);
					redCaution = null;
				}
			}
		}


	}
}
