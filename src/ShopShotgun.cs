/*
 * Fills the inherited shop fields with the shotgun's config name, price, description and current
 * owned count.
 */
using UnityEngine;

public class ShopShotgun : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.ShotgunName;
        itemPrice = Config_ShopItems.ShotgunPrice;
        itemDescription = Config_ShopItems.ShotgunDescription;

        itemAmount = ItemManager.instance.shotgunAmount;
    }
}
