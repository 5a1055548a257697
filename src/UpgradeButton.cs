using UnityEngine;

/// <summary>
/// One level of one upgrade category, shown through the ShopItem it is bound to.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
    public int categoryIndex;
    public int itemIndex;
    public UpgradeButtonStatus status;

    public UI2DSprite icon;
    public UILabel priceLabel;

    private ShopItem shopItem;

    public delegate void UpgradeButtonPress(int categoryIndex, int itemIndex);
    public static event UpgradeButtonPress OnUpgradeButtonPress;

    public void InitLockItem(int categoryIndex, int itemIndex, ShopItem shopItem)
    {
        this.categoryIndex = categoryIndex;
        this.itemIndex = itemIndex;
        this.shopItem = shopItem;

        status = shopItem.UpgradeLvlStatusByIndex(categoryIndex, itemIndex);
        UpgradeIcons icons = shopItem.GetUpgradeIconByIndex(categoryIndex, itemIndex);
        icon.sprite2D = status == UpgradeButtonStatus.Bought ? icons.iconOn : icons.iconOff;
        priceLabel.text = shopItem.GetUpgradeLvlPriceByIndex(categoryIndex, itemIndex).ToString();
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;

        if (OnUpgradeButtonPress != null)
            OnUpgradeButtonPress(categoryIndex, itemIndex);

        // Only the next level can be bought, and only when the currency covers its price.
        if (status == UpgradeButtonStatus.AvailableForBuy
            && RewardedVideoController.SpendCurrency(shopItem.GetUpgradeLvlPriceByIndex(categoryIndex, itemIndex)))
        {
            shopItem.UpgradeByIndex(categoryIndex);
            ShopUIController.Instance.RepaintUpgradeButtons();
        }
    }
}
