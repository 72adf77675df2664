/*
 * Store panel that slides in with a position tween on start and sells cash packs through
 * IntegrationManager. A purchase credits cash only from the success callback, then refreshes the
 * cash display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour 
{
    public TweenPosition tweenPos;

	public Text[] goldPrices;
	public int[] PriceVales=new int[]{3,5,7};
	
    void Start () 
	{
        tweenPos.enabled = true;
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

		SetServerValues();
	}
	
	void SetServerValues()
	{
	}
	
	void Update () 
	{
	}

	public void BackBtnClicked()
	{
		// In the main menu the store is destroyed; elsewhere it is only hidden, so it can be shown
		// again.
		if(SceneManager.GetActiveScene().name=="MainMenu")
		{
			Destroy(this.gameObject);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void Back_BtnClicked()
	{
		if(FindObjectOfType<SoundController>()!= null)
		{
			FindObjectOfType<SoundController>().ButtonSoundPlay();
		}

		if(IntegrationManager.Instance){
        IntegrationManager.Instance.GameEvent(EventName.ShowStore);
		}

        this.gameObject.SetActive(false);
	}

    public void CurrencyPack(string val)
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.PurchaseProduct(val, ()=> {
                OnPurchasingItem (val);
            });
        }
	}

	void OnPurchasingItem (string productID)
	{
		// Product IDs map to cash: cp_1 gives 2000, cp_2 gives 5000 and cp_3 gives 8000. Any other
		// ID credits nothing.
		if (productID == "cp_1") {
			Constants.SetTotalCash (2000);
			UIController.instance.UpdateTotalCashUI ();
		} else if (productID == "cp_2") {
			Constants.SetTotalCash (5000);
			UIController.instance.UpdateTotalCashUI ();
		} else if (productID == "cp_3") {
			Constants.SetTotalCash (8000);
			UIController.instance.UpdateTotalCashUI ();
		}
	}
}
