/*
 * Shows the intro screen when its button is clicked and loads no scene itself; introScreen is
 * asserted in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class StartButton : MonoBehaviour
{
    public Button button;
    public GameObject introScreen;

    void Start()
    {
        Assert.IsNotNull(introScreen);
        button.onClick.AddListener(ShowIntro);
    }

    void ShowIntro()
    {
        introScreen.SetActive(true);
    }
}
