/// <summary>
///  Achievement enumeration
/// </summary>
public enum Achievement
{
    /// <summary>
    /// None sits at -1 so that BronzeStar, the first real achievement, takes the value 0.
    /// </summary>
    None = -1,

    BronzeStar,
    SilverStar,
    GoldStar,
    WorldTraveler,
    TotalDancer,
    BronzeClass,
    SilverClass,
    GoldClass,
    MellatroFan,
    MellatroLover,
    MellatroAfficionado,
    MellatroExpert,
    MellatroPro,
    MellatroMaster,
    MellatroHeat,
    MellatroFire,
    MellatroInferno,

    /// <summary>
    /// Count is not an achievement; its value equals the 17 real entries above it.
    /// </summary>
    Count
}
