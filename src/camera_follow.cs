/*
 * Keeps the camera's x at the Dman transform's x plus xOffset, leaving y and z alone. Example:
 * Dman at x 10 with offset -4 puts the camera at 6.
 */
using UnityEngine;

[ExecuteInEditMode]
public class camera_follow : MonoBehaviour
{
    public Transform Dman;
    public float xOffset = -4f;
    public float cameraDistance = 30f;

    [ContextMenu("Awake")]
    void Awake()
    {

    }

    [ContextMenu("Fixed Update")]
    void FixedUpdate()
    {
        transform.position = new Vector3(Dman.position.x + xOffset, transform.position.y, transform.position.z);
    }
}
