/*
 * Declares a cube state set and a serializable 6 by 6 grid of blocked flags.
 */
using UnityEngine;
using GAMEPROTOCOL;

namespace GAMEPROTOCOL
{
	public enum CUBESTATE { stop, end, die }

	[System.Serializable]
	public class BoxShape
	{
		public bool[] isBlocked = new bool[36];

		public BoxShape()
		{
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 6; j++)
				{
					// Cell (i, j) maps to index i + j*6, so (2, 3) is stored at 20.
					isBlocked[i + j * 6] = false;
				}
			}
		}
	}
}
