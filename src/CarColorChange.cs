/*
 * On start, gives the car body a random material from CarColorList, then after DisableTime seconds
 * disables every listed rotation tween, which ends their animation.
 */
using UnityEngine;

public class CarColorChange : MonoBehaviour 
{
	public Material[] CarColorList;
	public MeshRenderer bodyMesh;
	public TweenRotation[] tweenRotaionList;
	public float DisableTime;

	// Use this for initialization
	void Start () 
	{
		ApplyRandomCarColor ();
		Invoke ("FinishedPoint",DisableTime);
	
	}
	void ApplyRandomCarColor()
	{
		bodyMesh.material = CarColorList [Random.Range (0, CarColorList.Length)];
	}

	public void FinishedPoint()
	{
		for(int i=0;i<tweenRotaionList.Length;i++)
		{
			tweenRotaionList[i].enabled=false;
		}
	}
}
