using UnityEngine;

/// <summary>
/// Holds references to the managers. Each component fills in its own field in Start; the block
/// manager does so in Awake, before the blocks' Start.
/// </summary>
public class Singleton : MonoBehaviour
{
    private static Singleton _instance;
    public static Singleton Instance => _instance;

    [Header("Managers")]
    public BlockManager blockManager;
    public BuildingManager buildingManager;
    public GameManager gameManager;
    public InputManager inputManager;
    public SoundManager soundManager;
    
    [Header("References")]
    public Gman gman;
    public ObjectCreator objectCreator;
    public ObjectDestroyer objectDestroyer;

    public NumberOfBuildingsSavedText numberOfBuildingsSavedText;
    
    void Awake()
    {
        // A later copy destroys its whole game object, so the first instance stays.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
        }
    }
}
