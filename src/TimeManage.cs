using UnityEngine;

/// <summary>
/// The level's countdown, on the level's root object. It counts scaled time, so it holds while the
/// game is paused; when it runs out the player's game ends with the time-out image.
/// </summary>
public class TimeManage : MonoBehaviour
{
    public static TimeManage instance;
    public float timeLeft;
    bool isCounting;
    bool isStopped;

    void Awake()
    {
        instance = GetComponent<TimeManage>();
    }

    public void StartTime(float seconds)
    {
        timeLeft = seconds;
        isStopped = false;
        isCounting = true;
    }

    public void PauseTime()
    {
        isCounting = false;
    }

    /// <summary>
    /// A stopped timer stays stopped.
    /// </summary>
    public void ResumeTime()
    {
        isCounting = !isStopped;
    }

    public void StopTime()
    {
        isStopped = true;
        isCounting = false;
    }

    void Update()
    {
        if (isCounting)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0f)
            {
                timeLeft = 0f;
                StopTime();
                FindObjectOfType<PlayerController>().GameOver(true);
            }
        }
    }
}
