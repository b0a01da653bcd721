using UnityEngine;

/// <summary>
/// Guide arrow: turns each frame to face its target.
/// </summary>
public class ArrowLookAt : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        transform.LookAt(target);
    }
}
