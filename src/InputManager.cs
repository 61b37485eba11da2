/*
 * Polls the mouse each frame and stores the cursor's world position in mouseWorldPos for other
 * scripts. It raises OnMouseDown with the screen position and OnMouseUp for the left button.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static System.Action<Vector2> OnMouseDown;
    public static System.Action OnMouseUp;

    public static Vector2 mouseWorldPos;

    void Start()
    {
        Singleton.Instance.inputManager = this;
    }

    void Update()
    {
        mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            OnMouseDown?.Invoke(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            OnMouseUp?.Invoke();
        }
    }
}
