// Stand-in of the hovercraft physics asset (RHC_HovercraftController, RHC_HovercraftCamera): holds
// the fields the game sets; no physics runs.
using UnityEngine;

public class RHC_HovercraftController : MonoBehaviour
{
    public bool canControl = true;
    public float stableHeight;
}

public class RHC_HovercraftCamera : MonoBehaviour { }
