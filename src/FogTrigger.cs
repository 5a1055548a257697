/*
 * Invisible trigger volumes that ease the scene's global fog colour and density towards their own
 * settings once the player enters. The static activeTrigger passes control from one volume to the
 * next, so the most recently entered volume takes over the fog.
 */
using UnityEngine;

public class FogTrigger : MonoBehaviour
{

    /// <summary>
    /// The last volume the player entered, shared by all instances.
    /// </summary>
    public static FogTrigger activeTrigger;

    public bool isColorChange = false;
    public Color fogColor = Color.black;
    public float targetDensity = 0.01f;
    public float changeTimeSpeed = 1f;

    void Start()
    {
        // Hides the volume's own mesh so that only its collider has any effect.
        gameObject.GetComponent<Renderer>().enabled = false;
    }

    void Update()
    {
        UpdateFog();
    }

    /// <summary>
    /// Runs only while isColorChange is set, so a trigger keeps easing fog after the player leaves
    /// it until the colour arrives and density lands within 5% of targetDensity.
    /// </summary>
    void UpdateFog()
    {
        if (isColorChange)
        {
            // Each frame closes a deltaTime*changeTimeSpeed fraction of the remaining gap, for
            // example 1/60 at 60 fps with speed 1. Density closes its gap three times more slowly.
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, fogColor, Time.deltaTime * changeTimeSpeed);
            RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, targetDensity, Time.deltaTime * changeTimeSpeed / 3);

            if (RenderSettings.fogColor == fogColor && RenderSettings.fogDensity < targetDensity && RenderSettings.fogDensity >= targetDensity * 0.95f)
            {
                isColorChange = false;
            }
            else if (RenderSettings.fogColor == fogColor && RenderSettings.fogDensity > targetDensity && RenderSettings.fogDensity <= targetDensity * 1.05f)
            {
                isColorChange = false;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            isColorChange = true;

            if (activeTrigger != null)
            {
                // Halts the previously entered volume so that it stops writing RenderSettings.
                activeTrigger.StopUpdateFog();
            }

            activeTrigger = this;
        }
    }

    public void StopUpdateFog()
    {
        isColorChange = false;
    }

}
