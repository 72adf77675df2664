/*
 * Runs the multiplayer lobby. A fee click stores the fee in a static field that the race scene
 * reads, then checks cash and internet access. It then flickers random opponent sprites and loads
 * the race scene. repeatImage re-enters itself through Invoke and through the connection callback,
 * sharing count, randCheck and isConnectionAvailable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MultiPlayerUIController : MonoBehaviour {

	public static int entryFee = 0;
	public static int prize;

	public Sprite[] opponentPlayer;
	public Image opponentImage;
	int count;
	public GameObject connectingText;
	int randCheck = 5;
	public GameObject connectionErrorDialog;
	public GameObject notEnoughCashDialog;
	bool isConnectionAvailable;

	/// <summary>
	/// Fee and prize are reset each time the lobby is enabled.
	/// </summary>
	void OnEnable(){
		entryFee = 0;
		prize = 0;
		connectionErrorDialog.SetActive (false);
		count = 0;
		isConnectionAvailable = false;
	}
		
	void Start () {
		
	}

	public void onClickEntryFee(int entry){
		entryFee = entry;
		// Pending invokes and coroutines are cancelled so a second click restarts the sequence.
		CancelInvoke ("repeatImage");
		StopAllCoroutines ();
		connectingText.SetActive (false);
		connectionErrorDialog.SetActive (false);
		notEnoughCashDialog.SetActive (false);
		count = 0;
		isConnectionAvailable = false;
		// The integer Range excludes its maximum, so there are 13 to 25 sprite swaps, 0.1 s apart.
		randCheck = UnityEngine.Random.Range (13, 26);
		Invoke ("repeatImage", 0.2f);
	}

	public void onClickPrize(int _prize){
		prize = _prize;
	}

	void repeatImage(){
		if (entryFee > Constants.GetTotalCash ()) {
			notEnoughCashDialog.SetActive (true);
		} else {
			if(!isConnectionAvailable) {
				StartCoroutine (checkInternetConnection ((isConnected) => {
					if (isConnected) {
						Debug.Log ("Internet Availale");
						isConnectionAvailable = true;
						connectionErrorDialog.SetActive (false);
						// Once connected, this call takes the sprite branch.
						repeatImage ();
					} else {
						Debug.Log ("Internet Not Availale");
						isConnectionAvailable = false;
						connectionErrorDialog.SetActive (true);
					}
				}));
			} else{
				if (count < randCheck) {
					Debug.Log ("Repeat Image");
					opponentImage.sprite = opponentPlayer [UnityEngine.Random.Range (0, opponentPlayer.Length)];
					count++;
					Invoke ("repeatImage", 0.1f);
				} else {
					connectingText.SetActive (true);
					SceneManager.LoadSceneAsync("MutiPlayerRace",LoadSceneMode.Single);
					Debug.Log ("Load multiplayer");
				}
			}
		}
	}
		
	IEnumerator checkInternetConnection(System.Action<bool> action){
		WWW www = new WWW ("http://google.com");
		yield return www;
		// Any request error counts as no connection.
		if (www.error != null) {
			action (false);
		} else {
			action (true);
		}
	}
}
