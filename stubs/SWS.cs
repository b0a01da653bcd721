// Stand-in for Simple Waypoint System's path mover (namespace SWS). The scripts enable it to start a
// passenger walking; the walk itself is the host's part.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
    }
}
