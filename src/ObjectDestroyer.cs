/*
 * Sits just left of the camera view and removes buildings that reach it. A building still needing
 * reconstruction loses the game, and the building is then returned to the pool.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    [ContextMenu("Start")]
    void Start()
    {
        Singleton.Instance.objectDestroyer = this;
        // Viewport x -0.2 lies a fifth of the view's width left of its left edge, measured when
        // Start runs.
        transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f,0,0)).x, transform.position.y, 0f);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider)
        {
            if (collision.collider.CompareTag("Building"))
            {
                var building = collision.collider.gameObject.GetComponent<Building>();
                if (building)
                {
                    if (building.mustBeReconstructed == true && building.isReconstructed == false)
                    {
                        Singleton.Instance.gameManager.GameLost();
                    }
                }
                Singleton.Instance.buildingManager.ReturnBuildingToPool(building);
            }
        }
    }
}
