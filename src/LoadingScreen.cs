/*
 * Shows an overlay while Unity reports that a level is loading and hides it when loading ends,
 * checking every frame in Update. LabelUpdate animates trailing dots on the label, and Hide resets
 * the dots and stops that cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

    public static LoadingScreen Instance;

    public GameObject loadingScreen;
    public UILabel loadingLabel;

    public bool dontDestroy = false;
    public bool isShown;

    public string labelPerfix = "Loading";
    public float labelUpdateTime = 1f;
    private float labelUpdateTimer;
    private int maxPoints = 3;
    private int currentPoints;

	// Use this for initialization
	void Awake () {
        if (dontDestroy)
        {
            // The object is marked to persist before the duplicate check runs, so a copy is first
            // kept and then destroyed.
            DontDestroyOnLoad(gameObject);

            if (Instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
            }
        }
        else
        {
            Instance = this;
        }

        loadingScreen.SetActive(false);
        loadingLabel.text = labelPerfix;
    }

    void Update()
    {
        if (Application.isLoadingLevel && !isShown)
        {
            Show();
        }
        else if (!Application.isLoadingLevel && isShown)
        {
            Hide();
        }
    }

    public void Show()
    {
        loadingScreen.SetActive(true);
        isShown = true;
        loadingLabel.text = labelPerfix;
    }

    public void Hide()
    {
        loadingScreen.SetActive(false);
        isShown = false;
        labelUpdateTimer = 0f;
        loadingLabel.text = labelPerfix;
        currentPoints = 0;
        // This stops only coroutines that were started by name, which is how LabelUpdate
        // reschedules itself.
        StopCoroutine("LabelUpdate");
    }

    public IEnumerator LabelUpdate()
    {
        yield return new WaitForSeconds(labelUpdateTime);

        currentPoints++;
        // With maxPoints 3, the label cycles through Loading, Loading., Loading.., Loading... and
        // back to Loading, one step per labelUpdateTime.
        if (currentPoints > maxPoints)
        {
            currentPoints = 0;
            loadingLabel.text = labelPerfix;
        }
        else
        {
            loadingLabel.text += ".";
        }

        // Restarting by name on this component lets Hide stop the cycle.
        StartCoroutine("LabelUpdate");
    }
}
