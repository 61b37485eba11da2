/*
 * Switches its own game object off as soon as it awakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeactivateOnAwake : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
