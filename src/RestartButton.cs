/*
 * Asserts in Awake that its button is assigned, then reloads the Gman scene on each click,
 * starting the round over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class RestartButton : MonoBehaviour
{
    public Button button;

    void Awake() 
    {
        Assert.IsNotNull(button);
    }

    void Start()
    {
        button.onClick.AddListener(LoadGmanLevel);
    }

    void LoadGmanLevel()
    {
        SceneManager.LoadScene("Gman");
    }
}
