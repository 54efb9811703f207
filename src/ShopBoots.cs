/*
 * Fills the inherited shop fields with the boots' config name, price, description and current
 * owned count.
 */
using UnityEngine;

public class ShopBoots : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.BootsName;
        itemPrice = Config_ShopItems.BootsPrice;
        itemDescription = Config_ShopItems.BootsDescription;

        itemAmount = ItemManager.instance.bootsAmount;
    }
}
