using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a sparkle transform; the trigger handler and the coroutine below do nothing with it.
/// </summary>
public class particles : MonoBehaviour
{
    public Transform sparkle;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D()
    {

    }


    /// <summary>
    /// Waits 0.4 seconds and then ends.
    /// </summary>
    IEnumerator stopSparkles()
    {
        yield return new WaitForSeconds(0.4f);
    }
}
