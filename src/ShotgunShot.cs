/*
 * Parameterless hooks that forward to InputManager.ShotgunShot or play the shot, ear-ring and
 * equip sounds through AudioManager.
 */
using UnityEngine;

public class ShotgunShot : MonoBehaviour
{
    public void ReplaceGnomes()
    {
        InputManager.instance.ShotgunShot();
    }

    public void ShotSound()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.shotgunShotSound);
    }

    public void FlashSound()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.earRingSound);
    }

    public void EquipSound()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.shotgunEquipSound);
    }
}
