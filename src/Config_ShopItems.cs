/*
 * Holds the display name, price and description text for each of the eight shop items as static
 * fields.
 */
using UnityEngine;

public static class Config_ShopItems
{
    public static string BearTrapName = "Bear Trap";
    /// <summary>
    /// Prices are floats, so 4.99f is stored as the nearest binary value rather than exactly 4.99.
    /// </summary>
    public static float BearTrapPrice = 4.99f;
    public static string BearTrapDescription = "Can be placed on ground.";

    public static string ShotgunName = "Shotgun";
    public static float ShotgunPrice = 9.99f;
    public static string ShotgunDescription = "Kills all falling gnomes. Needs shotgun shells.";

    /// <summary>
    /// Shells and mortar ammunition are used up one per shot: Shotgun.OnClick and Mortar.OnClick
    /// each call ItemManager.RemoveItem.
    /// </summary>
    public static string ShotgunShellName = "Shotgun Shell";
    public static float ShotgunShellPrice = 4.49f;
    public static string ShotgunShellDescription = "Ammunition for shotgun.";

    /// <summary>
    /// Gloves and boots share one description because Hit.UpdateHitRadius treats them alike: owning
    /// either gives a radius of hitRadiusAddition, and owning both doubles it.
    /// </summary>
    public static string BoxingGlovesName = "Boxing Gloves";
    public static float BoxingGlovesPrice = 3.99f;
    public static string BoxingGlovesDescription = "Increases hit radius.";

    public static string MagnetName = "Magnet";
    public static float MagnetPrice = 7.49f;
    public static string MagnetDescription = "Automatically collects coins when cursor is over coins.";

    public static string MortarName = "Mortar";
    public static float MortarPrice = 14.99f;
    public static string MortarDescription = "Allows to launch mortar shells while overviewing level. Can kill gnomes and damage house.";

    public static string MortarAmmunitionName = "Mortar Ammunition";
    public static float MortarAmmunitionPrice = 4.99f;
    public static string MortarAmmunitionDescription = "Ammunition for mortar.";

    public static string BootsName = "Boots";
    public static float BootsPrice = 6.49f;
    public static string BootsDescription = "Increases hit radius.";
}
