/*
 * Declares a Gnome subtype that adds nothing to the base behavior.
 */
using UnityEngine;

public class FishermanGnome : Gnome
{

}
