/*
 * A gnome that needs three hits by default, with its settings loaded from Config_GnomeParameters
 * in Start. Each hit short of the required count plays one of two hit animations at random and
 * pauses the fall for 0.3 seconds. The final hit drops coins and plays the kicked-out animation.
 */
using UnityEngine;

public class FatGnome : Gnome
{
    private void Start()
    {
        climbingSpeed = Config_GnomeParameters.FatGnome_ClimbingSpeed;
        fallingGravityScale = Config_GnomeParameters.FatGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.FatGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.FatGnome_MoneyDropAmount;

        AddDropCoins();
    }


    protected override void Hit()
    {
        base.Hit();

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
            else
            {
                if (Random.Range(0, 2) == 1)
                {
                    animator.Play("Hit");
                }
                else
                {
                    animator.Play("Hit2");
                }
                StartCoroutine(StopFall(0.3f));
            }
        }
    }

    /// <summary>
    /// This empty override keeps the fat gnome's steps silent.
    /// </summary>
    protected override void OnStepAnimation()
    {
    }
}
