/*
 * Shows or hides one item model. Unless manualSpawner is set, a hidden item comes back after
 * timeToRespawn seconds.
 */
using UnityEngine;

public class PickUpItemsSpawn : MonoBehaviour {

    public bool manualSpawner = false;
    public GameObject itemModel;
    public bool isSpawn;

    /// <summary>
    /// The timer starts at 0, so an automatic spawner that starts hidden spawns its item on the
    /// first Update.
    /// </summary>
    private float respawnTimer = 0f;
    public float timeToRespawn = 30;

    void Start()
    {
    
    }

    void Update()
    {
        if (!manualSpawner && !isSpawn)
        {
            UpdateTimer();
        }
    }

    void UpdateTimer()
    {
        if (respawnTimer > 0)
        {
            respawnTimer -= Time.deltaTime;
        }
        else
        {
            SpawnItem();
        }
    }

    public void SpawnItem()
    {
        isSpawn = true;
        itemModel.SetActive(true);
    }

    public void UnSpawnItem()
    {
        respawnTimer = timeToRespawn;
        isSpawn = false;
        itemModel.SetActive(false);
    }
}
