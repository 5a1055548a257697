/*
 * Keeps up to itemPerRoute bots on this route while Traffic is enabled. It spawns one at a random
 * spawn point, then waits itemSpawnDelay seconds before the next. Bots are attached to this
 * object's WaypointCircuit when it has one. RemoveItem drops a bot from the list and destroys it,
 * freeing a slot for a later spawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

public class WaypointRoute : MonoBehaviour
{
    public static WaypointRoute Instance;

    public List<GameObject> itemList = new List<GameObject>();

    public Transform[] spawnPoints;

    public int itemPerRoute = 3;

    public float itemSpawnDelay = 5f;

    private bool startTimer;

    private float currentTimer;

    private WaypointCircuit currentCircuit;

    private Traffic traffic;

    private void Awake()
    {
        Instance = this;
        currentCircuit = GetComponent<WaypointCircuit>();
    }

    private void Start()
    {
        traffic = Traffic.Instance;
    }

    private void Update()
    {
        if (Traffic.Instance.isEnable)
        {
            UpdateDelayTimer();
            CheckForSpawn();
        }
    }

    void UpdateDelayTimer()
    {
        if (startTimer)
        {
            // The timer counts scaled time, so spawning pauses while Time.timeScale is 0.
            currentTimer += Time.deltaTime;
            if (currentTimer >= itemSpawnDelay)
            {
                currentTimer = 0f;
                startTimer = false;
            }
        }
    }

    void CheckForSpawn()
    {
        // A spawn needs the delay to have passed and room under the cap: with 3 allowed and 3
        // alive, nothing spawns until one is removed.
        if (!startTimer && (itemList.Count < itemPerRoute))
        {
            SpawnItem();
        }
    }

    void SpawnItem()
    {
        Transform p = spawnPoints[Random.Range(0, spawnPoints.Length)];
        GameObject item = Instantiate(traffic.GetRandomBotPrefab(), p.position, p.rotation);
        if (currentCircuit)
            item.GetComponent<WaypointProgressTracker>().SetCircuit(currentCircuit);
        itemList.Add(item);
        startTimer = true;
    }

    public void RemoveItem(GameObject item)
    {
        itemList.Remove(item);
        Destroy(item);
    }
}
