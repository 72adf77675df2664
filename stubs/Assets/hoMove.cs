// Stand-in of the waypoint asset (hoMove), not its code: walks its transform along its waypoints
// at a speed; Pause stops it and Resume goes on.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
    public float speed = 5f;
    int next;
    bool paused;

    public void Pause() { paused = true; }
    public void Resume() { paused = false; }

    void Update()
    {
        if (paused || next >= waypoints.Length) return;
        Vector3 target = waypoints[next].position;
        float distance = Vector3.Distance(transform.position, target), step = speed * Time.deltaTime;
        if (distance <= step) { transform.position = target; next++; }
        else transform.position = transform.position + (target - transform.position) * (step / distance);
    }
}
