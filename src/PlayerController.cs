/*
 * Drives the player vehicle's reactions to the scene. Start caches scene managers, records the
 * spawn pose and tells the current level that the start was reached. Collisions with Hurdles cost
 * health through HealthManager, and reaching zero ends the run through GameOver in normal levels
 * or through RaceUIController in races. Triggers move the vehicle between the task, final
 * destination and race stages, and count stars and rings through UIManager's static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

    public bool isRaceScene, isMultiPlayerScene;
    UIManager ui_manager;
    SoundController soundController;
    LevelManager levelManager;
    public GameObject starParticlesEffect;
    public GameObject waterSplash;
    public GameObject hose;
    public GameObject boatWave;
    public GameObject nitroBoostL;
    public GameObject nitroBoostR;
    RHC_HovercraftCamera vehicleCamera;
    int followCounter;
    bool isParkingStart;
    GameObject target;
    public Transform initialPosition;
    bool isValueSet;

    // Use this for initialization
    void Start () {

        followCounter = 0;
        ui_manager = FindObjectOfType<UIManager>();
        levelManager = FindObjectOfType<LevelManager>();
        vehicleCamera = FindObjectOfType<RHC_HovercraftCamera>();
        soundController = FindObjectOfType<SoundController>();
        target = GameObject.FindGameObjectWithTag("TargetTask");
        // initialPosition is a separate Transform that gets moved to the spawn pose, so it should
        // not be a child of the vehicle or it would follow it.
        initialPosition.position = transform.position;
        initialPosition.rotation = transform.rotation;
        // currlevel is set by levelJetSkiSimulator.OnEnable, so a level must be enabled before
        // this runs.
        levelManager.currlevel.StartPointReached();
    }
    void OnCollisionEnter(Collision coll)
    {
        if (!isRaceScene)
        {
            // Outside races, invincibility skips damage entirely; the race branch below has no
            // such check.
            if (!UIManager.isInvinsible)
            {
                if (coll.gameObject.tag.Equals("Hurdles"))
                {
                    float healthLeft = GetComponent<HealthManager>().SetHeath(coll);
                    if (healthLeft <= 0)
                    {

                        GameOver();
                    }
                }
            }
        }
        else 
        {

            if (coll.gameObject.tag.Equals("Hurdles"))
            {

                float healthLeft =  GetComponent<HealthManager>().SetHeath(coll);
                if (healthLeft <= 0)
                {

                    // A crash in a race reports position 0 and 0 cash.
                    RaceUIController.raceUiInstence.GameOver(0, 0, true, "You Earned");
                }
            }
        }
    }
    private void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag.Equals("Water"))
        {
           
            waterSplash.SetActive(true);
            hose.SetActive(true);
            boatWave.SetActive(true);
            nitroBoostL.SetActive(false);
            nitroBoostR.SetActive(false);
            

        }
    }
    private void OnCollisionExit(Collision coll)
    {
        // Leaving any collider restores the boost look, even while still on water; OnCollisionStay
        // turns the water effects back on at the next physics step.
        waterSplash.SetActive(false);
        hose.SetActive(false);
        boatWave.SetActive(false);

        nitroBoostL.SetActive(true);
        nitroBoostR.SetActive(true);
    }
    public void GameOver(bool isTime = false)
    {

        ui_manager = FindObjectOfType<UIManager>();
        ui_manager.VideoPopUpDelay();
       
        if (RefillTank_Manager.instance)
        {
            RefillTank_Manager.instance.StopConsumingFuel();
        }

        DisablePlayerControls();

        // isTime picks the timeout image instead of the crash image; the rest of the shutdown is
        // the same.
        if (isTime)
        {
            ui_manager.TimeImg.SetActive(true);
        }
        else
        {
            ui_manager.crashedImg.SetActive(true);
        }
        TimeManage.instance.PauseTime();
       
        ui_manager.vehiclesBtn.SetActive(false);
        if (soundController != null)
        {
            soundController.CarCrashSoundPlay();
            soundController.CrashSound();
        }
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.GameEvent(EventName.levelFail);
           
        }
    }
    void DelayResetCam()
    {
     
    }
    void OnTriggerEnter(Collider coll)
    {
        
        print("collding with = " + coll.gameObject);

        if (coll.gameObject.tag.Equals("TargetTask"))
        {
            // The vehicle goes back to the start point's X and Z with its current height kept, and
            // then the final destination is revealed. That destination must be a child named
            // FinalDestination of the trigger's grandparent.
            gameObject.transform.position = new Vector3(levelManager.currlevel.startPointCarPosition.position.x, gameObject.transform.position.y, levelManager.currlevel.startPointCarPosition.position.z);

            target = null;
            coll.gameObject.SetActive(false);
            coll.transform.parent.parent.Find("FinalDestination").gameObject.SetActive(true);
        }
        else if (coll.gameObject.tag.Equals("Final"))
        {
            // Making the body kinematic stops physics from moving the vehicle off the end point
            // before DestinationReached runs.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.transform.position = levelManager.currlevel.EndPointCarPosition.position;
            levelManager.currlevel.DestinationReached();
        }
        else if(coll.gameObject.tag.Equals("RacePoint"))
        {
            
            UIManager.uiInstence.RaceDialogOn();
            coll.gameObject.SetActive(false);

        }
        else if (coll.gameObject.tag.Equals("Star"))
        {
            UIManager.isStarCollect = true;
            starParticlesEffect.SetActive(true);
            Destroy(coll.gameObject);
            if (soundController != null)
            {
                soundController.StarsSoundPlay();
            }
        }
        else if (coll.gameObject.tag.Equals("GreenPointer"))
        {
            UIManager.RingCrossingCounter++; 
            // Destroying the ring stops it from being counted again.
            Destroy(coll.gameObject);
           if(soundController != null)
            {
                soundController.GreenRingSoundPlay();
            }
        }
    }
    public void DisablePlayerControls()
    {
        ui_manager.TaskTimerShow();
        // Freezing the Rigidbody and clearing canControl together stop the vehicle; GameOver and
        // FreeModeLevelActivation.PickCall both use this.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.GetComponent<RHC_HovercraftController>().canControl = false;
    }
}
