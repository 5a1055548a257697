/*
 * Hides the waypoint's renderer when play starts, leaving the object in the scene as an invisible
 * route marker.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
