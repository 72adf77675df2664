/*
 * Steps through a level's tasks one at a time: each AssignNextTask call hides every entry in
 * TaskList and activates the next one.
 */
using UnityEngine;

public class Level : MonoBehaviour 
{
	public int TotalNoTask;
	public GameObject[] TaskList;
	public GameObject FinalDestinationPanel;
	public ParticleSystem SmokeParticleObj;
	public TweenRotation PaintDoorObj;
	public GameObject washingPanel;
	public TweenPosition tweenLifter;
	public Transform carPos_Paint;
	public Transform carPos_wash;
	public Transform carPos_Lifter;
	public Transform carPos_Oil;
	public Transform carPos_Engine;
	public Transform carFinalPos_Deliver;
	/// <summary>
	/// Starts at -1 so the first AssignNextTask call activates TaskList[0].
	/// </summary>
	int localActiveTaskNo=-1;

	public void AssignNextTask()
	{
		localActiveTaskNo++;
		if(localActiveTaskNo<=TotalNoTask) // last task was not completed yet
		{
			DisableAllTask();
			TaskList[localActiveTaskNo].SetActive(true);
		}
	}

	public void DisableAllTask()
	{
		for(int i=0;i<TaskList.Length;i++)
		{
			TaskList[i].SetActive(false);
		}
	}
}
