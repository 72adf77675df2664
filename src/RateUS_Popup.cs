using UnityEngine;

public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;
    public string storePageURL;

    void Awake()
    {
        instance = GetComponent<RateUS_Popup>();
    }

    /// <summary>
    /// Opens the game's store page.
    /// </summary>
    public void btnRateClick()
    {
        Application.OpenURL(storePageURL);
    }
}
