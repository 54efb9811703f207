/*
 * Runs a clickable shop item. A subclass's Awake fills the name, price, description and owned
 * count, and Start caches components and hides a non-rebuyable item that is already owned.
 * Hovering animates the item, shows its text and points the shopkeeper arm at it. A click buys the
 * item when it is affordable, then slides it away and destroys it after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    [HideInInspector] public string itemName;
    [HideInInspector] public float itemPrice;
    [HideInInspector] public string itemDescription;

    /// <summary>
    /// Holds the count owned when Awake ran; an int is copied, so later purchases do not change it.
    /// </summary>
    [HideInInspector] public int itemAmount;

    [HideInInspector] public Animator animator;

    /// <summary>
    /// When false, RemoveFromShop hides the item once at least one is owned.
    /// </summary>
    [SerializeField] bool isRebuyable = true;

    [SerializeField] Vector3 boughtItemMovePosition = new Vector3(0, -8, 0);
    [SerializeField] float boughtItemMoveSpeed = 5f;
    [HideInInspector] bool isBought;
    Collider2D[] itemCollider;

    ShopkeeperArm shopkeeperArmScript;

    public ItemManager.ItemType itemType;


    void Start()
    {
        animator = this.GetComponent<Animator>();
        itemCollider = this.GetComponentsInChildren<Collider2D>();
        shopkeeperArmScript = FindAnyObjectByType<ShopkeeperArm>();

        // Runs after the subclass Awake has set itemAmount, so the check sees the owned count.
        RemoveFromShop();
    }

    public void RemoveFromShop()
    {
        if (!isRebuyable && itemAmount > 0)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OnMouseEnter()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.shopMouseOverSound);

        animator.SetBool("isMouseOver", true);

        shopkeeperArmScript.PointArm(this.gameObject);

        UIManager.instance.UpdateShopText(itemName, itemPrice, itemDescription);
        UIManager.instance.SetShopTextActive(true);

        UIManager.instance.shopAnimator.Play("ShowText");
    }

    public void OnMouseExit()
    {
        animator.SetBool("isMouseOver", false);

        shopkeeperArmScript.PointArm(null);

        UIManager.instance.shopAnimator.Play("HideText");
    }

    public void OnMouseDown()
    {
        // Exact money is enough: a price of 5 with money 5 buys the item and leaves 0.
        if (itemPrice <= GameManager.instance.money)
        {
            BuyItem();
        }
        else
        {
            animator.Play("CantBuy");

            AudioManager.instance.PlaySound(AudioManager.instance.cantBuySound);
        }
    }

    void BuyItem()
    {
        ItemManager.instance.AddItem(itemType);

        GameManager.instance.AddMoney(-itemPrice);

        AudioManager.instance.PlaySound(AudioManager.instance.buySound);

        // Turning off every collider, including one on this object, stops further hover and click
        // messages while the item slides away.
        foreach (Collider2D collider in itemCollider)
        {
            collider.enabled = false;
        }

        isBought = true;

        StartCoroutine(DestroyItem(2f));
    }

    // Update is called once per frame
    void Update()
    {
        if (isBought)
        {
            transform.position = Vector3.Lerp(transform.position, boughtItemMovePosition, Time.deltaTime * boughtItemMoveSpeed);
        }
    }

    IEnumerator DestroyItem(float time)
    {
        yield return new WaitForSeconds(time);

        Destroy(this.gameObject);
    }
}
