/*
 * Each time it is enabled, shows one randomly chosen entry of Games and hides the rest; OpenLink
 * opens a given URL.
 */
using UnityEngine;

public class QuitGame_Manager : MonoBehaviour
{
    public GameObject[] Games;
    
	
    void OnEnable()
    {
        foreach(GameObject g in Games)
        {
            g.SetActive(false);
        }
        int rand = Random.Range(0, Games.Length);
       
        Games[rand].SetActive(true);

    }
	
	
    public void OpenLink(string url)
    {
        Application.OpenURL(url);
    }
}
