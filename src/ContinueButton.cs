/*
 * Clicking the assigned button loads the scene named Gman.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour
{
    public Button button;

    void Start()
    {
        button.onClick.AddListener(LoadGmanLevel);
    }

    void LoadGmanLevel()
    {
        SceneManager.LoadScene("Gman");
    }
}
