/*
 * Clicking the assigned button loads the scene named MainMenu, which must be included in the
 * build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour
{
    public Button button;

    void Start()
    {
        button.onClick.AddListener(LoadMainMenuLevel);
    }

    void LoadMainMenuLevel()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
