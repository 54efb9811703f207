/*
 * Runs one bear trap through placement and triggering. Until isPlaced is set, it keeps a list of
 * overlapping colliders tagged "Trap" and shows the Placing or CantPlace animation; CanPlace is
 * true only while that list is empty. Once placed, the first falling gnome to touch it snaps it
 * shut and throws it upward. Every falling gnome that enters before EndTrigger's two-second delay
 * has passed is killed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BearTrapPlaced : MonoBehaviour
{
    [SerializeField] private float triggerForce = 50;

    public bool isPlaced;
    private List<Collider2D> collidingTraps = new();
    private bool isTriggered;
    private bool isTriggerEnd; 

    private Animator animator;
    private Rigidbody2D trapRigidbody2D;
    private BoxCollider2D boxCollider;
    private PolygonCollider2D polygonCollider;


    private void Awake()
    {
        animator = GetComponent<Animator>();
        trapRigidbody2D = GetComponent<Rigidbody2D>();
        polygonCollider = GetComponent<PolygonCollider2D>();
        boxCollider = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!isTriggerEnd && isPlaced && col.CompareTag("Gnome_Falling"))
        {
            // Only the first catch plays the closing animation and the launch; gnomes entering
            // later in the window are still killed.
            if (!isTriggered)
            {
                TriggerTrap();
            }
            col.GetComponentInParent<Gnome>().Kill();
        }
        if (!isPlaced && col.CompareTag("Trap"))
        {
            collidingTraps.Add(col);
            ChangeColor();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (!isPlaced && col.CompareTag("Trap"))
        {
            collidingTraps.Remove(col);
            ChangeColor();
        }
    }

    public bool CanPlace()
    {
        if (collidingTraps.Count == 0)
        {
            return true;
        }

        return false;
    }

    private void ChangeColor()
    {
        if (CanPlace())
        {
            animator.Play("Placing");
        }
        else
        {
            animator.Play("CantPlace");
        }
    }

    private void TriggerTrap()
    {
        isTriggered = true;

        animator.Play("Closing");
        // Switching to Dynamic lets the upward impulse of triggerForce (50 by default) actually
        // move the trap.
        trapRigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        trapRigidbody2D.AddForce(Vector2.up * triggerForce, ForceMode2D.Impulse);

        StartCoroutine(EndTrigger());
    }

    private IEnumerator EndTrigger()
    {
        yield return new WaitForSeconds(2);


        // After two seconds the box trigger is swapped for the polygon collider, and isTriggerEnd
        // stops any further kills.
        boxCollider.enabled = false;
        polygonCollider.enabled = true;
        isTriggerEnd = true;
    }
}
