/*
 * Spins this object about its own position around the z axis at 100 degrees per second.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{
    void Update()
    {
        transform.RotateAround(transform.position, Vector3.forward, 100 * Time.deltaTime);
    }
}
