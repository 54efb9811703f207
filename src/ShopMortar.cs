/*
 * Fills the inherited shop fields with the mortar's config name, price, description and current
 * owned count.
 */
using UnityEngine;

public class ShopMortar : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.MortarName;
        itemPrice = Config_ShopItems.MortarPrice;
        itemDescription = Config_ShopItems.MortarDescription;

        itemAmount = ItemManager.instance.mortarAmount;
    }
}
