/*
 * Fills the inherited shop fields with the magnet's config name, price, description and current
 * owned count.
 */
using UnityEngine;

public class ShopMagnet : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.MagnetName;
        itemPrice = Config_ShopItems.MagnetPrice;
        itemDescription = Config_ShopItems.MagnetDescription;

        itemAmount = ItemManager.instance.magnetAmount;
    }
}
