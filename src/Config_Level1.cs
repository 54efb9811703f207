/*
 * Gnome counts per type for the first level: four standard, two fat, one floating and one final
 * obesity gnome, with no cunning or small gnomes.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config_Level1
{
    public static Dictionary<GnomeManager.GnomeType, int> Gnomes = new()
    {
        { GnomeManager.GnomeType.StandardGnome, 4 },
        { GnomeManager.GnomeType.FatGnome, 2 },
        { GnomeManager.GnomeType.FloatingGnome, 1 },
        { GnomeManager.GnomeType.CunningGnome, 0 },
        { GnomeManager.GnomeType.SmallGnome, 0 },
        { GnomeManager.GnomeType.FinalObesityGnome, 1 }
    };
}
