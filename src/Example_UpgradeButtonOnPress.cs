/*
 * Sample listener that logs the category and item indexes passed by UpgradeButton's press event,
 * subscribing on enable and unsubscribing on disable.
 */
using UnityEngine;

public class Example_UpgradeButtonOnPress : MonoBehaviour
{
    private void OnEnable()
    {
        UpgradeButton.OnUpgradeButtonPress += SomeFunction;
    }

    private void OnDisable()
    {
        UpgradeButton.OnUpgradeButtonPress -= SomeFunction;
    }

    void SomeFunction(int categoryIndex, int itemIndex)
    {
        Debug.Log("categoryIndex: " + categoryIndex + " | itemIndex: " + itemIndex);
    }
}
