/*
 * Shared behaviour for every gnome kind: a four-state machine in which each state shows its own
 * child object, and Update moves the gnome down while standing and up while climbing. Trigger
 * zones drive the changes to Climbing and Falling, and a falling gnome that touches the ground
 * loses the round. Clicks and area hits only land while falling and go to the virtual Hit, which
 * subclasses use to count hits. Coins are planned by AddDropCoins and spawned by DropCoins, and
 * each kill or finished knock-out lowers GnomeManager's hitable gnome count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for all gnome kinds. Awake sets the walk speed; subclasses set the other speeds, hits and
/// coin value in Start.
/// </summary>
public class Gnome : MonoBehaviour
{
    public enum GnomeState
    {
        TopView,
        Standing,
        Climbing,
        Falling
    }

    [HideInInspector] public GnomeManager.GnomeType gnomeType;
    [HideInInspector] public GnomeState gnomeState;

    public GameObject gnomeTopView;
    public GameObject gnomeStanding;
    public GameObject gnomeClimbing;
    public GameObject gnomeFalling;

    [HideInInspector] public float walkSpeed;
    [HideInInspector] public float climbingSpeed;
    [HideInInspector] public float fallingGravityScale;
    [HideInInspector] public float moneyDropAmount;

    [HideInInspector] public Rigidbody2D gnomeRigidbody;
    [HideInInspector] public Animator animator;
    private Collider2D gnomeCollider;

    [HideInInspector] public int requiredHits;
    [HideInInspector] public int hitCount;
    [HideInInspector] public bool isHit;
    public bool canWalk = true;

    [HideInInspector] public GameObject hitObject;

    private GameObject gnomeExplosionPrefab;

    /// <summary>
    /// Coin prefabs planned by AddDropCoins; DropCoins spawns one coin per entry.
    /// </summary>
    public List<GameObject> dropCoins = new List<GameObject>();
    public float coinSpawnRange = 0.5f;
    public float dropForce = 3f;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        gnomeRigidbody = gameObject.GetComponent<Rigidbody2D>();
        // The explosion prefab comes from GnomeManager, so its instance must exist before any
        // gnome wakes.
        gnomeExplosionPrefab = GnomeManager.instance.gnomeExplosionPrefab;
        // Set here, as subclasses declare their own Start, which hides a Start of this class.
        walkSpeed = Config_GnomeParameters.GnomeWalkSpeed;
    }

    protected virtual void Hit()
    {
        // The base hit only plays a random hit sound; subclasses add the counting after calling
        // it.
        AudioManager.instance.PlayRandomSound(AudioManager.instance.gnomeHitSounds);
    }

    public void Kill()
    {
        // Kill skips hit counting and removes the gnome at once, leaving an explosion in its
        // place.
        isHit = true;
        UpdateHitableGnomeAmount();
        AudioManager.instance.PlayRandomSound(AudioManager.instance.gnomeKillSounds);

        if(moneyDropAmount > 0f)
        {
            DropCoins();
        }

        Instantiate(gnomeExplosionPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    public void AddDropCoins()
    {
        if (moneyDropAmount > 0f)
        {
            List<int> coinValues = new List<int>();
            List<GameObject> coinPrefabs = new List<GameObject>();

            // Works in hundredths as integers so sums compare exactly: with moneyDropAmount 1.5
            // and coin values 1 and 0.5, the target is 150 and the values are 100 and 50.
            int dropAmount = Mathf.FloorToInt(moneyDropAmount * 100);
            int usableCoinValue = 0;

            foreach(CoinPrefabs coin in GnomeManager.instance.coinPrefabs)
            {
                coinValues.Add(Mathf.FloorToInt(coin.coinValue * 100));
                coinPrefabs.Add(coin.coinPrefab);
            }

            // At most 100 random draws are made, and a draw is kept only if it does not overshoot.
            // Tracing 150: drawing 100 leaves 50, the pruning below drops the 100 coin, and the
            // next draw of 50 reaches 150 and stops.
            for (int i = 0; i < 100; i++)
            {
                int k = UnityEngine.Random.Range(0, coinValues.Count);

                if (usableCoinValue + coinValues[k] <= dropAmount)
                {
                    usableCoinValue += coinValues[k];
                    dropCoins.Add(coinPrefabs[k]);
                }

                if(usableCoinValue == dropAmount)
                {
                    break;
                }

                int differenceValue = dropAmount - usableCoinValue;

                // Removes every coin value larger than what is still missing, walking backwards so
                // RemoveAt does not shift unvisited entries; both lists shrink together to keep
                // indices paired.
                for (int y = coinValues.Count - 1; y >= 0; y--)
                {
                    if (coinValues[y] > differenceValue)
                    {
                        coinValues.RemoveAt(y);
                        coinPrefabs.RemoveAt(y);
                    }
                }
            }
        }
    }
    
    public void DropCoins()
    {
        AudioManager.instance.PlayRandomSound(AudioManager.instance.coinSplashSounds);

        GameObject coin;

        for(int i = 0; i < dropCoins.Count; i++)
        {
            // Each coin gets a random offset within a square of half-width coinSpawnRange and an
            // impulse of dropForce pointing away from the gnome; a zero offset normalizes to a
            // zero vector and gets no push.
            float randomX = UnityEngine.Random.Range(-coinSpawnRange, coinSpawnRange);
            float randomY = UnityEngine.Random.Range(-coinSpawnRange, coinSpawnRange);
                
            Vector3 coinPosition = new Vector3(transform.position.x + randomX, transform.position.y + randomY, 0f);
            Vector2 explosionDirection = coinPosition - transform.position;
            explosionDirection.Normalize();

            // Coins are parented under GameManager's coinContainer, which the LevelGame state
            // creates.
            coin = Instantiate(dropCoins[i], coinPosition, transform.rotation, GameManager.instance.coinContainer.transform);

            coin.GetComponent<Rigidbody2D>().AddForce(explosionDirection * dropForce, ForceMode2D.Impulse);
        }
    }

    public IEnumerator StopFall(float seconds)
    {
        // Holds the gnome still for the given seconds, then restores fallingGravityScale, so a
        // value changed meanwhile, as Mushroom does, takes effect on release.
        gnomeRigidbody.gravityScale = 0f;
        gnomeRigidbody.linearVelocity = Vector3.zero;

        yield return new WaitForSeconds(seconds);

        gnomeRigidbody.gravityScale = fallingGravityScale;

        gnomeRigidbody.linearVelocityY = -1f; // Start falling Animation
    }
    
    public void KickedOutAnimation()
    {
        // Freezes the gnome in place so the KickedOut animation plays without falling.
        gnomeRigidbody.gravityScale = 0f;
        gnomeRigidbody.linearVelocity = Vector3.zero;
        animator.Play("KickedOut");
    }

    public void KickedOut()
    {
        // With gravity still zero after KickedOutAnimation, the impulse of 50 carries the gnome
        // upward until it is destroyed one second later.
        gnomeRigidbody.AddForceY(50f, ForceMode2D.Impulse);
        StartCoroutine(DestroyGnome(1f));
    }

    private IEnumerator DestroyGnome(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }

    /// <summary>
    /// Counts one gnome off the level; at zero or below the next game state follows after two
    /// seconds, unless a landed gnome has already lost the round.
    /// </summary>
    public void UpdateHitableGnomeAmount()
    {
        GnomeManager.instance.hitableGnomeAmount--;

        if(GnomeManager.instance.hitableGnomeAmount <= 0 && GameManager.instance.gameResult == GameManager.GameResult.None)
        {
            GameManager.instance.NextGameState(2f);
        }
    }

    public void SetGnomeState(GnomeState state)
    {
        gnomeState = state;

        switch(gnomeState)
        {
            case GnomeState.TopView:
                SetGnomeGameObject(GnomeState.TopView);
                break;
            case GnomeState.Standing:
                SetGnomeGameObject(GnomeState.Standing);

                if(canWalk)
                {
                    // A random start point in the walk cycle keeps gnomes from stepping in sync.
                    animator.Play("Walk", 0, UnityEngine.Random.Range(0f, 1f));
                }
                break;
            case GnomeState.Climbing:
                SetGnomeGameObject(GnomeState.Climbing);
                gameObject.transform.parent = GnomeManager.instance.gnomeClimbingContainer.transform;
                animator.Play("Climbing");
                break;
            case GnomeState.Falling:
                SetGnomeGameObject(GnomeState.Falling);
                gameObject.transform.parent = GnomeManager.instance.gnomeFallingContainer.transform;

                // Half of the falling gnomes are mirrored on x, picked by Random.Range(0, 2)
                // returning 1.
                int randomNumber = 1;

                if(UnityEngine.Random.Range(0, 2) == 1)
                {
                    randomNumber = -1;
                }

                gameObject.transform.localScale = new Vector3(randomNumber, 1f, 1f);

                animator.Play("Falling");

                // Falling is the only state that sets gravity here; the amount comes from the
                // subclass Start.
                gnomeRigidbody.gravityScale = fallingGravityScale;
                break;
        }
    }

    protected virtual void OnStepAnimation()
    {

    }

    private void SetGnomeGameObject(GnomeState state)
    {
        // Activates only the child that matches the state and leaves null slots alone, so a gnome
        // kind may lack some views.
        if(gnomeTopView != null)
        {
            if (state == GnomeState.TopView)
            {
                gnomeTopView.SetActive(true);
            }
            else
            {
                gnomeTopView.SetActive(false);
            }
        }

        if (gnomeStanding != null)
        {
            if (state == GnomeState.Standing)
            {
                gnomeStanding.SetActive(true);
            }
            else
            {
                gnomeStanding.SetActive(false);
            }
        }

        if (gnomeClimbing != null)
        {
            if (state == GnomeState.Climbing)
            {
                gnomeClimbing.SetActive(true);
            }
            else
            {
                gnomeClimbing.SetActive(false);
            }
        }

        if(gnomeFalling != null)
        {
            if (state == GnomeState.Falling)
            {
                gnomeFalling.SetActive(true);
            }
            else
            {
                gnomeFalling.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gnomeState == GnomeState.Standing)
        {
            if (canWalk == true)
            {
                // Translate works in local space; walkSpeed and climbingSpeed are units per second
                // through Time.deltaTime.
                transform.Translate(Vector3.down * walkSpeed * Time.deltaTime);
            }
        }
        else if (gnomeState == GnomeState.Climbing)
        {
            transform.Translate(Vector3.up * climbingSpeed * Time.deltaTime);
        }
    }

    private Transform GetClosestClimbingPoint()
    {
        // GetComponentsInChildren also returns the container's own Transform, so it is one of the
        // candidates.
        Transform[] climbingPoints = GameObject.FindGameObjectWithTag("ClimbingPoints").GetComponentsInChildren<Transform>();

        Transform closestPoint = null;
        float minSqrDistance = Mathf.Infinity;

        // Gegnerposition (Vector3)
        Vector3 enemyPos = transform.position;

        // Durch alle Transforms iterieren
        foreach (Transform t in climbingPoints)
        {
            Vector3 diff = t.transform.position - enemyPos;
            float curSqrDist = diff.sqrMagnitude; // quadrierte Distanz (ohne Wurzel)
            if (curSqrDist < minSqrDistance)
            {
                minSqrDistance = curSqrDist;
                closestPoint = t;
            }
        }

        return closestPoint;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering Climbing Zone
        if (collision.CompareTag("ClimbingZone") && gnomeState != GnomeState.Climbing && gnomeState != GnomeState.Falling)
        {
            // The state guard keeps a gnome that is already climbing or falling from snapping back
            // to a climbing point at another climbing zone.
            SetGnomeState(GnomeState.Climbing);
            transform.position = GetClosestClimbingPoint().position;
        }

        if (collision.CompareTag("FallingZone") && gnomeState != GnomeState.Falling)
        {
            SetGnomeState(GnomeState.Falling);
        }

        // Only the first landing while the result is still None sets Lose and ends the level after
        // half a second; later landings see Lose and do nothing.
        if (collision.gameObject.CompareTag("Ground") && gnomeState == GnomeState.Falling && GameManager.instance.gameResult == GameManager.GameResult.None)
        {
            GameManager.instance.gameResult = GameManager.GameResult.Lose;
            GameManager.instance.NextGameState(0.5f);
        }
    }

    public void HitInRadius()
    {
        // Area hits count only against falling gnomes.
        if (gnomeState == GnomeState.Falling)
        {
            Hit();
        }
    }

    public void OnMouseDown()
    {
        // A click hits directly only while the player holds neither boxing gloves nor boots and
        // the gnome is falling.
        if(ItemManager.instance.boxingGlovesAmount == 0 && ItemManager.instance.bootsAmount == 0 && gnomeState == GnomeState.Falling)
        {
            Hit();
        }
    }
}
