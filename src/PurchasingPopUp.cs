/*
 * Store dialog whose contents depend on isPurchase, which is read each time the dialog is enabled.
 * When true it shows a yes/no confirmation; when false it shows a not-enough-gold warning with a
 * store button. Callers must set isPurchase and PurchasingType before activating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour 
{
	public bool isPurchase=false;
	public bool PurchasingType=false;                       /// true boolean for vehicle specific and false boolean for color specific
	public Text msg;
	public Text title;
	public GameObject noBtn;
	public GameObject yesBtn;
	public GameObject backBtn;
	public GameObject storeBtn;
	public GameObject storePop;
	
	void OnEnable () 
	{
		PopUpInit();
		print ("isPurchasing "+isPurchase);
	}
	
	void PopUpInit()
	{
		if(isPurchase== true)
		{
			noBtn.SetActive(true);
			yesBtn.SetActive(true);
			
			backBtn.SetActive(false);
			storeBtn.SetActive(false);
			
			msg.text="Are You Sure ?";
			title.text="Confirmation";
		}
		else if(isPurchase== false)
		{
			noBtn.SetActive(false);
			yesBtn.SetActive(false);
			
			backBtn.SetActive(true);
			storeBtn.SetActive(true);
			
			msg.text="Not Enough Gold To Buy This \n Go To Store";
			title.text="Warning";
		}
	}
	
	public void NoBtnClicked()
	{
		BackBtnClicked();
	}
	
	public void YesBtnClicked()
	{
		// Yes buys the active vehicle or the active colour through VehicleSelection, depending on
		// PurchasingType, then closes the dialog either way.
		if(PurchasingType==true)            ///  for vehicle Specific
		{
			FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
		}
		else if (PurchasingType==false)     /// for color Specific
		{
			FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
		}
		BackBtnClicked();
	}
	
	public void BackBtnClicked()
	{
		this.gameObject.SetActive(false);
	}
	
	public void StoreBtnClicked()
	{
		storePop.SetActive(true);
	}
}
