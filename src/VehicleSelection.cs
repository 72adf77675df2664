/*
 * Runs a vehicle and paint selection screen whose unlock state is stored in PlayerPrefs under
 * "Vehicle_" and "Color_" keys plus an index. Navigation changes Counter, and ShowVehicle then
 * activates that model and its stats panel, saves the choice and refreshes the lock, buy button
 * and price. Buy buttons compare cash with the price arrays and open a purchasing pop-up with
 * isPurchase and PurchasingType set. PurchaseActiveVehicle and PurchaseActiveColor unlock, charge
 * and refresh the UI. Awake calls ShowVehicle before Start seeds first-run keys, so Start runs
 * CenterLock and ColorEnable again.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	public  GameObject[] vehicleList;
	public  GameObject[] vehicleBodyList;
	public  Color[] vehicleColorList;
	[HideInInspector]
	public  int Counter;
	[HideInInspector]
	public int ColorCounter;
	SoundController soundController;

	public GameObject loadingPanel;
	public GameObject vehicleSelection_UI;
	public GameObject MsgPopUp;
	public GameObject carsPanel;
	public GameObject mainCam;
	public Text EnergyMsg;

	public GameObject[] vehicle_LowerLockList;
	public GameObject[] ColorBtnList;
	public GameObject[] ColorList;
	public GameObject vehicle_CenterLock;
	public GameObject buyBtn;
	public GameObject continueBtn;
	public Text vehicleBuy_txt;
	public GameObject[] StatsList;

	public GameObject purchasingPopUp;
	/// <summary>
	/// Price arrays are indexed by Counter and ColorCounter; for example, Counter 2 shows and
	/// charges 7000.
	/// </summary>
	int[] vehiclePriceList= new int[]{5000,6000,7000,8000,10000};
	int[] colorPriceList= new int[]{1000,1500,2000,2500,3000};

	void OnEnable()
	{
		InvokeRepeating ("HideBanner", 1f, 3f);
	}

	void HideBanner()
	{
	}

	void Awake()
	{
		// Sets the first five vehicle keys, which also makes "Vehicle_0" exist, so InitVehicleLock
		// skips its seeding.
		if (PlayerPrefs.GetInt ("Unlock_All") == 1) {
			for (int i = 0; i < 5; i++) {
				PlayerPrefs.SetInt ("Vehicle_" + i, 1);
			}
		}
		ShowVehicle ();
		soundController=FindObjectOfType<SoundController>();
	}

	// Use this for initialization
	void Start () {
		
		InitVehicleLock ();
		VehicleLowerLocksEnable();
		CenterLock ();
		ColorEnable ();
	}

	void ShowVehicle()
	{
		for (int i = 0; i < vehicleList.Length; i++) {
			vehicleList [i].SetActive (false);
		}
		vehicleList [Counter].SetActive (true);
		SetSelectedVehicle (Counter);

		StatsShow ();
		CenterLock ();
		ColorEnable();
	}
	void InitVehicleLock()
	{
		
		// Seeding runs only while "Vehicle_0" is missing: vehicle 0 is unlocked and every other
		// lower-lock index is locked.
		if (!PlayerPrefs.HasKey ("Vehicle_0")) {
			for (int i = 0; i < vehicle_LowerLockList.Length; i++) {
				if (i == 0)
					PlayerPrefs.SetInt ("Vehicle_" + i, 1);
				else
					PlayerPrefs.SetInt ("Vehicle_" + i, 0);
			}
		}
		
	}
	void VehicleLowerLocksEnable()
	{
		for (int i = 0; i < vehicle_LowerLockList.Length; i++) {
			// GetInt returns 0 for a missing key, so a vehicle without a saved key counts as
			// locked.
			if (PlayerPrefs.GetInt ("Vehicle_" + i) == 0) {
				vehicle_LowerLockList [i].SetActive (true);
			} else {
				vehicle_LowerLockList [i].SetActive (false);
			}
		}
	}
	public void PurchaseActiveVehicle()
	{
		// This method doesn't check cash itself; that comparison happens in vehicleBuyBtnClicked.
		PlayerPrefs.SetInt ("Vehicle_" + Counter, 1);
		Constants.ConsumeTotalCash (vehiclePriceList[Counter]);
		UIController.instance.UpdateTotalCashUI ();
		CenterLock ();
		VehicleLowerLocksEnable ();
	}
	public void PurchaseActiveColor()
	{
		PlayerPrefs.SetInt ("Color_" + ColorCounter, 1);
		Constants.ConsumeTotalCash (colorPriceList[ColorCounter]);
		UIController.instance.UpdateTotalCashUI ();
		ColorEnable ();
	}
	void ColorEnable()
	{
		for (int i = 0; i < ColorBtnList.Length; i++) {
			// A locked color, including one with no key, shows its overlay and disables the
			// matching swatch in ColorList, which is read by the same index.
			if (PlayerPrefs.GetInt ("Color_" + i) == 0) {
				ColorBtnList [i].SetActive (true);
				ColorList [i].GetComponent<Button> ().interactable = false;
			} else {
				ColorBtnList [i].SetActive (false);
				ColorList [i].GetComponent<Button> ().interactable = true;
			}
		}
	}
	void CenterLock()
	{
		// A locked vehicle shows the lock, the buy button and its price, and disables Continue.
		if (PlayerPrefs.GetInt ("Vehicle_" + Counter) == 0) {
			vehicle_CenterLock.SetActive (true);
			buyBtn.SetActive (true);
			continueBtn.GetComponent<Button> ().interactable = false;
			vehicleBuy_txt.text = vehiclePriceList [Counter].ToString ();
		} else {
			vehicle_CenterLock.SetActive (false);
			buyBtn.SetActive (false);
			continueBtn.GetComponent<Button> ().interactable = true;
			vehicleBuy_txt.text = string.Empty;
		}
	}
	void StatsShow()
	{
		for (int i = 0; i < StatsList.Length; i++) {
			StatsList [i].SetActive (false);
		}
		StatsList [Counter].SetActive (true);
	}
	public void ColorBuyBtnClicked(int index)
	{
		// ColorCounter is stored so that PurchaseActiveColor charges and unlocks this color;
		// PurchasingType false marks a color purchase and true marks a vehicle purchase.
		ColorCounter=index;

		if (Constants.GetTotalCash () >= colorPriceList [index]) {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = true;
			print ("buy success");
		} else {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = false;
			print ("not buy");
		}
		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp> ().PurchasingType = false;
	}
	public void vehicleBuyBtnClicked()
	{
		if (Constants.GetTotalCash () >= vehiclePriceList [Counter]) {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = true;
		} else {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = false;
		}
		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp> ().PurchasingType = true;
	}
	public void ArrowBtnClicked(string arrowName)
	{
		if (arrowName.Equals ("Left")) {
			
			// Wraps around: with 5 vehicles, Left at 0 becomes 5 and then 4, and Right at 4
			// becomes -1 and then 0.
			if(Counter==0)
			Counter=vehicleList.Length;
			Counter--;
			
			ShowVehicle ();
		} else {
			if (Counter == vehicleList.Length - 1)
				Counter = -1;
			Counter++;
			ShowVehicle ();
		}
		if (soundController != null)
			soundController.ButtonSoundPlay ();

	}

	public void ColorClicked(int index)
	{
		// Recolors the body of the vehicle currently shown through its renderer's material, then
		// saves the color index.
		vehicleBodyList [Counter].GetComponent<MeshRenderer> ().material.color = vehicleColorList [index];
		if (soundController != null)
			soundController.ButtonSoundPlay();
		SetSelectedVehicleColor (index);
	}
	public void DirectVehicleShow(int index)
	{
		Counter = index;
		ShowVehicle ();
		if (soundController != null)
			soundController.ButtonSoundPlay ();
	}

	public void ContinueBtnClicked()
	{
		if (soundController != null)
			soundController.ButtonSoundPlay ();
		loadingPanel.SetActive (true);
		vehicleSelection_UI.SetActive (false);
		// The analytics event is sent only when an IntegrationManager instance exists.
		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.GameEvent (EventName.VehicleSelectionPlayBtn);
		}
	}

	public void WatchVideoGetEnergy()
	{
		if (soundController != null)
			soundController.ButtonSoundPlay ();		
	}

	public void BackBtnPopUp()
	{
		if (soundController != null)
			soundController.ButtonSoundPlay ();
		
		MsgPopUp.SetActive (false);
		carsPanel.SetActive (true);
	}

	public void BackBtnClicked()
	{
		vehicleSelection_UI.SetActive (false);
		mainCam.SetActive (true);
	}

	public void UnlimitedEnergyClicked()
	{
		if (soundController != null)
			soundController.ButtonSoundPlay ();
		
	}

	public void SetSelectedVehicle(int index)
	{
		// This runs on every ShowVehicle, so a locked vehicle that is only being viewed is saved
		// as selected too.
		PlayerPrefs.SetInt ("SelectedVehicle", index);
	}
	public void SetSelectedVehicleColor(int index)
	{
		PlayerPrefs.SetInt ("SelectedVehicleColor", index);
	}

}
