/*
 * The largest gnome set shown, with ten standard, five fat, five floating, five cunning and
 * fifteen small gnomes, and still a single final obesity gnome.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config_LevelN
{
    public static Dictionary<GnomeManager.GnomeType, int> Gnomes = new()
    {
        { GnomeManager.GnomeType.StandardGnome, 10 },
        { GnomeManager.GnomeType.FatGnome, 5 },
        { GnomeManager.GnomeType.FloatingGnome, 5 },
        { GnomeManager.GnomeType.CunningGnome, 5 },
        { GnomeManager.GnomeType.SmallGnome, 15 },
        { GnomeManager.GnomeType.FinalObesityGnome, 1 }
    };
}
