/*
 * Holds house health as static values shared game-wide, starting at maxHealth (100); Mortar lowers
 * it.
 */
using UnityEngine;

public class House : MonoBehaviour
{
    public static int maxHealth = 100;
    public static int health = maxHealth;
}
