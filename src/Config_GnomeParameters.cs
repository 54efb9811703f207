using UnityEngine;

/// <summary>
/// Per-type tuning that each gnome subclass copies into its own fields in Start (the walk speed in
/// Gnome.Awake). An edit here only affects gnomes whose Start (or Awake) runs afterwards.
/// </summary>
public static class Config_GnomeParameters
{
    public static float GnomeWalkSpeed = 0.1f;

    public static float StandardGnome_ClimbingSpeed = 3;
    public static float FatGnome_ClimbingSpeed = 2;
    public static float CunningGnome_ClimbingSpeed = 4;
    public static float FloatingGnome_ClimbingSpeed = 2.5f;
    public static float FinalObesityGnome_ClimbingSpeed = 1.5f;

    public static float StandardGnome_FallingGravityScale = 0.15f;
    public static float FatGnome_FallingGravityScale = 0.13f;
    public static float CunningGnome_FallingGravityScale = 0.18f;
    public static float FloatingGnome_FallingGravityScale = 0.05f;
    public static float FinalObesityGnome_FallingGravityScale = 0.11f;
    public static float SmallGnome_FallingGravityScale = 0.04f;

    /// <summary>
    /// Number of hits before a gnome counts as knocked out. With a value of 1, the first hit is
    /// final.
    /// </summary>
    public static int StandardGnome_RequiredHitAmount = 1;
    public static int FatGnome_RequiredHitAmount = 3;
    public static int CunningGnome_RequiredHitAmount = 2;
    public static int FloatingGnome_RequiredHitAmount = 1;
    /// <summary>
    /// With 10, nine hits play hit animations and the tenth knocks the gnome out.
    /// </summary>
    public static int FinalObesityGnome_RequiredHitAmount = 10;
    public static int SmallGnome_RequiredHitAmount = 1;

    public static float StandardGnome_MoneyDropAmount = 1.0f;
    public static float FatGnome_MoneyDropAmount = 2.0f;
    public static float CunningGnome_MoneyDropAmount = 1.5f;
    public static float FloatingGnome_MoneyDropAmount = 2.0f;
    public static float FinalObesityGnome_MoneyDropAmount = 3.0f;
    public static float SmallGnome_MoneyDropAmount = 0.1f;
}
