/*
 * Fires one mortar shell at the top-view spot under the item. Trigger events collect overlapping
 * "Gnome_TopView" objects and note whether the "House" is covered. A click with ammunition left
 * plays the shot animation and sounds and destroys each hit gnome's parent object. Each gnome is
 * also removed from GnomeManager's three parallel per-gnome lists. If the house is covered, it
 * takes damage. Finally the overview UI is updated, one shell is spent and the item is deselected.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mortar : Item
{
    public bool hitHouse;
    public List<GameObject> gnomes = new();
    public int damage = 15;

    private House houseScript;
    private GnomeManager gnomeManager;


    private void Awake()
    {
        // GnomeManager.instance is cached in Awake, so the manager must already be set up when
        // this item wakes.
        gnomeManager = GnomeManager.instance;
    }

    protected override void UpdateItemSelectedUI()
    {
        UIManager.instance.ItemSelected(UIManager.instance.mortar, isSelected);
    }

    protected override void OnClick()
    {
        if (ItemManager.instance.mortarAmmunitionAmount > 0)
        {
            UIManager.instance.mortarAnimator.Play("Shot");
            AudioManager.instance.PlaySound(AudioManager.instance.mortarExplosion);
            AudioManager.instance.PlaySound(AudioManager.instance.earRingSound);

            foreach (GameObject g in new List<GameObject>(gnomes))
            {
                GameObject gnomeOBJ = g.transform.parent.gameObject;
                if (gnomeManager.gnomesOnLevelGameObjects.Contains(gnomeOBJ))
                {
                    // The index is read before removal so that the matching entries in the prefab
                    // and position lists, kept in step with the object list, are removed at the
                    // same place.
                    int gnomeID = gnomeManager.gnomesOnLevelGameObjects.IndexOf(gnomeOBJ);

                    gnomeManager.gnomesOnLevelGameObjects.Remove(gnomeOBJ);
                    gnomeManager.gnomesOnLevelPrefabs.RemoveAt(gnomeID);
                    gnomeManager.gnomePositions.RemoveAt(gnomeID);
                }
                Destroy(gnomeOBJ);
            }
            gnomes.Clear();


            if (hitHouse)
            {
                House.health -= damage;
                // Clamping keeps health in 0..maxHealth; at 10 health a 15-point hit gives -5,
                // which is stored as 0 and sets the Win result 0.5 s later.
                House.health = Mathf.Clamp(House.health, 0, House.maxHealth);

                if (House.health <= 0)
                {
                    GameManager.instance.gameResult = GameManager.GameResult.Win;
                    GameManager.instance.NextGameState(0.5f);
                }
            }

            UIManager.instance.UpdateLevelOverviewInfo();
            ItemManager.instance.RemoveItem(ItemManager.ItemType.MortarAmmunition);
            ItemSelected();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Gnome_TopView"))
        {
            gnomes.Add(col.gameObject);
        }
        if (col.CompareTag("House"))
        {
            hitHouse = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Gnome_TopView"))
        {
            gnomes.Remove(col.gameObject);
        }
        if (col.CompareTag("House"))
        {
            hitHouse = false;
        }
    }
}
