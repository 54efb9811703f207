/*
 * Holds the player's item counts, one int per ItemType, in a single instance that persists across
 * scene loads. AddItem and RemoveItem change the matching count by one and then have UIManager
 * refresh the item display. ClearItems zeroes every count without that refresh.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    #region Variables
    public static ItemManager instance;

    [HideInInspector] public ItemType itemType;

    public int bearTrapAmount;
    public int shotgunAmount;
    public int shotgunShellAmount;
    public int boxingGlovesAmount;
    public int magnetAmount;
    public int mortarAmount;
    public int mortarAmmunitionAmount;
    public int bootsAmount;

    public GameObject itemContainer;
    #endregion

    #region Enums
    public enum ItemType
    {
        BearTrap,
        Shotgun,
        ShotgunShell,
        BoxingGloves,
        Magnet,
        Mortar,
        MortarAmmunition,
        Boots
    }
    #endregion

    /// <summary>
    /// The first copy becomes instance and survives scene loads; later copies destroy their own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Relies on InputManager.instance and its hitScript being set.
    /// </summary>
    public void UpdateHitRadius()
    {
        InputManager.instance.hitScript.UpdateHitRadius();
    }

    /// <summary>
    /// Ammunition counts are not checked, so shells or mortar ammunition alone give false; any
    /// positive count among the other six gives true.
    /// </summary>
    public bool HasAnyItems()
    {
        bool hasItems = false;

        // The else-if chain stops at the first positive count; the result is the same as an OR.
        if (bearTrapAmount > 0)
            hasItems = true;
        else if (shotgunAmount > 0)
            hasItems = true;
        else if (boxingGlovesAmount > 0)
            hasItems = true;
        else if (magnetAmount > 0)
            hasItems = true;
        else if (mortarAmount > 0)
            hasItems = true;
        else if (bootsAmount > 0)
            hasItems = true;

        return hasItems;
    }

    /// <summary>
    /// An ItemType with no case changes nothing but still refreshes the UI.
    /// </summary>
    public void AddItem(ItemType item)
    {
        switch (item)
        {
            case ItemType.BearTrap:
                bearTrapAmount += 1;
                break;
            case ItemType.Shotgun:
                shotgunAmount += 1;
                break;
            case ItemType.ShotgunShell:
                shotgunShellAmount += 1;
                break;
            case ItemType.BoxingGloves:
                boxingGlovesAmount += 1;
                break;
            case ItemType.Magnet:
                magnetAmount += 1;
                break;
            case ItemType.Mortar:
                mortarAmount += 1;
                break;
            case ItemType.MortarAmmunition:
                mortarAmmunitionAmount += 1;
                break;
            case ItemType.Boots:
                bootsAmount += 1;
                break;
        }
        UIManager.instance.UpdateItems();
    }

    /// <summary>
    /// Counts are not clamped: removing an item whose count is 0 leaves -1.
    /// </summary>
    public void RemoveItem(ItemType item)
    {
        switch (item)
        {
            case ItemType.BearTrap:
                bearTrapAmount -= 1;
                break;
            case ItemType.Shotgun:
                shotgunAmount -= 1;
                break;
            case ItemType.ShotgunShell:
                shotgunShellAmount -= 1;
                break;
            case ItemType.BoxingGloves:
                boxingGlovesAmount -= 1;
                break;
            case ItemType.Magnet:
                magnetAmount -= 1;
                break;
            case ItemType.Mortar:
                mortarAmount -= 1;
                break;
            case ItemType.MortarAmmunition:
                mortarAmmunitionAmount -= 1;
                break;
            case ItemType.Boots:
                bootsAmount -= 1;
                break;
        }
        UIManager.instance.UpdateItems();
    }

    /// <summary>
    /// No UI refresh here, so the display keeps the old counts until something calls
    /// UIManager.UpdateItems.
    /// </summary>
    public void ClearItems()
    {
        bearTrapAmount = 0;
        shotgunAmount = 0;
        shotgunShellAmount = 0;
        boxingGlovesAmount = 0;
        magnetAmount = 0;
        mortarAmount = 0;
        mortarAmmunitionAmount = 0;
        bootsAmount = 0;
    }
}
