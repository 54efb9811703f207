/*
 * Widens a click's reach on falling gnomes once boxing gloves or boots are owned. UpdateHitRadius
 * sets the circle trigger to hitRadiusAddition, or double that when both items are owned at one
 * each, and scales the visual circle and mask to match. Trigger events track objects tagged
 * "Gnome_Falling", and a left click calls HitInRadius on the Gnome above each one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hit : MonoBehaviour
{
    [SerializeField] private float hitRadiusAddition = 0.75f;
    [SerializeField] private GameObject circle;
    [SerializeField] private GameObject mask;

    public bool hasHitRadius;
    private float hitRadius;
    private CircleCollider2D hitCollider;
    private List<GameObject> gnomes = new();


    private void Awake()
    {
        hitCollider = GetComponent<CircleCollider2D>();
    }

    public void UpdateHitRadius()
    {
        if (ItemManager.instance.boxingGlovesAmount == 1 || ItemManager.instance.bootsAmount == 1)
        {
            hasHitRadius = true;
            gameObject.SetActive(true);
            hitRadius = hitRadiusAddition;
            if (ItemManager.instance.boxingGlovesAmount == 1 && ItemManager.instance.bootsAmount == 1)
            {
                // With the default 0.75, one item gives a radius of 0.75 and both give 1.5. The
                // circle is scaled to the diameter (3.0 for a radius of 1.5), and the mask to 1.95
                // times the radius, just inside the circle's edge.
                hitRadius = hitRadiusAddition * 2;
            }
            hitCollider.radius = hitRadius;
            circle.transform.localScale = new Vector3(hitRadius * 2, hitRadius * 2, 0);
            mask.transform.localScale = new Vector3(hitRadius * 1.95f, hitRadius * 1.95f, 0);
        }
        else
        {
            // This branch only clears the flag; the object's active state is left as it was.
            hasHitRadius = false;
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The loop iterates a copy so that hits which change the tracked set don't break it.
            List<GameObject> gnomeList = new List<GameObject>(gnomes);

            foreach (GameObject gnome in gnomeList)
            {
                gnome.GetComponentInParent<Gnome>().HitInRadius();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Gnome_Falling"))
        {
            gnomes.Add(col.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Gnome_Falling"))
        {
            gnomes.Remove(col.gameObject);
        }
    }
}
