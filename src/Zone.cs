/*
 * Marks a zone with a gnome zone type and whether it belongs to the top view or to the level.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
    public enum ZoneType
    {
        GnomeZone,
        FishermanGnomeZone,
        SmallGnomeZone
    }
    public ZoneType zoneType;
    public enum ZonePosType
    {
        TopView,
        Level
    }
    public ZonePosType zonePosType;
}
