/*
 * Sets inRange each frame to whether any collider on the maskToCheck layers overlaps a circle of
 * radius around this object; the editor gizmo draws that circle.
 */
using UnityEngine;

public class RadialTagChecker : MonoBehaviour
{
    public LayerMask maskToCheck;
    public bool inRange;

    public float radius;

    private void Update()
    {
        if (Physics2D.OverlapCircle(transform.position, radius, maskToCheck) != null)
        {
            inRange = true;
        }
        else
        {
            inRange = false;
        }
    }

        void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

}
