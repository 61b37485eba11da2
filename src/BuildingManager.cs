/*
 * Spawns buildings from a pool ahead of the player. Start fills the pool with inactive copies of
 * every prefab. Once GameManager calls StartSpawningBuildings, Update spawns a building each time
 * the object creator reaches nextXPosition. ObjectDestroyer hands buildings back through
 * ReturnBuildingToPool, and each building moves between the pool and activeBuildings.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager : MonoBehaviour
{
    [Header("Configuration")]
    public bool initialised;

    public int poolCount = 5;
    public float spawnTimeout = 1f;
    public float minDistanceBetweenBuildings = 2f;
    public float maxDistanceBetweenBuildings = 5f;
    public float nextXPosition = 0f;


    [Header("References")]
    public Transform buildingHolder;
    public Building[] prefabs;
    public List<Building> buildingPool = new List<Building>();
    public List<Building> activeBuildings = new List<Building>();


    [Header("Runtime only")]
    public Building lastSpawnedBuilding;
    public float lastXPosition;

    public float lastSpawnTime;

    void Start()
    {
        initialised = false;
        Singleton.Instance.buildingManager = this;
        CreatePool();
        lastSpawnTime = -1f;
    }

    void CreatePool()
    {
        // Creates poolCount copies of each prefab; for example, 3 prefabs with poolCount 5 give 15
        // buildings.
        for (int eachType = 0; eachType < prefabs.Length; eachType++)
        {
            for (int each = 0; each < poolCount; each++)
            {
                var building = Instantiate(prefabs[eachType], buildingHolder);
                building.gameObject.SetActive(false);
                building.transform.parent = buildingHolder;
                buildingPool.Add(building);
            }
        }
    }

    public void StartSpawningBuildings()
    {
        // Both markers start at Gman's x, so the first building spawns as soon as the creator is
        // at or beyond it.
        nextXPosition = Singleton.Instance.gman.transform.position.x;
        lastXPosition = Singleton.Instance.gman.transform.position.x;
        initialised = true;
    }

    void Update()
    {
        if (!initialised)
        {
            return;
        }

        if (Singleton.Instance.objectCreator.transform.position.x >= nextXPosition)
        {
            SpawnBuilding();
        }
    }

    void SpawnBuilding()
    {
        // With an empty pool nextXPosition is left unchanged, so this logs again on every later
        // frame until a building returns.
        if (buildingPool.Count < 1)
        {
            Debug.LogError("No more buildings to spawn!");
            return;
        }

        int escape = 0;
        int random = Random.Range(0, buildingPool.Count);
        var lastName = "";
        if (null != lastSpawnedBuilding)
        {
            lastName = lastSpawnedBuilding.name;
        }
        // Up to 10 draws try to avoid a name equal to the last spawned building's, ignoring case.
        // Copies of one prefab share a name, so this avoids repeating a type; after 10 failed
        // draws the last pick is used anyway.
        while (escape < 10)
        {
            escape++;
            random = Random.Range(0, buildingPool.Count);
            // make sure it isn't the same as the last building in the level
            if (string.Equals(lastName, buildingPool[random].name, System.StringComparison.CurrentCultureIgnoreCase) == false)
            {
                break;
            }
        }
        buildingPool[random].transform.position = Singleton.Instance.gameManager.objectCreator.position;
        buildingPool[random].gameObject.SetActive(true);
        lastXPosition = buildingPool[random].transform.position.x;
        // Example: spawning at x 20 with a draw of 3.5 sets the next spawn point to 23.5; gaps
        // fall between 2 and 5.
        float next = Random.Range(minDistanceBetweenBuildings, maxDistanceBetweenBuildings);
        nextXPosition = lastXPosition + next;

        lastSpawnedBuilding = buildingPool[random];
        activeBuildings.Add(buildingPool[random]);
        buildingPool.RemoveAt(random);
        lastSpawnTime = Time.time;
    }

    public void ReturnBuildingToPool(Building building)
    {
        building.gameObject.SetActive(false);
        buildingPool.Add(building);

        activeBuildings.Remove(building);
    }
}
