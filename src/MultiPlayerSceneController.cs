/*
 * On scene load, hides every track, map and player object, then shows the set matching the entry
 * fee chosen in the lobby and passes the negated fee to Constants.SetTotalCash.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiPlayerSceneController : MonoBehaviour
{

	public GameObject[] tracks; 
	public GameObject[] maps; 
	public GameObject[] players; 

	void Awake()
	{
		// Everything is switched off first, so only the chosen index stays visible.
		for (int i = 0; i < tracks.Length; i++)
			tracks [i].SetActive (false);
		for (int j = 0; j < maps.Length; j++)
			maps [j].SetActive (false);
		for (int k = 0; k < players.Length; k++)
			players [k].SetActive (false);

		// The fees 200, 500, 1000 and 2000 pick index 0 to 3 in all three arrays, so each array
		// needs at least four entries. Any other fee, such as the default 0, leaves everything
		// hidden and charges nothing.
		switch (MultiPlayerUIController.entryFee) {
		case 200:
			Constants.SetTotalCash (-MultiPlayerUIController.entryFee);
			tracks [0].SetActive (true);
			maps [0].SetActive (true);
			players [0].SetActive (true);
			break;
		case 500:
			Constants.SetTotalCash (-MultiPlayerUIController.entryFee);
			tracks [1].SetActive (true);
			maps [1].SetActive (true);
			players [1].SetActive (true);
			break;
		case 1000:
			Constants.SetTotalCash (-MultiPlayerUIController.entryFee);
			tracks [2].SetActive (true);
			maps [2].SetActive (true);
			players [2].SetActive (true);
			break;
		case 2000:
			Constants.SetTotalCash (-MultiPlayerUIController.entryFee);
			tracks [3].SetActive (true);
			maps [3].SetActive (true);
			players [3].SetActive (true);
			break;
		}


	}
}
