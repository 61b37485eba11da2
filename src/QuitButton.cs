/*
 * Quits the application on click; in the editor Application.Quit has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitButton : MonoBehaviour
{
    public Button quitButton;

    void Start()
    {
        quitButton.onClick.AddListener(QuitEverything);
    }

    void QuitEverything()
    {
        Application.Quit();   
    }
}
