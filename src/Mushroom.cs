/*
 * Clickable mushroom on a floating gnome. A click disables its collider so it reacts once and lets
 * the gnome's hits count. It also multiplies the gnome's falling gravity by five (1 becomes 5),
 * pauses the fall for 0.2 seconds and plays the kick-out animation. SetUpMushroom later makes it
 * dynamic, throws it upward with that raised gravity and destroys it after 0.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    [SerializeField] private FloatingGnome floatingGnome;
    private Rigidbody2D mushroomRigidbody;
    private Collider2D mushroomCollider;

    public bool isMushroomHit;

    // Start is called before the first frame update
    void Start()
    {
        mushroomRigidbody = GetComponent<Rigidbody2D>();
        mushroomCollider = GetComponentInChildren<Collider2D>();
    }

    private void OnMouseDown()
    {
        AudioManager.instance.PlayRandomSound(AudioManager.instance.gnomeHitSounds);

        mushroomCollider.enabled = false;

        floatingGnome.isMushroomHit = true;
        floatingGnome.fallingGravityScale = floatingGnome.fallingGravityScale * 5f;
        StartCoroutine(floatingGnome.StopFall(0.2f));

        floatingGnome.animator.Play("MushroomKickedOut");
    }

    public void SetUpMushroom()
    {
        mushroomRigidbody.bodyType = RigidbodyType2D.Dynamic;
        mushroomRigidbody.gravityScale = floatingGnome.fallingGravityScale;
        mushroomRigidbody.AddForceY(50, ForceMode2D.Impulse);

        StartCoroutine(DestroyMushroom());
    }

    private IEnumerator DestroyMushroom()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
