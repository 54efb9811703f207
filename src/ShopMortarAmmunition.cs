/*
 * Fills the inherited shop fields with the mortar ammunition's config name, price, description and
 * current owned amount.
 */
using UnityEngine;

public class ShopMortarAmmunition : ShopItem
{
    private void Awake()
    {
        itemName = Config_ShopItems.MortarAmmunitionName;
        itemPrice = Config_ShopItems.MortarAmmunitionPrice;
        itemDescription = Config_ShopItems.MortarAmmunitionDescription;

        itemAmount = ItemManager.instance.mortarAmmunitionAmount;
    }
}
