/*
 * Handles the quit dialog: Yes exits the application, and No only asks Unity to unload unused
 * assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitUIController : MonoBehaviour
{
    public AudioClip clickClip;
    SoundController soundController;
    // Use this for initialization
    void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
    }

    public void YesPressed()
    {
        Application.Quit();
    }

    public void NoPressed()
    {
        Resources.UnloadUnusedAssets();
        
    }

}
