using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Rotation in degrees per second around Z; a negative speed turns clockwise.
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + speed * Time.deltaTime);
    }
}
