/*
 * Holds an inspector-assigned array of BoxShape values.
 */
using UnityEngine;
using GAMEPROTOCOL;

public class BoxShapeObject : MonoBehaviour 
{
	public BoxShape[] boxShape;
}
