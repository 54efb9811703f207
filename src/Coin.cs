/*
 * Makes a dropped coin collectable. Start puts it on one of three random layers, Coins, Coins2 or
 * Coins3, with sorting orders 6, 5 and 4. PickUp, called from CollectCoin or Magnet, acts only
 * once. It plays a collect sound, disables the collider, credits coinValue to GameManager and
 * destroys the coin one second later. Meanwhile Update eases the coin toward
 * pickedUpCoinMovePosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public float coinValue;
    [SerializeField] private Vector3 pickedUpCoinMovePosition = new Vector3(0, -8, 0);
    [SerializeField] private float boughtItemMoveSpeed = 8;

    private SpriteRenderer coinSpriteRenderer;
    private Collider2D coinCollider;

    private bool isPickedUp;


    private void Start()
    {
        coinSpriteRenderer = GetComponent<SpriteRenderer>();
        coinCollider = GetComponent<Collider2D>();

        int sortingGroupIndex = Random.Range(0, 3);
        if (sortingGroupIndex == 0)
        {
            gameObject.layer = LayerMask.NameToLayer("Coins");
            coinSpriteRenderer.sortingOrder = 6;
        }
        else if (sortingGroupIndex == 1)
        {
            gameObject.layer = LayerMask.NameToLayer("Coins2");
            coinSpriteRenderer.sortingOrder = 5;
        }
        else if (sortingGroupIndex == 2)
        {
            gameObject.layer = LayerMask.NameToLayer("Coins3");
            coinSpriteRenderer.sortingOrder = 4;
        }
    }

    private void Update()
    {
        if (isPickedUp)
        {
            // Lerping by deltaTime times speed covers a fixed share of the remaining gap each
            // frame, so the coin slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, pickedUpCoinMovePosition, Time.deltaTime * boughtItemMoveSpeed);
        }
    }

    private IEnumerator DestroyCoin(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    public void PickUp()
    {
        if (!isPickedUp)
        {
            AudioManager.instance.PlayRandomSound(AudioManager.instance.coinCollectSounds);
            coinCollider.enabled = false;
            GameManager.instance.AddMoney(coinValue);
            StartCoroutine(DestroyCoin(1f));
            isPickedUp = true;
        }
    }
}
