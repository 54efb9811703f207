/*
 * Builds each level's gnome roster and spawns it twice. PrepareLevelGnomes fills
 * gnomesOnLevelPrefabs from a per-level config. SpawnGnomes_TopView places one instance per entry
 * at a random point in its type's zone and records the offset from that zone's center in
 * gnomePositions. SpawnGnomes_Level then reuses those offsets by index, rotated and rescaled into
 * the level zones. The three calls must run in that order for the indices to line up. A single
 * instance persists across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GnomeManager : MonoBehaviour
{
    #region Variables
    public static GnomeManager instance;

    [Header("-Gnome Prefabs-")]
    [SerializeField] GnomePrefabs[] gnomePrefabs;
    public GameObject gnomeExplosionPrefab;

    [Header("-Coin Prefabs-")]
    [SerializeField] public CoinPrefabs[] coinPrefabs;

    public List<GameObject> gnomesOnLevelPrefabs = new List<GameObject>();
    public List<GameObject> gnomesOnLevelGameObjects = new List<GameObject>();
    /// <summary>
    /// Offset of each top-view gnome from its zone's bounds center, at the same index as its prefab
    /// entry.
    /// </summary>
    public List<Vector2> gnomePositions = new List<Vector2>();

    GameObject gnomeContainer;
    GameObject gnomeStandingContainer;
    [HideInInspector] public GameObject gnomeClimbingContainer;
    [HideInInspector] public GameObject gnomeFallingContainer;
    /// <summary>
    /// Extra copies per type in AddGnomesToList; each PrepareLevelGnomes call for a level other
    /// than 1 to 3 raises it by one, and nothing in this class lowers it.
    /// </summary>
    public int addAdditionalGnomes = 0;

    [HideInInspector] public int hitableGnomeAmount = 0;
    #endregion

    #region Enums
    public enum GnomeType
    {
        StandardGnome,
        FatGnome,
        FloatingGnome,
        CunningGnome,
        SmallGnome,
        FishermanGnome,
        FinalObesityGnome
    }
    #endregion

    /// <summary>
    /// Runs in the editor: each entry with a prefab has its coinValue overwritten with the value on
    /// its prefab's Coin component, so edits to the entry's own field do not stick.
    /// </summary>
    void OnValidate()
    {
        foreach (CoinPrefabs coin in coinPrefabs)
        {
            if (coin.coinPrefab == null) continue;
            coin.coinValue = coin.coinPrefab.GetComponent<Coin>().coinValue;
        }
    }

    /// <summary>
    /// The first manager to wake becomes instance and survives scene loads; any later copy destroys
    /// its own GameObject.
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
    /// Clearing all three lists first keeps the new roster's indices from pairing with an earlier
    /// level's offsets or instances. Any level other than 1, 2 or 3 takes the default branch, which
    /// raises addAdditionalGnomes before adding. On the first such call it goes from 0 to 1, so
    /// every type gets one more gnome than Config_LevelN lists.
    /// </summary>
    public void PrepareLevelGnomes()
    {
        gnomesOnLevelPrefabs.Clear();
        gnomePositions.Clear();
        gnomesOnLevelGameObjects.Clear();

        switch (GameManager.instance.currentLevel)
        {
            case 1:
                AddGnomesToList(Config_Level1.Gnomes);
                break;
            case 2:
                AddGnomesToList(Config_Level2.Gnomes);
                break;
            case 3:
                AddGnomesToList(Config_Level3.Gnomes);
                break;
            default:
                {
                    addAdditionalGnomes++;
                    AddGnomesToList(Config_LevelN.Gnomes);
                    break;
                }
        }
    }

    /// <summary>
    /// Every GnomePrefabs element whose type matches a config key adds value + addAdditionalGnomes
    /// copies of its prefab, e.g. {FatGnome: 2} with 1 extra adds three; a key with no matching
    /// element adds nothing.
    /// </summary>
    void AddGnomesToList(Dictionary<GnomeType, int> levelConfigDict)
    {
        foreach (KeyValuePair<GnomeType, int> kvp in levelConfigDict)
        {
            foreach (GnomePrefabs gnomePrefab in gnomePrefabs)
            {
                if (gnomePrefab.gnomeType == kvp.Key)
                {
                    for (int i = 0; i < kvp.Value + addAdditionalGnomes; i++)
                    {
                        gnomesOnLevelPrefabs.Add(gnomePrefab.gnomePrefab);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts only gnomesOnLevelGameObjects, which SpawnGnomes_TopView fills, so it returns 0
    /// before that spawn and ignores level instances.
    /// </summary>
    public int gnomeAmountByType(GnomeType gnomeType)
    {
        int amount = 0;

        foreach (GameObject gnome in gnomesOnLevelGameObjects)
        {
            if (gnome.GetComponent<Gnome>().gnomeType == gnomeType)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Zone data is refreshed first so the colliders and centers belong to the current scene. Small
    /// and fisherman gnomes use their own zones, and all other types use the general one. Each
    /// offset is taken from the zone the gnome was placed in, since SpawnGnomes_Level adds it to
    /// the matching level zone.
    /// </summary>
    public void SpawnGnomes_TopView()
    {
        SpawnZoneManager.instance.GetZoneInfo_TopView();

        gnomeContainer = new GameObject("GnomeContainer");
        foreach (GameObject gnome in gnomesOnLevelPrefabs)
        {
            GameObject _gnome;
            switch (gnome.GetComponent<Gnome>().gnomeType)
            {
                case GnomeType.SmallGnome:
                    _gnome = Instantiate(gnome, RandomPositionZone(SpawnZoneManager.instance.smallGnomeZoneCollider_TopView), Quaternion.identity, gnomeContainer.transform);
                    gnomePositions.Add(_gnome.transform.position - SpawnZoneManager.instance.smallGnomeZonePosition_TopView);
                    gnomesOnLevelGameObjects.Add(_gnome);
                    break;
                case GnomeType.FishermanGnome:
                    _gnome = Instantiate(gnome, RandomPositionZone(SpawnZoneManager.instance.fishermanGnomeZoneCollider_TopView), Quaternion.identity, gnomeContainer.transform);
                    gnomePositions.Add(_gnome.transform.position - SpawnZoneManager.instance.fishermanGnomeZonePosition_TopView);
                    gnomesOnLevelGameObjects.Add(_gnome);
                    break;
                default:
                    _gnome = Instantiate(gnome, RandomPositionZone(SpawnZoneManager.instance.gnomeZoneCollider_TopView), Quaternion.identity, gnomeContainer.transform);
                    gnomePositions.Add(_gnome.transform.position - SpawnZoneManager.instance.gnomeZonePosition_TopView);
                    gnomesOnLevelGameObjects.Add(_gnome);
                    break;
            }
            _gnome.GetComponent<Gnome>().SetGnomeState(Gnome.GnomeState.TopView);
        }
    }

    /// <summary>
    /// Samples uniformly within the collider's world-space axis-aligned bounds rather than its
    /// shape, with z fixed at 0.
    /// </summary>
    Vector3 RandomPositionZone(Collider2D zone)
    {
        return new Vector3(Random.Range(zone.bounds.min.x, zone.bounds.max.x),
            Random.Range(zone.bounds.min.y, zone.bounds.max.y),
            0);
    }

    /// <summary>
    /// Only the level zones are refreshed here; the top-view sizes come from the last
    /// GetZoneInfo_TopView call. Every gnome goes under the standing container.
    /// </summary>
    public void SpawnGnomes_Level()
    {
        SpawnZoneManager.instance.GetZoneInfo_Level();

        gnomeContainer = new GameObject("GnomeContainers");
        gnomeStandingContainer = new GameObject("GnomeStandingContainer");
        gnomeClimbingContainer = new GameObject("GnomeClimbingContainer");
        gnomeFallingContainer = new GameObject("GnomeFallingContainer");

        gnomeStandingContainer.transform.parent = gnomeContainer.transform;
        gnomeClimbingContainer.transform.parent = gnomeContainer.transform;
        gnomeFallingContainer.transform.parent = gnomeContainer.transform;

        // The level is a quarter turn from the top view: a top-view y offset becomes a negated
        // level x, and a top-view x becomes level y. Each ratio therefore divides a level side by
        // the opposite top-view side. Example: top-view size (4, 8) and level size (16, 12) give
        // 16 / 8 = 2 and 12 / 4 = 3.
        float gnomeZoneX = SpawnZoneManager.instance.gnomeZoneSize_Level.x / SpawnZoneManager.instance.gnomeZoneSize_TopView.y;
        float gnomeZoneY = SpawnZoneManager.instance.gnomeZoneSize_Level.y / SpawnZoneManager.instance.gnomeZoneSize_TopView.x;
        float fishermanGnomeZoneX = SpawnZoneManager.instance.fishermanGnomeZoneSize_Level.x / SpawnZoneManager.instance.fishermanGnomeZoneSize_TopView.y;
        float fishermanGnomeZoneY = SpawnZoneManager.instance.fishermanGnomeZoneSize_Level.y / SpawnZoneManager.instance.fishermanGnomeZoneSize_TopView.x;
        float smallGnomeZoneX = SpawnZoneManager.instance.smallGnomeZoneSize_Level.x / SpawnZoneManager.instance.smallGnomeZoneSize_TopView.y;
        float smallGnomeZoneY = SpawnZoneManager.instance.smallGnomeZoneSize_Level.y / SpawnZoneManager.instance.smallGnomeZoneSize_TopView.x;

        hitableGnomeAmount = 0;

        int n = 0;
        foreach (GameObject gnome in gnomesOnLevelPrefabs)
        {
            Gnome gnomeScript = gnome.GetComponent<Gnome>();
            GameObject _gnome;
            int orderNumber;
            Catapult catapultScript = FindAnyObjectByType<Catapult>();

            switch (gnomeScript.gnomeType)
            {
                case GnomeType.FishermanGnome:
                    // With those ratios, offset (1, 2) lands at center + (-4, 3).
                    Vector3 fishermanGnomePos = SpawnZoneManager.instance.fishermanGnomeZonePosition_Level + new Vector3(-(gnomePositions[n].y * fishermanGnomeZoneX), gnomePositions[n].x * fishermanGnomeZoneY, 0);
                    _gnome = Instantiate(gnome, fishermanGnomePos, Quaternion.identity, gnomeStandingContainer.transform);
                    orderNumber = -3;
                    break;
                case GnomeType.SmallGnome:
                    Vector3 smallGnomePos = SpawnZoneManager.instance.smallGnomeZonePosition_Level + new Vector3(-(gnomePositions[n].y * smallGnomeZoneX), gnomePositions[n].x * smallGnomeZoneY, 0);
                    _gnome = Instantiate(gnome, smallGnomePos, Quaternion.identity, gnomeStandingContainer.transform);
                    // Small gnomes sit 60 sorting steps below what their rank alone gives; like
                    // the default case they count as hitable, unlike fishermen.
                    orderNumber =-GnomeOrder()[n] - 60;
                    catapultScript.smallGnomes.Add(_gnome);
                    hitableGnomeAmount += 1;
                    break;
                default:
                    Vector3 gnomePos = SpawnZoneManager.instance.gnomeZonePosition_Level + new Vector3(-(gnomePositions[n].y * gnomeZoneX), gnomePositions[n].x * gnomeZoneY, 0);
                    _gnome = Instantiate(gnome, gnomePos, Quaternion.identity, gnomeStandingContainer.transform);
                    orderNumber = -GnomeOrder()[n];
                    hitableGnomeAmount += 1;
                    break;
            }

            Gnome _gnomeScript = _gnome.GetComponent<Gnome>();
            _gnomeScript.gnomeState = Gnome.GnomeState.Standing;
            _gnomeScript.SetGnomeState(Gnome.GnomeState.Standing);
            _gnomeScript.gnomeStanding.transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = orderNumber;

            n++;
        }
    }

    /// <summary>
    /// Ranks gnomes by top-view x offset, with the smallest getting 5, and returns the ranks in
    /// original index order. Example: x values [3, 1, 2] sort to [1, 2, 3]; rank 5 goes to index 1,
    /// 6 to index 2 and 7 to index 0, giving [7, 5, 6]. Fishermen are ranked too, so the ranks used
    /// by other gnomes can skip numbers.
    /// </summary>
    public List<int> GnomeOrder()
    {
        List<float> realGnomePositions = new List<float>();
        foreach (Vector2 gnomePos in gnomePositions)
        {
            realGnomePositions.Add(gnomePos.x);
        }

        List<float> sortedList = new List<float>(realGnomePositions);
        sortedList.Sort();

        List<int> sortOrderList = new List<int>();
        for (int i = 0; i < realGnomePositions.Count; i++)
        {
            sortOrderList.Add(i + 5);
        }

        List<int> orderedSortOrder = new List<int>(sortOrderList);

        int j = 0;
        foreach (float num in sortedList)
        {
            for (int i = 0; i < realGnomePositions.Count; i++)
            {
                // Each pass stops at the first approximately equal x, so with ties the first index
                // is reassigned and later ones keep i + 5; [1, 1] gives [6, 6].
                if (Mathf.Approximately(realGnomePositions[i], num))
                {
                    orderedSortOrder[i] = sortOrderList[j];
                    break;
                }
            }
            j++;
        }
        return orderedSortOrder;
    }
}
