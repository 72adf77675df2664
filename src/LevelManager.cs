/*
 * Sets up a gameplay scene in Awake. It activates the saved vehicle, places it at the mission's
 * start point and paints it in the saved colour. In Career mode it also enables the chosen level,
 * and it always applies the mission's sky, light and fog. CarEnable must run before CarColorChange
 * because it sets CarIndex.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	
	public GameObject FreeMode;
	public GameObject[] CarsList;
	public MeshRenderer[] CarsBodyList;
	public Color[] CarColorList;
	public GameObject[] LevelList;
	public levelJetSkiSimulator currlevel;
	int CarIndex;
	[HideInInspector]
	public Color carColorGen;
	[HideInInspector]
	public PlayerController pLayer_Controller;
	public Material[] skyList;
    public Color[] lightColorList;
    public Skybox mainCamSkybox;
    public Light directionalLight;
    public Transform[] CarInitPos;
    public MiniMapController miniMapController;

    //Mission Variation
    public GameObject rain;
    public Color rainy, night, sunny;


	void OnEnable()
	{		
	}
	void Awake () 
	{
		CarEnable();
		CarColorChange();
		
		if(Constants.gameMode==Constants.GameMode.Career)
		{
			CheckLevelToEnable ();
			// In Career mode the second child of this object is switched off.
			transform.GetChild(1).gameObject.SetActive(false);
		}
        ChangeSkyBox();
    }


    void ChangeSkyBox()
    {
        var selectedMission = UIController.SelectedMissionMode;

        rain.SetActive(false);

        // Missions 1 to 3 map to indices 0 to 2 in skyList and lightColorList. Rain is on only for
        // mission 3, and any other value leaves sky and light as they are, with rain off.
        switch (selectedMission)
        {
            case 1:// day sky
                mainCamSkybox.material = skyList[selectedMission - 1];
                directionalLight.color = lightColorList[selectedMission - 1];
                RenderSettings.fogColor = sunny;
                break;

            case 2: // night sky
                mainCamSkybox.material = skyList[selectedMission - 1];
                directionalLight.color = lightColorList[selectedMission - 1];
                RenderSettings.fogColor = night;
                break;

            case 3: // rainy sky
                mainCamSkybox.material = skyList[selectedMission - 1];
                directionalLight.color = lightColorList[selectedMission - 1];
                rain.SetActive(true);
                RenderSettings.fogColor = rainy;                
                break;
        }
    }

	void CarEnable()
	{
		// A missing key falls back to vehicle 0.
		CarIndex=PlayerPrefs.GetInt("SelectedVehicle",0);	
		CarsList[CarIndex].SetActive(true);

		pLayer_Controller =CarsList[CarIndex].GetComponent<PlayerController>();
        // Vehicle index 1 keeps its scene placement. Every other vehicle moves to the start
        // transform of the selected mission, so mission 2 uses CarInitPos[1].
        if (CarIndex != 1)
        {
            CarsList[CarIndex].transform.position = CarInitPos[UIController.SelectedMissionMode - 1].position;
            CarsList[CarIndex].transform.rotation = CarInitPos[UIController.SelectedMissionMode - 1].rotation;
        }
    }
	
	public void CarColorChange()
	{
		int colorIndex=PlayerPrefs.GetInt("SelectedVehicleColor",0);
		Color currentSelectedColor=CarColorList[colorIndex];
		
		carColorGen=currentSelectedColor;
		// Changing sharedMaterial edits the material asset itself, so every renderer using it gets
		// the colour, not just this car.
		CarsBodyList[CarIndex].sharedMaterial.color=currentSelectedColor; //// storing Car Specific color Value
	}
	
	/// <summary>
	/// Levels are laid out 11 per mission. For example, mission 2 level 3 gives level number 14, which
	/// activates LevelList[13].
	/// </summary>
	void CheckLevelToEnable()
	{
		if(Constants.gameMode==Constants.GameMode.Career)
		{
			int levelNumber = 0;
			
			if (UIController.SelectedMissionMode == 1)
			{
				levelNumber = UIController.SelectedLevel;
			}
			else if (UIController.SelectedMissionMode == 2)
			{
				levelNumber = 11 + UIController.SelectedLevel;
			}
			else if (UIController.SelectedMissionMode == 3)
			{
				levelNumber = 22 + UIController.SelectedLevel;
			}
			
			LevelList[levelNumber - 1].SetActive(true);
		}
	}
}
