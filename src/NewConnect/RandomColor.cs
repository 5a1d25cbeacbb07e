/*
 * Cycles a sprite's colour around the hue wheel (red, magenta, blue, cyan, green, yellow, then red
 * again) by ramping one channel per step.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
	public SpriteRenderer spR;

	public float speed = 5.0f;
	
	float r = 1;
	float g;
	float b;

	int type;

	void Update()
	{
		// Each case ramps one channel to its limit and then moves on. At speed 5 a step takes 0.2
		// seconds, so a full cycle takes 1.2.
		switch (type)
		{
			case 0:
				b += Time.deltaTime * speed;
				if (b >= 1)
				{
					b = 1;
					type++;
				}
				break;

			case 1:
				r -= Time.deltaTime * speed;
				if (r <= 0)
				{
					r = 0;
					type++;
				}
				break;

			case 2:
				g += Time.deltaTime * speed;
				if (g >= 1)
				{
					g = 1;
					type++;
				}
				break;

			case 3:
				b -= Time.deltaTime * speed;
				if (b <= 0)
				{
					b = 0;
					type++;
				}
				break;
			case 4:
				r += Time.deltaTime * speed;
				if (r >= 1)
				{
					r = 1;
					type++;
				}
				break;
			case 5:
				g -= Time.deltaTime * speed;
				if (g <= 0)
				{
					g = 0;
					type = 0;
				}
				break;

		}

		spR.color = new Color(r, g, b, 1.0f);
	}

}
