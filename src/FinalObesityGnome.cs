/*
 * The heaviest gnome, needing ten hits by default, with its settings loaded from
 * Config_GnomeParameters in Start. Each hit short of the required count plays one of four hit
 * animations and pauses the fall for 0.3 seconds. The final hit drops coins and kicks it out.
 * Every step animation plays a dedicated walking sound.
 */
using UnityEngine;

public class FinalObesityGnome : Gnome
{
    private void Start()
    {
        climbingSpeed = Config_GnomeParameters.FinalObesityGnome_ClimbingSpeed;
        fallingGravityScale = Config_GnomeParameters.FinalObesityGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.FinalObesityGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.FinalObesityGnome_MoneyDropAmount;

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
                // With integer arguments Random.Range excludes the upper bound, so it returns 0 to
                // 3, one value for each hit animation.
                switch (Random.Range(0, 4))
                {
                    case 0:
                        animator.Play("Hit");
                        break;
                    case 1:
                        animator.Play("Hit2");
                        break;
                    case 2:
                        animator.Play("Hit3");
                        break;
                    case 3:
                        animator.Play("Hit4");
                        break;
                    default:
                        break;
                }
                StartCoroutine(StopFall(0.3f));
            }
        }
    }
    protected override void OnStepAnimation()
    {
        AudioManager.instance.PlaySound(AudioManager.instance.finalObesityGnomeWalk);
    }
}
