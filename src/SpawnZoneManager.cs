/*
 * Finds the gnome spawn zones in the current scene and caches their world-space bounds centers and
 * sizes for GnomeManager. Each zone is a direct child of the object tagged SpawnZonesParent and
 * carries a Collider2D and a Zone component, whose two enums pick a top-view or level slot.
 * GetZoneInfo_TopView and GetZoneInfo_Level each rescan the scene and then fill only their own
 * fields, so one set stays cached while the other is refreshed. A single instance persists across
 * scene loads.
 */
using UnityEngine;

public class SpawnZoneManager : MonoBehaviour
{
    #region Colliders
    public static SpawnZoneManager instance;

    //TopView
    [HideInInspector] public Collider2D gnomeZoneCollider_TopView;
    [HideInInspector] public Collider2D fishermanGnomeZoneCollider_TopView;
    [HideInInspector] public Collider2D smallGnomeZoneCollider_TopView;
    
    //LevelInGame
    [HideInInspector] public Collider2D gnomeZoneCollider_Level;
    [HideInInspector] public Collider2D fishermanGnomeZoneCollider_Level;
    [HideInInspector] public Collider2D smallGnomeZoneCollider_Level;
    #endregion

    #region Variables
    //TopView
    [HideInInspector] public Vector3 gnomeZonePosition_TopView;
    /// <summary>
    /// Top-view centers are world-space bounds centers that GnomeManager subtracts from top-view
    /// spawn points to get offsets.
    /// </summary>
    [HideInInspector] public Vector3 fishermanGnomeZonePosition_TopView;
    [HideInInspector] public Vector3 smallGnomeZonePosition_TopView;
    /// <summary>
    /// Sizes are set from a Vector2, so z is 0 here; only x and y are read.
    /// </summary>
    [HideInInspector] public Vector3 gnomeZoneSize_TopView;
    [HideInInspector] public Vector3 fishermanGnomeZoneSize_TopView;
    [HideInInspector] public Vector3 smallGnomeZoneSize_TopView;

    //LevelInGame
    [HideInInspector] public Vector3 gnomeZonePosition_Level;
    /// <summary>
    /// Level centers are the origins that GnomeManager adds rotated offsets to.
    /// </summary>
    [HideInInspector] public Vector3 fishermanGnomeZonePosition_Level;
    [HideInInspector] public Vector3 smallGnomeZonePosition_Level;
    [HideInInspector] public Vector3 gnomeZoneSize_Level;
    [HideInInspector] public Vector3 fishermanGnomeZoneSize_Level;
    [HideInInspector] public Vector3 smallGnomeZoneSize_Level;
    #endregion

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
    /// Only direct children of the first object found with the tag are visited, and each must carry
    /// a Zone and a Collider2D. If two children share both enum values, the later one in hierarchy
    /// order wins. A slot with no match keeps its previous value, as nothing is cleared first.
    /// </summary>
    public void GetZones()
    {
        foreach (Transform zone in GameObject.FindGameObjectWithTag("SpawnZonesParent").transform)
        {
            Zone.ZonePosType zonePosType = zone.GetComponent<Zone>().zonePosType;
            Zone.ZoneType zoneType = zone.GetComponent<Zone>().zoneType;
            Collider2D collider = zone.GetComponent<Collider2D>();

            switch (zonePosType)
            {
                case Zone.ZonePosType.TopView:

                    switch (zoneType)
                    {
                        case Zone.ZoneType.GnomeZone:
                            gnomeZoneCollider_TopView = collider;
                            break;
                        case Zone.ZoneType.FishermanGnomeZone:
                            fishermanGnomeZoneCollider_TopView = collider;
                            break;
                        case Zone.ZoneType.SmallGnomeZone:
                            smallGnomeZoneCollider_TopView = collider;
                            break;
                    }
                    break;

                case Zone.ZonePosType.Level:

                    switch (zoneType)
                    {
                        case Zone.ZoneType.GnomeZone:
                            gnomeZoneCollider_Level = collider;
                            break;
                        case Zone.ZoneType.FishermanGnomeZone:
                            fishermanGnomeZoneCollider_Level = collider;
                            break;
                        case Zone.ZoneType.SmallGnomeZone:
                            smallGnomeZoneCollider_Level = collider;
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Each top-view slot must have been found by GetZones, as its bounds are read straight away.
    /// </summary>
    public void GetZoneInfo_TopView()
    {
        GetZones();

        gnomeZonePosition_TopView = gnomeZoneCollider_TopView.bounds.center;
        fishermanGnomeZonePosition_TopView = fishermanGnomeZoneCollider_TopView.bounds.center;
        smallGnomeZonePosition_TopView = smallGnomeZoneCollider_TopView.bounds.center;
        // GnomeManager divides level sizes by these, so a zero width or height gives infinite or
        // NaN scale ratios.
        gnomeZoneSize_TopView = new Vector2(gnomeZoneCollider_TopView.bounds.size.x, gnomeZoneCollider_TopView.bounds.size.y);
        fishermanGnomeZoneSize_TopView = new Vector2(fishermanGnomeZoneCollider_TopView.bounds.size.x, fishermanGnomeZoneCollider_TopView.bounds.size.y);
        smallGnomeZoneSize_TopView = new Vector2(smallGnomeZoneCollider_TopView.bounds.size.x, smallGnomeZoneCollider_TopView.bounds.size.y);
    }

    /// <summary>
    /// Mirrors the top-view method for the level slots and leaves the cached top-view values
    /// untouched.
    /// </summary>
    public void GetZoneInfo_Level()
    {
        GetZones();

        gnomeZonePosition_Level = gnomeZoneCollider_Level.bounds.center;
        fishermanGnomeZonePosition_Level = fishermanGnomeZoneCollider_Level.bounds.center;
        smallGnomeZonePosition_Level = smallGnomeZoneCollider_Level.bounds.center;
        gnomeZoneSize_Level = new Vector2(gnomeZoneCollider_Level.bounds.size.x, gnomeZoneCollider_Level.bounds.size.y);
        fishermanGnomeZoneSize_Level = new Vector2(fishermanGnomeZoneCollider_Level.bounds.size.x, fishermanGnomeZoneCollider_Level.bounds.size.y);
        smallGnomeZoneSize_Level = new Vector2(smallGnomeZoneCollider_Level.bounds.size.x, smallGnomeZoneCollider_Level.bounds.size.y);
    }
}
