using UnityEngine;

/// <summary>
/// The player vehicle's health: it starts full and each hurdle hit takes damagePerHit off.
/// </summary>
public class HealthManager : MonoBehaviour
{
    public float fullHealth = 100f;
    public float damagePerHit = 25f;
    float health;

    void Awake()
    {
        health = fullHealth;
    }

    /// <summary>
    /// Returns the health left; PlayerController ends the game at 0 or below.
    /// </summary>
    public float SetHeath(Collision coll)
    {
        health -= damagePerHit;
        return health;
    }

    public void ResetHealth()
    {
        health = fullHealth;
    }
}
