using UnityEngine;

/// <summary>
/// A free mode mission, on its mission object beside its ParticleSystem and makeMapObject.
/// </summary>
public class levelLimoSimulator_FreeMode : MonoBehaviour
{
    public Transform destination;
    public float TimeTocomplete = 60;
    public int reward = 50;
    public float reachDistance = 5f;
    PlayerController player;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
    }

    /// <summary>
    /// The player driving in while no mission runs is offered this one.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag.Equals("Player") && FreeModeLevelSelection.instance.currentLevel == null)
        {
            player.DisablePlayerControls();
            FreeModeLevelSelection.instance.DisplayFreeModeSelection(this, false);
        }
    }

    void Update()
    {
        if (FreeModeLevelSelection.instance.currentLevel == this)
        {
            if (Vector3.Distance(player.transform.position, destination.position) <= reachDistance)
            {
                FreeModeLevelSelection.instance.MissionComplete();
            }
        }
    }
}
