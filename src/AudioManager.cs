/*
 * Keeps one AudioManager alive across scene loads and plays one-shot clips through a single shared
 * AudioSource. Both play methods first give that source a random pitch between 0.9 and 1.1 and a
 * volume between 0.95 and 1.05, so repeated clips vary slightly.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource audioSource;

    public AudioClip finalObesityGnomeWalk;
    public AudioClip buySound;
    public AudioClip cantBuySound;
    public AudioClip shopMouseOverSound;
    public AudioClip mouseHoverSound;
    public AudioClip mouseClickSound;
    public AudioClip shotgunEquipSound;
    public AudioClip shotgunShotSound;
    public AudioClip earRingSound;
    public AudioClip mortarExplosion;
    public AudioClip selectSound;
    public AudioClip shotgunNoAmmoSound;
    public AudioClip[] gnomeHitSounds;
    public AudioClip[] gnomeKillSounds;
    public AudioClip[] coinSplashSounds;
    public AudioClip[] coinCollectSounds;

    private void Awake()
    {
        // The first instance survives scene loads, and any copy that a later scene brings along
        // destroys itself, so instance keeps pointing at the first one.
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
    public void PlayRandomSound(AudioClip[] clips)
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length - 1
        // and callers need at least one clip.
        AudioClip clip = clips[Random.Range(0, clips.Length)];

        audioSource.pitch = Random.Range(0.9f, 1.1f);
        audioSource.volume = Random.Range(0.95f, 1.05f);
        
        audioSource.PlayOneShot(clip);
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.pitch = Random.Range(0.9f, 1.1f);
        audioSource.volume = Random.Range(0.95f, 1.05f);

        audioSource.PlayOneShot(clip);
    }
}
