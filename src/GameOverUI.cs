using UnityEngine;

/// <summary>
/// This panel gets Replay, Home and Resume from BaseUI; its own Start and FixedUpdate add nothing.
/// </summary>
public class GameOverUI : BaseUI
{

    // Use this for initialization
	void Start ()  
	{
    }
	void FixedUpdate ()  
	{
    }
}
