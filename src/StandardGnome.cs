/*
 * Plain gnome kind: Start loads its speed, gravity, hit and coin values from the config and plans
 * its coins, and Hit adds one to hitCount after the base sound.
 */
using UnityEngine;

public class StandardGnome : Gnome
{
    // Start is called before the first frame update
    void Start()
    {
        // Set the Standard Gnome Config Values
        climbingSpeed = Config_GnomeParameters.StandardGnome_ClimbingSpeed;
        fallingGravityScale = Config_GnomeParameters.StandardGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.StandardGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.StandardGnome_MoneyDropAmount;

        AddDropCoins();
    }

    protected override void Hit()
    {
        base.Hit();

        // Add Hit
        if (!isHit)
        {
            hitCount++;

            // Reaching requiredHits sets isHit, so the knock-out, coin drop and count-off happen
            // once; with 3 required hits the third hit triggers them.
            if(hitCount >= requiredHits)
            {
                isHit = true;
                UpdateHitableGnomeAmount();
                DropCoins();
                KickedOutAnimation();
            }
        }
    }    
}
