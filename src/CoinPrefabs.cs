/*
 * Pairs a coin prefab with a value that GnomeManager.OnValidate overwrites from the prefab.
 */
using UnityEngine;

[System.Serializable]
public class CoinPrefabs
{
    #region Variables
    public GameObject coinPrefab;

    public float coinValue;
    #endregion
}
