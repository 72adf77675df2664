/*
 * Chains race checkpoints: a RacePlayer entering this trigger activates the next checkpoint and
 * hides this one, and nothing happens if no next checkpoint is assigned.
 */
using UnityEngine;

public class RaceCheckPoints : MonoBehaviour
{
    public GameObject checkpoints;

    void Start()
    {

     }

     void OnTriggerEnter(Collider col)
    {
       

        if (col.gameObject.tag == "RacePlayer")
        {
            if (checkpoints)
            {
                checkpoints.SetActive(true);
                gameObject.SetActive(false);
            }
        }

    }
}
