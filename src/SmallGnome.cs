using UnityEngine;

public class SmallGnome : Gnome
{
    Catapult catapultScript;

    // Start is called before the first frame update
    void Start()
    {
        // Set the Small Gnome Config Values
        fallingGravityScale = Config_GnomeParameters.SmallGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.SmallGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.SmallGnome_MoneyDropAmount;

        // Needs moneyDropAmount set first.
        AddDropCoins();
    }

    protected override void Hit()
    {
        base.Hit();

        // Add Hit
        if (!isHit)
        {
            hitCount++;

            // isHit is set before the rest so later hits do nothing and the gnome is counted off
            // only once.
            if (hitCount >= requiredHits)
            {
                isHit = true;
                UpdateHitableGnomeAmount();
                DropCoins();
                KickedOutAnimation();
            }
        }
    }    
}
