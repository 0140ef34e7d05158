/*
 * Leapfrogs two road pieces: each time this object passes the next multiple of length/2 on z, one
 * piece is placed length ahead of groad1's position, alternating pieces, and PatchNum advances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shift : MonoBehaviour {
	public float length;
	public GameObject groad1,groad2;
	int PatchNum=1;
	bool once=true;

	void Update () 
	{
		if(transform.position.z > length/2*PatchNum && once)
		{
			if(PatchNum%2==0)
			{
				regenerate();
			}
			else
			{
				regenerate2();
			}
			PatchNum++;
			once=false;
			onceTrue();
		}
	}
	public void regenerate()
	{
		groad1.transform.position = new Vector3(0,0,groad1.transform.position.z+length);
	}
	public void regenerate2()
	{
		groad2.transform.position = new Vector3(0,0,groad1.transform.position.z+length);
	}
	public void onceTrue()
	{
		if(!once)
			once=true;
	}
}
