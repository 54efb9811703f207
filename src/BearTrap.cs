/*
 * Previews and places bear traps while the trap item is selected. Each selected frame, Update
 * spawns one preview trap if ItemManager still reports traps in stock, then keeps it at the item's
 * x plus offsetX and offsetY above the top of groundCollider. A click places the preview only when
 * BearTrapPlaced.CanPlace reports no overlapping trap. The trap is then moved under a shared
 * container, one trap leaves stock, and the selection is toggled through InputManager. Deselecting
 * destroys any unplaced preview.
 */
using UnityEngine;

public class BearTrap : Item
{
    [SerializeField] private GameObject bearTrapPrefab;
    public Collider2D groundCollider;
    [SerializeField] private float offsetY;
    [SerializeField] private float offsetX;

    private bool isInstantiated;
    public GameObject bearTrap;
    public GameObject bearTrapContainer;


    protected override void UpdateItemSelectedUI()
    {
        UIManager.instance.ItemSelected(UIManager.instance.bearTrap, isSelected);
    }

    protected override void OnClick()
    {
        if (isInstantiated && bearTrap.GetComponent<BearTrapPlaced>().CanPlace())
        {
            if (bearTrapContainer == null)
            {
                bearTrapContainer = new GameObject("BearTrapContainer");
            }
            // Playing "Empty State" ends the Placing/CantPlace tint. Setting isPlaced makes
            // BearTrapPlaced stop tracking trap overlaps and start reacting to falling gnomes.
            bearTrap.GetComponent<Animator>().Play("Empty State");
            bearTrap.GetComponent<BearTrapPlaced>().isPlaced = true;
            bearTrap.transform.parent = bearTrapContainer.transform;
            // Clearing the reference keeps BeforeDeactivate from destroying the trap that was just
            // placed.
            bearTrap = null;

            ItemManager.instance.RemoveItem(ItemManager.ItemType.BearTrap);
            InputManager.instance.SelectItem(ItemManager.ItemType.BearTrap);
        }
    }

    protected override void BeforeDeactivate()
    {
        if (isInstantiated)
        {
            if (bearTrap != null)
            {
                Destroy(bearTrap);
            }
            isInstantiated = false;
        }
    }

    protected override void Update()
    {
        base.Update();
        if (isSelected)
        {
            // This is recomputed every selected frame so the preview follows the item; with the
            // ground top at 1.0 and offsetY 0.2, the trap sits at y = 1.2.
            Vector3 position = new Vector3(transform.position.x + offsetX, groundCollider.bounds.max.y + offsetY, 0);
            if (ItemManager.instance.bearTrapAmount > 0)
            {
                if (!isInstantiated)
                {
                    bearTrap = Instantiate(bearTrapPrefab, position, Quaternion.identity);
                    isInstantiated = true;
                }
                else
                {
                    bearTrap.transform.position = position;
                }
            }
        }
    }
}
