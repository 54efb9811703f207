/*
 * On a left click, calls PickUp on every coin under the cursor, using a list of overlapping "Coin"
 * objects kept by the trigger events.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectCoin : MonoBehaviour
{
    private List<GameObject> coins = new();
    

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The loop runs over a copy so the tracked list can change during the pickups without
            // breaking the enumeration.
            List<GameObject> coinList = new List<GameObject>(coins);

            foreach (GameObject coin in coinList)
            {
                coin.GetComponent<Coin>().PickUp();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Coin"))
        {
            coins.Add(col.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Coin"))
        {
            coins.Remove(col.gameObject);
        }
    }
}
