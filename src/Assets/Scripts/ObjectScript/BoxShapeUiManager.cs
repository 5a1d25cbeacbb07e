/*
 * Draws a preview of one block shape from boxShape as child sprites tinted by a color number.
 * SetShape first removes the previous preview. It then finds the first used column and row of the
 * shape's 6 by 6 grid and picks a scale from how far the shape can reach toward the grid's edge.
 * Last, it places one scaled sprite per blocked cell, centered on this transform.
 */
using UnityEngine;
using GAMEPROTOCOL;

public class BoxShapeUiManager : MonoBehaviour 
{
	public SpriteRenderer sprite;
	public BoxShapeObject boxShape;
	public Color[] colors;

	public void ShapeClear()
	{
		// The result includes this transform itself, so it is skipped; every descendant is
		// destroyed.
		Transform[] parent = transform.GetComponentsInChildren<Transform>();
		
		for(int i = 0; i < parent.Length; i++)
		{
			if(parent[i] == transform)
				continue;
			
			GameObject.Destroy(parent[i].gameObject);
		}
	}

	public void SetShape(int n, int colorNum)
	{
		ShapeClear();

		bool[] isShape = boxShape.boxShape[n].isBlocked;
		int minX, minY;

		// 6 means no blocked cell found yet; the grid index is column + row * 6.
		minX = 6;
		minY = 6;
		for(int i = 0; i < 6; i++)
		{
			for(int k = 0; k < 6; k++)
			{
				if(isShape[i + k * 6])
				{
					minX = i;
					break;
				}
			}

			if(minX != 6) break;
		}

		for(int i = 0; i < 6; i++)
		{
			for(int k = 0; k < 6; k++)
			{
				if(isShape[k + i * 6])
				{
					minY = i;
					break;
				}
			}
			
			if(minY != 6) break;
		}

		int minusX, minusY;

		// This is the span from the first used column or row to the grid edge, e.g. minX 2 gives
		// 4.
		minusX = 6 - minX;
		minusY = 6 - minY;

		int boxNum = 0;

		if(minusX > minusY)
		{
			boxNum = minusX;
		}
		else
		{
			boxNum = minusY;
		}

		float boxResize = 1;

		// Spans of 3 or less keep full scale; span 4 gives 0.9, so cells sit 18 units apart.
		if(boxNum == 4)
		{
			boxResize = 0.9f;
		}
		else if(boxNum == 5)
		{
			boxResize = 0.7f;
		}
		else if(boxNum == 6)
		{
			boxResize = 0.6f;
		}

		for(int i = 0; i < 6; i++)
		{
			for(int k = 0; k < 6; k++)
			{
				if(i >= minX && k >= minY && isShape[i + k * 6])
				{
					int cubeX = i - minX;
					// Flips the rows so the first used row ends up on top.
					int cubeY = minusY - 1 - (k - minY);
					float size = boxResize * 20;

					SpriteRenderer temp = GameObject.Instantiate(sprite);

					temp.transform.parent = transform;
					// The span is centered on zero, e.g. span 4 with size 18 puts column minX at
					// -36 + 0 + 9 = -27.
					temp.transform.localPosition = new Vector3(-minusX * 0.5f * size + cubeX * size + size * 0.5f, -minusY * 0.5f * size + cubeY * size + size * 0.5f, -1);
					temp.transform.localScale = new Vector3(boxResize, boxResize, 1);

					// Color numbers 1 to 4 map to colors 0 to 3; any other value leaves the
					// prefab's color.
					switch(colorNum)
					{
					case 1:
						temp.color = colors[0];
						break;
					case 2:
						temp.color = colors[1];
						break;
					case 3:
						temp.color = colors[2];
						break;
					case 4:
						temp.color = colors[3];
						break;
					}
				}
			}
		}
	}
}
