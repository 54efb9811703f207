/*
 * Fills the inherited shop fields with the shotgun shell's config name, price, description and
 * current owned count.
 */
using UnityEngine;

public class ShopShotgunShell : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.ShotgunShellName;
        itemPrice = Config_ShopItems.ShotgunShellPrice;
        itemDescription = Config_ShopItems.ShotgunShellDescription;

        itemAmount = ItemManager.instance.shotgunShellAmount;
    }
}
