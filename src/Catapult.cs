/*
 * Throws the small gnomes listed in smallGnomes into the level in batches of five. Two seconds
 * after Start, if the list has entries, LaunchGnomes waits 4 to 8 seconds and plays the launch
 * animation. It then hides the next five gnomes from currentGnomeLaunchId onward, and after one
 * second drops them around a random x inside fallingZone in the Falling state. It repeats while
 * unlaunched gnomes remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Catapult : MonoBehaviour
{
    [SerializeField] private Collider2D fallingZone;
    [SerializeField] private float fallingGnomeSpawnBoxSize;

    private Animator animator;
    private int currentGnomeLaunchId;

    public List<GameObject> smallGnomes = new();


    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        Invoke(nameof(CheckAndLaunchGnomes), 2);
    }

    private void CheckAndLaunchGnomes()
    {
        if (smallGnomes.Count > 0)
        {
            StartCoroutine(LaunchGnomes());
        }
    }

    private IEnumerator LaunchGnomes()
    {
        yield return new WaitForSeconds(Random.Range(4f, 8f));

        animator.Play("Launch");

        List<GameObject> launchedGnomes = new List<GameObject>();
        // currentGnomeLaunchId advances by five every batch, even past the end of the list; with
        // 12 gnomes the batches take indices 0–4, 5–9 and 10–11.
        for (int i = 0; i < 5; i++)
        {
            if (smallGnomes.Count > currentGnomeLaunchId)
            {
                launchedGnomes.Add(smallGnomes[currentGnomeLaunchId]);
                smallGnomes[currentGnomeLaunchId].SetActive(false);
            }
            currentGnomeLaunchId++;
        }

        yield return new WaitForSeconds(1f);

        // Only one x is drawn per batch, so the five gnomes land together, each jittered by up to
        // fallingGnomeSpawnBoxSize on both axes.
        float x = Random.Range(fallingZone.bounds.min.x, fallingZone.bounds.max.x);
        foreach(var gnome in launchedGnomes)
        {
            float offsetX = Random.Range(-fallingGnomeSpawnBoxSize, fallingGnomeSpawnBoxSize);
            float offsetY = Random.Range(-fallingGnomeSpawnBoxSize, fallingGnomeSpawnBoxSize);

            gnome.transform.position = new Vector3(x + offsetX, fallingZone.transform.position.y + offsetY, 0);
            gnome.SetActive(true);

            gnome.GetComponent<Gnome>().SetGnomeState(Gnome.GnomeState.Falling);
        }

        if (smallGnomes.Count > currentGnomeLaunchId)
        {
            StartCoroutine(LaunchGnomes());
        }
    }
}
