/*
 * Runs one timed round. Start shows the instructions, waits, initialises Gman, then starts
 * spawning and sets the ground height. Update ends the round as won once gameTimeInSeconds have
 * passed, while GameLost, called by ObjectDestroyer, ends it as lost. Both endings stop Gman and
 * any drag and clear initialised, which stops the timer check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Assertions;


public class GameManager : MonoBehaviour
{
    [Header("Configuration")]
    public bool initialised = false;
    public LayerMask clickableLayerMask;

    public float gameTimeInSeconds = 60f;

    public float gameStartTime;
    public float currentGameTime;

    [Header("References")]
    public GameObject groundObject;
    public Collider2D objectDestroyer;
    public Transform objectCreator;

    [Header("UI")]
    public GameObject gameOverScreen;
    public GameObject gameWonScreen;

    public GameObject instructionsScreen;
    
    public GameObject ingameUIScreen;

    [Header("Runtime only")]
    public float minY;
    public float maxY;
    public float minX;
    public float maxX;



    void Awake()
    {
        Assert.IsNotNull(groundObject);
        Assert.IsNotNull(objectDestroyer);
        Assert.IsNotNull(objectCreator);
        Assert.IsNotNull(gameOverScreen);
        Assert.IsNotNull(gameWonScreen);
        Assert.IsNotNull(instructionsScreen);
        Assert.IsNotNull(ingameUIScreen);

    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // The clock starts here, so the 4 second instruction wait counts toward the round;
        // unscaled time ignores Time.timeScale.
        gameStartTime = Time.unscaledTime;
        initialised = true;
        currentGameTime = 0f;
        ingameUIScreen.SetActive(false);
        gameOverScreen.SetActive(false);
        instructionsScreen.SetActive(true);

        Singleton.Instance.gameManager = this;

        // Waiting to the end of the first frame lets the other components' Start run first,
        // including Gman's, which fills Singleton.gman.
        yield return new WaitForEndOfFrame();

        Singleton.Instance.gman.Initialise();

        yield return new WaitForSeconds(4f);
        ingameUIScreen.SetActive(true);
        // start spawning buildings
        Singleton.Instance.buildingManager.StartSpawningBuildings();

        SetBounds();
    }

    void SetBounds()
    {
        // Block.Update uses minY as the lowest y a dragged block may reach.
        minY = groundObject.transform.position.y;
    }

    void Update()
    {
        if(!initialised)
        {
            return;
        }
        currentGameTime = Time.unscaledTime - gameStartTime;
        // Example: with gameTimeInSeconds at 60, the round is won on the first frame at least 60
        // unscaled seconds after Start.
        if(currentGameTime >= gameTimeInSeconds)
        {
            // you won
            GameWon();
        }
    }

    public void GameWon()
    {
        initialised = false;
        Debug.LogWarning("<color=yellow>YOU WIN!!! Thanks for saving the world!</color>");
        Singleton.Instance.gman.StopMoving();
        Singleton.Instance.blockManager.StopDrag();
        Singleton.Instance.buildingManager.StopAllCoroutines();

        gameWonScreen.SetActive(true);
    }

    public void GameLost()
    {
        initialised = false;
        // The lost screen appears 0.7 seconds later, after Gman has stopped and any drag has
        // ended.
        StartCoroutine(GameOverCoroutine());
    }

    IEnumerator GameOverCoroutine()
    {
        initialised = false;
        Singleton.Instance.gman.StopMoving();
        Debug.LogWarning("<color=red>YOU LOSE...please try again</color>");
        Singleton.Instance.blockManager.StopDrag();
        Singleton.Instance.buildingManager.StopAllCoroutines();

        yield return new WaitForSeconds(0.7f);
        gameOverScreen.SetActive(true);
    }
}
