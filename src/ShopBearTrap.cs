/*
 * Fills the inherited shop fields with the bear trap's config name, price, description and current
 * owned count.
 */
using UnityEngine;

public class ShopBearTrap : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.BearTrapName;
        itemPrice = Config_ShopItems.BearTrapPrice;
        itemDescription = Config_ShopItems.BearTrapDescription;

        itemAmount = ItemManager.instance.bearTrapAmount;
        
    }
}
