using UnityEngine;

public class ObjectCreator : MonoBehaviour
{
    // Start is called before the first frame update
    [ContextMenu("Start")]
    void Start()
    {
        Singleton.Instance.objectCreator = this;
        // Places the creator a fifth of the screen width past the right edge, at x 1.2 in viewport
        // space.
        transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1.2f,0,0)).x, transform.position.y, 0f);
    }
}
