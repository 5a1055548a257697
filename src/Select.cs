/*
 * A location picker that shows one item at a time, wraps at both ends and writes the chosen index
 * to GameSettings.locationIndex on every change. Load opens that location in TrainGame and
 * switches to the game container, and Close does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select : MonoBehaviour {

    public static Select Instance;
    public GameObject selectContainer;
    public GameObject gameContainer;
    public GameObject[] items;
    private int levelIndex;
    private int maxIndex;
    private int prevIndex;

	// Use this for initialization
	void Awake () {
        Instance = this;
        // An empty items array makes the items[0] access below throw.
        maxIndex = items.Length - 1;
        items[0].SetActive(true);
        // levelIndex starts at 0, which matches the items[0] shown above.
        GameSettings.locationIndex = levelIndex;
	}

    void Start()
    {
        ShowSelect();
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void SwitchLeft ()
    {
        prevIndex = levelIndex;
        if (levelIndex == 0)
        {
            // With five items, moving left from 0 selects 4.
            levelIndex = maxIndex;
        }
        else
        {
            levelIndex--;
        }

        items[prevIndex].SetActive(false);
        items[levelIndex].SetActive(true);

        GameSettings.locationIndex = levelIndex;
	}

    public void SwitchRight ()
    {
        prevIndex = levelIndex;
        items[levelIndex].SetActive(false);
        if (levelIndex == maxIndex)
        {
            // The index wraps to 0 after the last item, so with five items, moving right from 4
            // selects 0.
            levelIndex = 0;
        }
        else
        {
            levelIndex++;
        }
        items[prevIndex].SetActive(false);
        items[levelIndex].SetActive(true);

        GameSettings.locationIndex = levelIndex;
    }

    public void ShowSelect ()
    {
        // Both containers are optional, and a missing one is skipped.
        if (selectContainer)
        {
            selectContainer.SetActive(true);
        }
        if (gameContainer)
        {
            gameContainer.SetActive(false);
        }   
    }

    public void CloseSelect ()
    {
        if (selectContainer)
        {
            selectContainer.SetActive(false);
        }
        if (gameContainer)
        {
            gameContainer.SetActive(true);
        }
    }

    public void Load ()
    {
        TrainGame.Instance.Open(levelIndex);
        CloseSelect();
    }

    public void Close ()
    {
        ShowSelect();
        TrainGame.Instance.Close();
    }
}
