/*
 * Trigger on a traffic vehicle whose parent holds its hoMove path mover. When the player or
 * another traffic vehicle enters, it plays a traffic sound and pauses. Two seconds after that
 * vehicle leaves, it resumes. Race scenes skip both.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour 
{
	public hoMove ho_move;
	private SoundController soundController;
	public bool isRaceScene=false;

	// Use this for initialization
	void Start () 
	{
		soundController=FindObjectOfType<SoundController>();

		ho_move=this.gameObject.transform.parent.GetComponent<hoMove>();

	
	}

	void OnTriggerEnter(Collider coll)
	{
		if(isRaceScene==false)
		{
			if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
			{
				print (" Traffic enter Collider with  Player");
				soundController.TrafficSound();
				ho_move.Pause();
			}
		}
		print (" Traffic enter Collider with ....");
	}
	void OnTriggerExit(Collider coll)
	{
		if(isRaceScene==false)
		{
			if(coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
			{
				print (" Traffic exit collision with Player");
				Invoke("Delay",2f);
			}
		}
	}

	void Delay()
	{
		ho_move.Resume();
	}
}
