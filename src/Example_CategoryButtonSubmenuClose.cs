/*
 * Sample listener that logs a message whenever a CategoryButton starts closing its submenu,
 * subscribed only while enabled.
 */
using UnityEngine;

public class Example_CategoryButtonSubmenuClose : MonoBehaviour
{
    private void OnEnable()
    {
        CategoryButton.OnSubmenuClose += SomeFunction;
    }

    private void OnDisable()
    {
        CategoryButton.OnSubmenuClose -= SomeFunction;
    }

    void SomeFunction()
    {
        Debug.Log("Category Submenu Close!");
    }
}
