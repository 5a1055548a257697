/*
 * Holds the bot car prefabs and the waypoint routes they can follow for the whole scene, reached
 * through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Utility;

public class Traffic : MonoBehaviour {

    public static Traffic Instance;

    public bool isEnable;

    [Header("Settings for Bots")]
    public bool debugModeWaypoint;
    public GameObject[] botsPrefabs;
    public List<WaypointCircuit> routes = new List<WaypointCircuit>();

    public GameObject GetRandomBotPrefab()
    {
        // A uniform pick. The integer overload excludes Length, and the array must not be empty.
        return botsPrefabs[Random.Range(0, botsPrefabs.Length)];
    }

    void Awake ()
    {
        Instance = this;
    }

}
