/*
 * Steps through a set of selectable item objects, hiding the previous one and showing the new one,
 * and publishes the current index to GameSettings.carIndex. It also switches between the select,
 * game and optional help panels. SwitchLeft and SwitchRight wrap around at both ends and are
 * virtual, so a subclass can react after the index changes. Load and Close just show the game or
 * the select panel.
 */
using UnityEngine;

public class SelectScript : MonoBehaviour {

    [Header("Select settings")]
    public bool openHelpOnStart;
    public GameObject selectContainer;
    public GameObject gameContainer;
    public GameObject helpContainer;
    public GameObject[] items;
    [HideInInspector]
    public int levelIndex;
    [HideInInspector]
    public int maxIndex;
    [HideInInspector]
    public int prevIndex;

    public virtual void Awake()
    {
        // maxIndex is the last valid index, so 3 items give 2. items[0] is activated whatever
        // levelIndex holds.
        maxIndex = items.Length-1;
        items[0].SetActive(true);
        GameSettings.carIndex = levelIndex;
    }

    public virtual void Start()
    {
        if (openHelpOnStart)
        {
            OpenHelp();
        }
    }

    public virtual void SwitchLeft()
    {
        prevIndex = levelIndex;

        // Wraps to the last item: with maxIndex 2, index 0 becomes 2.
        if (levelIndex == 0)
        {
            levelIndex = maxIndex;
        }
        else
        {
            levelIndex--;
        }

        // The old item is hidden before the new one is shown, so when there is a single item it
        // ends up active.
        items[prevIndex].SetActive(false);
        items[levelIndex].SetActive(true);
        GameSettings.carIndex = levelIndex;
    }

    public virtual void SwitchRight()
    {
        prevIndex = levelIndex;

        // Wraps to the first item: with maxIndex 2, index 2 becomes 0.
        if (levelIndex == maxIndex)
        {
            levelIndex = 0;
        }
        else
        {
            levelIndex++;
        }

        items[prevIndex].SetActive(false);
        items[levelIndex].SetActive(true);
        GameSettings.carIndex = levelIndex;
    }

    public void ShowSelect()
    {
        selectContainer.SetActive(true);
        gameContainer.SetActive(false);
        if (helpContainer != null)
        {
            helpContainer.SetActive(false);
        }
    }

    public void ShowGame()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(true);
        if (helpContainer != null)
        {
            helpContainer.SetActive(false);
        }
    }

    public void OpenHelp()
    {
        // Help is shown only when a help panel is assigned; without one, the current panels stay
        // as they are.
        if (helpContainer)
        {
            selectContainer.SetActive(false);
            helpContainer.SetActive(true);
            gameContainer.SetActive(false);
        }
    }

    public void Load()
    {
        ShowGame();
    }

    public void Close()
    {
        ShowSelect();
    }
}
