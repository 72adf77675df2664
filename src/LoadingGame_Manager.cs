/*
 * Shows this panel once per app session through the static isDisplayed flag; later instances hide
 * themselves in Start, and Play, Escape or opening a link closes it.
 */
using UnityEngine;

public class LoadingGame_Manager : MonoBehaviour
{
    public static bool isDisplayed, isClicked;
    void Start()
    {
        if (isDisplayed)
            this.gameObject.SetActive(false);

        isDisplayed = true;
    }

    public void OpenLink(string url)
    {
        isClicked = true;
        Application.OpenURL(url);
        this.gameObject.SetActive(false);
    }
    public void btnPlayClick()
    {
        this.gameObject.SetActive(false);
    }
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			btnPlayClick ();
		}
	}
}
