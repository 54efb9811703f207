/*
 * An item that fires one shell per click, but only while the Shot animation is not already
 * playing; with no shells left, a click plays the empty sound instead. ReplaceGnomes kills every
 * Gnome under GnomeManager's falling container.
 */
using UnityEngine;

public class Shotgun : Item
{
    protected override void OnClick()
    {
        // Checking layer 0 for the Shot state blocks a new shot until the current one has
        // finished.
        if (!UIManager.instance.shotGunAnimator.GetCurrentAnimatorStateInfo(0).IsName("Shot") && ItemManager.instance.shotgunShellAmount > 0)
        {
            InputManager.instance.SelectItem(ItemManager.ItemType.Shotgun);
            UIManager.instance.shotGunAnimator.Play("Shot");
            ItemManager.instance.RemoveItem(ItemManager.ItemType.ShotgunShell);
        }
        else if(ItemManager.instance.shotgunShellAmount <= 0)
        {
            AudioManager.instance.PlaySound(AudioManager.instance.shotgunNoAmmoSound);
        }
    }

    public void ReplaceGnomes()
    {
        foreach (Transform child in GnomeManager.instance.gnomeFallingContainer.transform)
        {
            child.gameObject.GetComponent<Gnome>().Kill();
        }
    }

    protected override void UpdateItemSelectedUI()
    {
        UIManager.instance.ItemSelected(UIManager.instance.shotgun, isSelected);
    }
}
