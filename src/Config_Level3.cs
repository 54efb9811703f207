/*
 * Gnome counts per type for level three: the first set with small gnomes (ten), plus seven
 * standard, four fat, four floating, four cunning and one final obesity gnome.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config_Level3
{
    public static Dictionary<GnomeManager.GnomeType, int> Gnomes = new()
    {
        { GnomeManager.GnomeType.StandardGnome, 7 },
        { GnomeManager.GnomeType.FatGnome, 4 },
        { GnomeManager.GnomeType.FloatingGnome, 4 },
        { GnomeManager.GnomeType.CunningGnome, 4 },
        { GnomeManager.GnomeType.SmallGnome, 10 },
        { GnomeManager.GnomeType.FinalObesityGnome, 1 }
    };
}
