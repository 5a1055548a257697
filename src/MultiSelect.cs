/*
 * Runs a carousel menu in which each LevelItem is a panel holding child options. The controller
 * switches which panel is visible and which option inside it is shown, wrapping at both ends. When
 * the first item is a category, its chosen child decides which other panel the right arrow opens.
 * The class also switches between the game, help, select and end-game containers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiSelect : MonoBehaviour {

    public static MultiSelect Instance;
    /// <summary>
    /// These flags decide whether helpContainer and selectItemContainer are touched when containers
    /// switch.
    /// </summary>
    public bool isHelp, isSelect;
    public GameObject gameContainer;
    public GameObject helpContainer;
    public GameObject selectItemContainer;
    public GameObject endGameContainer;
    public GameObject JoyStick;

    public LevelItem[] menuItems;
    public int menuIndex;
    public int maxMenuIndex;
    public int prevMenuIndex;

    void Awake ()
    {
        Instance = this;

        // Sets each item's maximum child index before any switching happens. At least one item is
        // needed, because menuItems[0] is read below.
        InitLevelItems();

        foreach (var item in menuItems)
        {
            // The first option of every panel starts visible, and only the first panel is shown.
            item.childrenItems[0].SetActive(true);
        }

        gameContainer.SetActive(false);
        selectItemContainer.SetActive(true);
        
        menuItems[0].parentContainer.SetActive(true);
	}

    public void Start ()
    {
        ShowSelectContainer();
    }

    public void InitLevelItems()
    {
        if (menuItems.Length > 0)
        {
            maxMenuIndex = menuItems.Length - 1;
            
            foreach (var item in menuItems)
            {
                item.Init();
            }
        }
    }
	
    public void SwitchLeftParent()
    {
        // Outside category mode, panels wrap around. With four items, moving left from 0 goes to
        // 3.
        if (!menuItems[0].isCategory)
        {
            prevMenuIndex = menuIndex;
            if (menuIndex == 0)
            {
                menuIndex = maxMenuIndex;
            }
            else
            {
                menuIndex--;
            }

            menuItems[menuIndex].parentContainer.SetActive(true);
            menuItems[prevMenuIndex].parentContainer.SetActive(false);
        }
        else
        {
            // Category mode always returns to panel 0 and hides the panel at item 0's current
            // childrenIndex plus one.
            menuIndex = 0;
            menuItems[menuIndex].parentContainer.SetActive(true);
            menuItems[menuItems[menuIndex].childrenIndex + 1].parentContainer.SetActive(false);
        }
    }

    public void SwitchRightParent()
    {
        if (!menuItems[0].isCategory)
        {
            prevMenuIndex = menuIndex;
            if (menuIndex == maxMenuIndex)
            {
                menuIndex = 0;
            }
            else
            {
                menuIndex++;
            }

            menuItems[menuIndex].parentContainer.SetActive(true);
            menuItems[prevMenuIndex].parentContainer.SetActive(false);
        }
        else
        {
            // Opens the panel that follows item 0's chosen child. Child 2 opens menuItems[3], so
            // menuItems must hold at least childrenIndex+2 entries.
            menuIndex = menuItems[0].childrenIndex + 1;
            menuItems[menuIndex].parentContainer.SetActive(true);
            menuItems[0].parentContainer.SetActive(false);
        }
    }

    // Children
    public void SwitchLeftChild()
    {
        // Moves through the visible panel's options. In category mode with panel 0 shown, this
        // changes which panel the right arrow opens.
        menuItems[menuIndex].SwitchLeft();
    }

    public void SwitchRightchild()
    {
        menuItems[menuIndex].SwitchRight();
    }

    // Manage Container States
    public void ShowHelpContainer()
    {
        gameContainer.SetActive(false);

        helpContainer.SetActive(true);
        if (isSelect)
        {
            selectItemContainer.SetActive(false);
        }
    }

    public void ShowSelectContainer ()
    {
        gameContainer.SetActive(false);

        selectItemContainer.SetActive(true);
        if (isHelp)
        {
            helpContainer.SetActive(false);
        }
    }

    public void ShowGameContainer ()
    {
        gameContainer.SetActive(true);

        if (isHelp)
        {
            helpContainer.SetActive(false);
        }
        if (isSelect)
        {
            selectItemContainer.SetActive(false);
        }
    }

    public void ShowGameOver()
    {
        gameContainer.SetActive(false);

        endGameContainer.SetActive(true);
        if (isHelp)
        {
            helpContainer.SetActive(false);
        }
        if (isSelect)
        {
            selectItemContainer.SetActive(false);
        }
    }

    public void Load ()
    {
        ShowGameContainer();
        JoyStick.SetActive(true);
    }

    /// <summary>
    /// Collects each item's selected child index in menu order, for example [2, 0, 1].
    /// </summary>
    private int[] GatherIndexes()
    {
        List<int> indexs = new List<int>();
        foreach (var item in menuItems)
        {
            indexs.Add(item.childrenIndex);
        }

        return indexs.ToArray();
    }
}

#region Level Item

[System.Serializable]
public class LevelItem
{
    public bool isCategory;
    public GameObject parentContainer;
    public GameObject[] childrenItems;
    /// <summary>
    /// The selected option. Init must run before SwitchLeft or SwitchRight so that maxChildrenIndex
    /// matches the array.
    /// </summary>
    public int childrenIndex;
    public int maxChildrenIndex;
    public int prevChildrenIndex;

    public void Init()
    {
        maxChildrenIndex = childrenItems.Length - 1;
    }

    public void SwitchLeft()
    {
        prevChildrenIndex = childrenIndex;
        if (childrenIndex == 0)
        {
            // Options wrap around. With three children, moving left from 0 goes to 2, and moving
            // right from 2 goes back to 0.
            childrenIndex = maxChildrenIndex;
        }
        else
        {
            childrenIndex--;
        }

        childrenItems[prevChildrenIndex].SetActive(false);
        childrenItems[childrenIndex].SetActive(true);
    }

    public void SwitchRight()
    {
        prevChildrenIndex = childrenIndex;
        if (childrenIndex == maxChildrenIndex)
        {
            childrenIndex = 0;
        }
        else
        {
            childrenIndex++;
        }

        childrenItems[prevChildrenIndex].SetActive(false);
        childrenItems[childrenIndex].SetActive(true);
    }
}

#endregion
