/*
 * Gnome variant that carries a mushroom, and its hits only count after the player has clicked that
 * mushroom, which sets isMushroomHit. Before that, each hit plays the base hit sound and one of
 * two hit animations but adds nothing to hitCount.
 */
using UnityEngine;

public class FloatingGnome : Gnome
{
    [SerializeField] private Mushroom mushroom;
    public bool isMushroomHit;

    // Start is called before the first frame update
    void Start()
    {
        // Set the Floating Gnome Config Values
        climbingSpeed = Config_GnomeParameters.FloatingGnome_ClimbingSpeed;
        fallingGravityScale = Config_GnomeParameters.FloatingGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.FloatingGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.FloatingGnome_MoneyDropAmount;

        AddDropCoins();
    }

    protected override void Hit()
    {
        base.Hit();

        if(isMushroomHit)
        {
            // Add Hit
            if (!isHit)
            {
                hitCount++;

                if (hitCount >= requiredHits)
                {
                    isHit = true;
                    UpdateHitableGnomeAmount();
                    DropCoins();
                    KickedOutAnimation();
                }
            }
        }
        else
        {
            // Random.Range(0, 2) yields 0 or 1, so each animation has an even chance.
            int randomNumber = Random.Range(0, 2);

            if(randomNumber == 1)
            {
                animator.Play("Hit");
            }
            else
            {
                animator.Play("Hit2");
            }
        }
    }

    public void MushroomKickedOut()
    {
        // Hands off to the mushroom, which turns dynamic, is thrown upward and destroys itself
        // half a second later.
        mushroom.SetUpMushroom();
    }
}
