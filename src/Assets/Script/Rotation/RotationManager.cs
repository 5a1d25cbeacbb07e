/*
 * Places an object at the centre of a grid cell and turns its child in 90-degree steps with
 * iTween, keeping the cell indices for GetNum.
 */
using UnityEngine;

public class RotationManager : MonoBehaviour {

	public int zValue;
	public GameObject childObj;

	Vector3 targetRotation = Vector3.zero;

	int myNumX=0;
	int myNumY=0;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Rotate90()
	{
		// Stopping the running tween lets the new one start from the current angle.
		iTween.Stop(childObj);
		targetRotation.z -= 90;
		iTween.RotateTo(childObj,iTween.Hash("rotation",targetRotation,"time",0.5f));
		// The reset comes after the tween starts, so four Rotate90 calls go -90, -180, -270, -360
		// and then back to 0.
		if(targetRotation.z%360==0)
		{
			targetRotation.z=0;
		}

	}

	public void Rotate270()
	{
		iTween.Stop(childObj);
		targetRotation.z += 90;
		iTween.RotateTo(childObj,iTween.Hash("rotation",targetRotation,"time",0.5f));
		if(targetRotation.z%360==0)
		{
			targetRotation.z=0;
		}
	}

	public void SetCompusionNum(int x,int y)
	{
		myNumX = x;
		myNumY = y;

		// Cell centre: x gives STARTX+(x+0.5)*BOXWIDHT and y gives
		// STARTY+0.5*BOXHEIGHT-y*BOXHEIGHT, so rows go down as y grows.
		this.transform.position = new Vector3(SharData.instance.STARTX+SharData.instance.BOXWIDHT*0.5f+x*SharData.instance.BOXWIDHT,
		                                      SharData.instance.STARTY+SharData.instance.BOXHEIGHT-SharData.instance.BOXHEIGHT*0.5f-y*SharData.instance.BOXHEIGHT,(float)-zValue);
	}

	public void GetNum(out int numX,out int numY)
	{
		numX = myNumX;
		numY = myNumY;
	}


}
