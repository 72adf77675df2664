/*
 * A finish-line trigger that ranks the player by how many rival boats crossed first, matching the
 * rivals by the exact names Boat1 and Boat2. Each rival is flagged and hidden when it arrives.
 * When a RacePlayer arrives, control is taken away and the result goes to RaceUIController: both
 * rivals ahead gives 3rd place and 50 cash, one gives 2nd and 100, and none gives 1st and 200 and
 * hides both rivals.
 */
using UnityEngine;

public class RaceFinishChecker : MonoBehaviour
{

   
    public GameObject Boat1;
    public bool Boat1_finished_race = false;
    public GameObject Boat2;
    public bool Boat2_finished_race = false;
    
    void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.name == "Boat1")
        {
            Boat1_finished_race = true;

            Boat1.SetActive(false);
        }
        else if (col.gameObject.name == "Boat2")
        {
            Boat2_finished_race = true;

            Boat2.SetActive(false);
        }
        else if (col.gameObject.tag == "RacePlayer")
        {
            RHC_HovercraftController player = FindObjectOfType<RHC_HovercraftController>();
            player.canControl = false;
            if (Boat1_finished_race && Boat2_finished_race)
            {
                RaceUIController.raceUiInstence.GameOver(3,50,false,"You Loose");
                   
               
            }
            else if (Boat1_finished_race || Boat2_finished_race)
            {
                RaceUIController.raceUiInstence.GameOver(2, 100, false, "Cash Earned");
            }
            else if (!Boat1_finished_race && !Boat2_finished_race)
            {
                RaceUIController.raceUiInstence.GameOver(1, 200, false, "Winner");
                Boat1.SetActive(false);
                Boat2.SetActive(false);
            }
        }


    }
    
}
