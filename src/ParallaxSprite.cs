/*
 * Moves this sprite by each frame's camera displacement times speedCoefficient. At 0.5, a 2-unit
 * camera move shifts it 1 unit the same way.
 */
using UnityEngine;

public class ParallaxSprite : MonoBehaviour
{
    private Transform cam;
    public float speedCoefficient;
    private Vector3 lastpos;

    private void Start() {
        cam = Camera.main.transform;
        lastpos = cam.position;
    }

    private void Update()
    {
        transform.position -= (lastpos - cam.position) * speedCoefficient;
        lastpos = cam.position;
    }
}
