using UnityEngine;

public class ParallaxBG : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Drifts left at 0.04 units per second in unscaled time.
        transform.position = new Vector3(transform.position.x - 0.04f * Time.unscaledDeltaTime, transform.position.y, transform.position.z);
    }
}
