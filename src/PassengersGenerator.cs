/*
 * Each time the player enters this trigger, every listed spawn point is rolled independently and
 * its item is shown or hidden.
 */
using UnityEngine;

public class PassengersGenerator : MonoBehaviour {

    public PickUpItemsSpawn[] spawnPoints;
    [Range(0, 100)]
    public float itemChance = 50;

    void Start()
    {

    }

    public void GenerateItems()
    {
        foreach (var point in spawnPoints)
        {
            // Random.Range with ints excludes 100, so a chance of 100 always spawns and 0 never
            // does.
            if (itemChance > Random.Range(0, 100))
            {
                // With itemChance 50, rolls of 0 to 49 spawn an item, which is half of the 100
                // possible values.
                point.SpawnItem();
            }
            else
            {
                // Hiding also restarts the point's respawn timer, so an automatic point reappears
                // later regardless.
                point.UnSpawnItem();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GenerateItems();
        }
    }

    public void SetItemChance(float value)
    {
        itemChance = value;
    }
}
