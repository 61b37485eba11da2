/*
 * Spins about z by speed degrees per frame, so higher frame rates spin faster.
 */
using UnityEngine;



public class RotateGlobe : MonoBehaviour
{
    public float speed = 0.1f;
    private void Update()
    {
        transform.Rotate(0, 0, speed);
    }
}
