/*
 * Fills the inherited shop fields with the boxing gloves' config name, price, description and
 * owned count.
 */
using UnityEngine;

public class ShopBoxingGloves : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.BoxingGlovesName;
        itemPrice = Config_ShopItems.BoxingGlovesPrice;
        itemDescription = Config_ShopItems.BoxingGlovesDescription;

        itemAmount = ItemManager.instance.boxingGlovesAmount;
    }
}
