/*
 * A gnome that sidesteps hits until the last one. Start loads its climbing speed, falling gravity,
 * required hits (2 by default) and coin drop from Config_GnomeParameters, then adds its drop
 * coins. After the base handling, a hit counts only when the gnome is not already dodging. The
 * final hit drops coins and kicks it out. Any earlier hit plays Dodge, pauses the fall slightly
 * longer than the clip, and slides the gnome sideways.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CunningGnome : Gnome
{
    private bool isDodging;

    [SerializeField] private float dodgeDistance;
    [SerializeField] private int positionUpdatesInDodge;
    [SerializeField] private AnimationClip dodgeClip;


    private void Start()
    {
        climbingSpeed = Config_GnomeParameters.CunningGnome_ClimbingSpeed;
        fallingGravityScale = Config_GnomeParameters.CunningGnome_FallingGravityScale;
        requiredHits = Config_GnomeParameters.CunningGnome_RequiredHitAmount;
        moneyDropAmount = Config_GnomeParameters.CunningGnome_MoneyDropAmount;

        AddDropCoins();
    }

    protected override void Hit()
    {
        base.Hit();

        if (!isHit)
        {
            if (!isDodging)
            {
                // Hits that land during a dodge are ignored, so a quick double click counts only
                // once.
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
                    isDodging = true;
                    animator.Play("Dodge");
                    float dodgeLength = dodgeClip.length; 
                    StartCoroutine(StopFall(dodgeLength + 0.3f));
                    StartCoroutine(Dodging(dodgeLength));
                }
            }
        }
    }

    private IEnumerator Dodging(float dodgeLength)
    {
        // The dodge is split into even steps; a distance of 2 over 4 updates in a 0.8 s clip moves
        // 0.5 every 0.2 s.
        float secondsPerUpdate = dodgeLength / positionUpdatesInDodge;
        float distancePerUpdate = dodgeDistance / positionUpdatesInDodge;

        // Random.Range(0, 2) returns 0 or 1, so left and right are equally likely.
        if (Random.Range(0, 2) == 1)
        {
            distancePerUpdate = -distancePerUpdate;
        }
        for (int i = 0; i < positionUpdatesInDodge; i++)
        {
            transform.Translate(Vector3.right * distancePerUpdate);
            yield return new WaitForSeconds(secondsPerUpdate);
        }

        isDodging = false;
    }
}
