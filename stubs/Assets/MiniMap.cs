// Stand-in of the minimap asset (makeMapObject, MiniMapController): a map icon's colour; no map is drawn.
using UnityEngine;

public class makeMapObject : MonoBehaviour { public Color color; }

public class MiniMapController : MonoBehaviour { }
