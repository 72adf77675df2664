/*
 * Runs a timed free-cash reward whose countdown survives restarts through two PlayerPrefs keys:
 * RewardTimer holds the seconds left and LastGameTime holds a DateTime in binary form. Start
 * subtracts the time elapsed since that stamp, and Update counts the rest down in scaled time,
 * flipping canCollectReward at zero. CollectTimerReward pays out and restarts the timer, and
 * closing MainPanel saves the remaining seconds before destroying the object. OpenPanel switches
 * between named panels and types each title one letter at a time through a coroutine, which
 * ClosePanel stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FreeCashPanel : MonoBehaviour {

    Animator anim;
 
    public rewards RewardType;
    public Text FreeCashTimeTxt;
    public tapjoycontents tapjoytype;
    public GameObject TapJoyPanel;
    public videos VideoType;

    [System.Serializable]
    public class PanelSystem
    {
        public GameObject panel;
        public Text TitleMsg;
        public float msgSpeed = 0.2f;

        public void Enable()
        {
            panel.SetActive(true);
        }

        public void Disable()
        {
            panel.SetActive(false);
        }

        /// <summary>
        /// Each letter waits msgSpeed seconds before it is appended, so a 10-letter title at 0.2
        /// takes 2 seconds; the wait uses scaled time.
        /// </summary>
        public IEnumerator typeMessage(string message)
        {
            TitleMsg.text = string.Empty;
            foreach (char letter in message.ToCharArray())
            {
                yield return new WaitForSeconds(msgSpeed);
                TitleMsg.text += letter;
            }
        }
    }
    /// <summary>
    /// Seconds left until the timer reward can be collected; set to 0 once it is collectable.
    /// </summary>
    private float rewardTime;

    public float TimeInSecondsToRewardAfter = 1800;
    public int TimerReward = 250;
    public int videoReward = 250;
    public System.DateTime CurrentTime;
    public System.DateTime PreviousTime;
    DateTime currentDate;
    System.TimeSpan Difference;
    bool canCollectReward;
   
    public PanelSystem[] Panels;
    string tempMsg;

    public enum rewards
    {
        Cash,Gold
    }
    public enum tapjoycontents
    {
        Offerwall,
        Video,
        Interstitial
    }
    public enum videos
    {
        UnityRewardVideo
    }

    public void TapJoyRewards()
    {
    }
    public void TJPanel(bool enable)
    {
        if (TapJoyPanel != null)
            TapJoyPanel.SetActive(enable);
    }
    public void VideoRewards()
    {
        if (IntegrationManager.Instance)
        {
            // The payout and the cash display refresh happen only inside the callback passed to
            // ShowRewardedVideo, and nothing happens when no IntegrationManager instance exists.
            IntegrationManager.Instance.ShowRewardedVideo(() =>
            {
                Constants.SetTotalCash(videoReward);

                if (FindObjectOfType<UIController>() != null)
                    FindObjectOfType<UIController>().UpdateTotalCashUI();
            });
        }
    }
    public void CollectTimerReward()
    {
        // While the timer is still running no cash is paid; the running-timer panel is shown
        // instead.
        if (canCollectReward)
        {
            if (RewardType == rewards.Cash)
            {
                
                Constants.SetTotalCash(TimerReward);
                
                if (FindObjectOfType<UIController>() != null)
                    FindObjectOfType<UIController>().UpdateTotalCashUI();
            }
            else if (RewardType == rewards.Gold)
            {
                // Both reward types pay TimerReward through SetTotalCash.
                Constants.SetTotalCash(TimerReward);
                
                if (FindObjectOfType<UIController>() != null)
                    FindObjectOfType<UIController>().UpdateTotalCashUI();
            }

			canCollectReward = false;
			// Restarts the cycle: with the default 1800 seconds the countdown reads 00h 30m 00s
			// right after collecting, and the fresh stamp lets the next Start measure elapsed time
			// from now.
			PlayerPrefs.SetFloat("RewardTimer", TimeInSecondsToRewardAfter);
			PlayerPrefs.SetString("LastGameTime", DateTime.Now.ToBinary().ToString());
			rewardTime = PlayerPrefs.GetFloat("RewardTimer");
			OpenPanel("TimerRewardPanel_No_Timer");

		}
		else
        {
			OpenPanel("TimerRewardPanel_timer_running");
		}
	}
	
	void Start()
    {
        if (GetComponentInChildren<Animator>())
        {
            anim = GetComponentInChildren<Animator>();
        }

        // On first run the reward can be collected at once. Seeding the pref at 0 sends every later
        // run down the else branch, where it stays collectable until collected.
        if (!PlayerPrefs.HasKey("RewardTimer"))
        {
            PlayerPrefs.SetFloat("RewardTimer", 0);
            canCollectReward = true;
            rewardTime = 0;
            FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " Cash ";
        }
        else
        {
            currentDate = System.DateTime.Now;
            // The stamp is stored as the Int64 from ToBinary, so it is parsed back with ToInt64
            // and FromBinary.
            DateTime oldDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastGameTime")));
            
            Difference = currentDate.Subtract(oldDate);
            // Example: 1800 seconds saved and 600 seconds since the stamp leave 1200 to count
            // down; 2000 seconds elapsed give -200, which is treated as collectable and clamped to
            // 0.
            rewardTime = PlayerPrefs.GetFloat("RewardTimer") - System.Convert.ToSingle(Difference.TotalSeconds);

            if (rewardTime > 0)
            {
                canCollectReward = false;
            }
            else
            {
                canCollectReward = true;
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " Cash";
            }
        }

        // The stamp is written here only when absent. After that, collecting and closing MainPanel
        // while the timer runs update it.
        if (!PlayerPrefs.HasKey("LastGameTime"))
        {
            PlayerPrefs.SetString("LastGameTime", DateTime.Now.ToBinary().ToString());
        }
        Debug.Log("================================================================");
        Debug.Log("reward time : " + rewardTime.ToString());
        Debug.Log("Last game time : " + PlayerPrefs.GetString("LastGameTime"));
        // In the first-run branch Difference is never assigned, so this logs 0.
        Debug.Log("Difference : " + Convert.ToSingle(Difference.TotalSeconds));
        Debug.Log("Reward Time Pref : " + PlayerPrefs.GetFloat("RewardTimer"));
        Debug.Log("================================================================");

        OpenPanel("MainPanel");

    }

    void Update()
    {
        if (!canCollectReward)
        {
            if (rewardTime > 0)
            {
                rewardTime -= Time.deltaTime;
                // Only the hours, minutes and seconds parts are shown, so 3725.4 seconds reads 01h
                // 02m 05s.
                TimeSpan t = TimeSpan.FromSeconds(rewardTime);
                FreeCashTimeTxt.text = "Collect In:\n" + string.Format("{0:D2}h {1:D2}m {2:D2}s",t.Hours,t.Minutes,t.Seconds);
            }
            else
            {
                rewardTime = 0;
                FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString() + " Cash";
                canCollectReward = true;
            }
        }
    }

    public void OpenPanel(string name)
    {
        // Names with no title case below keep this empty string, which still clears the title when
        // it is typed.
        tempMsg = string.Empty;

        foreach (PanelSystem panel in Panels)
        {
            if (panel.panel.name.Equals(name))
            {
                panel.Enable();
                if (name.Equals("TapjoyPanel"))
                {
                    tempMsg = "Complete offers to earn \n Free Cash";
                }
                else if (name.Equals("VideoCashPanel"))
                {
                    tempMsg = "Watch video to earn \n" + videoReward.ToString() + " Cash";
                }
                else if (name.Equals("TimerRewardPanel_timer_running"))
                {
                    // FreeCashTimeTxt is copied as it reads at this moment, so the countdown
                    // inside this title does not keep updating.
                    tempMsg = "Earn " + TimerReward.ToString() + " FREE CASH! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Cash";
                }
                else if (name.Equals("TimerRewardPanel_No_Timer"))
                {
                    tempMsg = "Congratulations!\n You have earned " + TimerReward.ToString() + " Cash\nCome back in: \n 30m 00s";
                }
                else if (name.Equals("MainPanel"))
                {
                    tempMsg = "Free Cash";
                }
                setTitleMessage(panel, tempMsg);
            }
            else if (panel.panel.name != "MainPanel")
            {
                // MainPanel is never hidden here, so the other panels open on top of it. Every
                // other panel whose name does not match is hidden.
                panel.Disable();
            }
        }
    }

    public void ClosePanel(string name)
    {
        foreach (PanelSystem panel in Panels)
        {
            if (panel.panel.name.Equals(name))
            {
                panel.Disable();
                // Stops every coroutine on this component, which cuts short any title still being
                // typed.
                StopAllCoroutines();
                if (name.Equals("MainPanel"))
                {
                    if (anim != null)
                    {
                        anim.SetTrigger("In");
                    }
                    // Only a running timer is saved. The seconds left plus a fresh stamp let the
                    // next Start deduct the time spent away.
                    if (!canCollectReward)
                    {
                        PlayerPrefs.SetString("LastGameTime", DateTime.Now.ToBinary().ToString());
                        PlayerPrefs.SetFloat("RewardTimer", rewardTime);
                    }

                    // Destroys the whole object this component sits on. Showing the panel again
                    // takes a new instance, whose Start reloads the timer from PlayerPrefs.
                    Destroy(this.gameObject);
                }
            }
        }
    }
	private void setTitleMessage(PanelSystem CurrentPanel,string TitleMessage )
	{
		StartCoroutine (CurrentPanel.typeMessage (TitleMessage));
	}
}
