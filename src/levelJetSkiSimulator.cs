/*
 * Holds one level's setup. Enabling it makes it LevelManager's current level, shows or hides the
 * start and destination markers, and starts the TimeManage countdown with TimeTocomplete seconds.
 * Start applies vehicle_height to the hovercraft's stable height. DestinationReached stops the
 * timer and, in Career mode, shows the level complete popup.
 */
using UnityEngine;

public class levelJetSkiSimulator : MonoBehaviour {
	public static levelJetSkiSimulator instance;
	public GameObject start;
	public GameObject destination;
  
    public float vehicle_height;
    public Transform startPointCarPosition;
    public Transform EndPointCarPosition;
    public Transform passengersEndDestination;
	UIManager ui_manager;
	LevelManager levelmanager;
	public bool isDrawning;
    public bool isRaceLevel = false;
    public float TimeTocomplete = 60;
    public int reward = 50;
    RHC_HovercraftController hovercraft;

    // Use this for initialization
    void Start () {
        if (FindObjectOfType<RHC_HovercraftController>())
        {
            hovercraft = FindObjectOfType<RHC_HovercraftController>();
            hovercraft.stableHeight = vehicle_height;
        }
		ui_manager = FindObjectOfType<UIManager> ();
		
	}
    void update()
    {
        hovercraft.stableHeight = vehicle_height;
    }
	void Awake(){
		// Found in Awake because OnEnable uses it, and Unity runs Awake before OnEnable on the
		// same object.
		levelmanager = FindObjectOfType<LevelManager> ();
	}
	void OnEnable(){
		levelmanager.currlevel = GetComponent<levelJetSkiSimulator> ();
		if (isRaceLevel) {
           
            // Race levels hide both markers and the yellow ring paint under the start; Find needs
            // a child named YellowRing_Paint, or the call after it throws.
            start.SetActive (false);
            start.transform.Find("YellowRing_Paint").gameObject.SetActive(false);
            destination.SetActive(false);
		} else {
			start.SetActive (true);
			destination.SetActive (true);
		}
		if (TimeManage.instance == null) 
		{
			// Falls back to a TimeManage on the root object when the static instance is not yet
			// set.
			TimeManage.instance = transform.root.gameObject.GetComponent<TimeManage>();
		}
		TimeManage.instance.StartTime(TimeTocomplete);
	
	}

	public void StartPointReached()
	{
        ui_manager.EnableCarControlls ();
	}

	public void DestinationReached()
	{
        if (SoundController.instance)
        {
            SoundController.instance.GreetingSound(4);
        }
        TimeManage.instance.StopTime();
        if (Constants.gameMode == Constants.GameMode.Career)
        {
            ui_manager.DelayPopUpShow("LevelComplete", 0f);
            Time.timeScale = 1f;
        }
    }
}
