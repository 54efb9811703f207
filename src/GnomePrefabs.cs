/*
 * Links a gnome type to the prefab that GnomeManager spawns for it.
 */
using UnityEngine;

[System.Serializable]
public class GnomePrefabs
{
    public GnomeManager.GnomeType gnomeType;
    public GameObject gnomePrefab;
}
