/*
 * Gnome counts per type for level two: five standard, three fat, three floating, two cunning and
 * one final obesity gnome, with no small gnomes.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config_Level2
{
    public static Dictionary<GnomeManager.GnomeType, int> Gnomes = new()
    {
        { GnomeManager.GnomeType.StandardGnome, 5 },
        { GnomeManager.GnomeType.FatGnome, 3 },
        { GnomeManager.GnomeType.FloatingGnome, 3 },
        { GnomeManager.GnomeType.CunningGnome, 2 },
        { GnomeManager.GnomeType.SmallGnome, 0 },
        { GnomeManager.GnomeType.FinalObesityGnome, 1 }
    };
}
