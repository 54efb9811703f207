/*
 * An item that picks up any coin its trigger touches while selected; a click toggles the selection
 * through InputManager.
 */
using UnityEngine;

public class Magnet : Item
{
    protected override void OnClick()
    {
        InputManager.instance.SelectItem(ItemManager.ItemType.Magnet);
    }

    protected override void UpdateItemSelectedUI()
    {
        UIManager.instance.ItemSelected(UIManager.instance.magnet, isSelected);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (isSelected && col.CompareTag("Coin"))
        {
            col.GetComponent<Coin>().PickUp();
        }
    }
}
