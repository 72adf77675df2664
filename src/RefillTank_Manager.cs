using UnityEngine;

/// <summary>
/// The vehicle's fuel, which drops each frame while it is consuming.
/// </summary>
public class RefillTank_Manager : MonoBehaviour
{
    public static RefillTank_Manager instance;
    public float fuel = 100f;
    public float fuelPerSecond = 1f;
    bool isConsuming = true;

    void Awake()
    {
        instance = GetComponent<RefillTank_Manager>();
    }

    void Update()
    {
        if (isConsuming && fuel > 0f)
        {
            fuel -= fuelPerSecond * Time.deltaTime;
        }
    }

    public void StopConsumingFuel()
    {
        isConsuming = false;
    }
}
