/*
 * Opens the privacy policy web page in the browser when its button calls PrivacyPolicyBtn.
 */
using UnityEngine;

public class PolicyUI : MonoBehaviour
{
   public void PrivacyPolicyBtn()
    {
        Application.OpenURL("http://studio.example/privacy/");
    }
}
