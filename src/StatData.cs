/*
 * Holds the game's balance numbers as public fields of a singleton with no methods, so every use
 * is a read elsewhere, as ScoreObjectControl reads MapSize_X and MapSize_Y through
 * Singleton<StatData>.instance. Inside FlightStats, eight-entry arrays go by skill level 0 to 7
 * and four-entry arrays by grade 0 to 3, so changing how many levels or grades exist means
 * resizing the matching arrays in all six entries. The gaps in LevelUp_EXP rise by 5 each level:
 * 10, 15, 20, 25, up to 225 between the last two entries.
 */
using UnityEngine;

/// <summary>
/// The game's balance data. FlightStats holds one FlightStat per plane type, by
/// mFlightType_Category: 0 supply (heal), 1 laser, 2 summon, 3 shield, 4 dash, 5 boom. Skill
/// arrays give the value at each of the 8 skill levels, UP_ arrays the bonus of each of the 4
/// grades, SpecialShot arrays the special skill's value per grade and Sub_ the summoned planes'.
/// </summary>
public class StatData : Singleton<StatData>
{
    /// <summary>
    /// These four are single values rather than per-type tables, so a change here reaches every
    /// plane that reads them. The per-type MoveSpeed arrays hold factors from 0.9 to 1.45, and
    /// MissileRegen factors from 1.1 down to 0.65, beside these absolute bases.
    /// </summary>
    public float BulletSpeed = 18f;
    public float FlightTurnSpeed = 3f;
    public float Flight_BaseAttackCoolTime = 0.6f;
    public float Flight_BaseMoveSpeed = 6f;

    /// <summary>
    /// ScoreObjectControl spreads respawned objects over ±(MapSize/2 − 2) on each axis, so 300
    /// gives −148 to 148, two units inside each edge. X and Y are read separately, so the map can
    /// be made wider than it is tall.
    /// </summary>
    public float MapSize_X = 300f;
    public float MapSize_Y = 300f;

    /// <summary>
    /// Percent of the experience kept on a continue.
    /// </summary>
    public int Continue_Contain_EXPRate = 70;

    /// <summary>
    /// Total experience to reach level index + 1, for the 45 levels.
    /// </summary>
    public int[] LevelUp_EXP =
    {
        0, 10, 25, 45, 70, 100, 135, 175, 220, 270, 325, 385, 450, 520, 595,
        675, 760, 850, 945, 1045, 1150, 1260, 1375, 1495, 1620, 1750, 1885, 2025, 2170, 2320,
        2475, 2635, 2800, 2970, 3145, 3325, 3510, 3700, 3895, 4095, 4300, 4510, 4725, 4945, 5170
    };

    /// <summary>
    /// Entry order is the plane type: the index is mFlightType_Category, so reordering entries
    /// swaps stats between types. Each entry sets only the special-skill fields its skill uses:
    /// supply, summon and shield set SpecialShot, laser sets SpecialShot_Time, dash sets
    /// SpecialShot_Damage and SpecialShot_Time, and boom sets SpecialShot_Damage and
    /// SpecialShot_Range. Only summon sets the Sub_ fields. A type that reads a field its entry
    /// leaves unset gets whatever FlightStat declares by default.
    /// </summary>
    public FlightStat[] FlightStats =
    {
        // 0 supply: balanced; the special skill heals SpecialShot HP.
        new FlightStat
        {
            // Within a table each level adds a fixed step: here MissileDamage goes from 10 to 31
            // in steps of 3, and MaxHP from 100 to 240 in steps of 20, so level index 4 lists 180
            // in MaxHP and grade 2 lists 60 in UP_MaxHP. SpecialRegen falls by 2 per level, 25 to
            // 11 here, and UP_SpecialRegen runs from 0 to −3, so higher levels and grades both
            // give smaller values. Grade 0 is 0 in every UP_ array of every type. Types differ
            // mainly in range, such as MaxHP 85 to 190 for laser against 130 to 305 for shield.
            MissileDamage = new int[] { 10, 13, 16, 19, 22, 25, 28, 31 },
            BodyDamage = new int[] { 20, 25, 30, 35, 40, 45, 50, 55 },
            MaxHP = new int[] { 100, 120, 140, 160, 180, 200, 220, 240 },
            HPRegen = new int[] { 6, 8, 10, 12, 14, 16, 18, 20 },
            MissileRegen = new float[] { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f },
            MoveSpeed = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f },
            Critical = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            SpecialRegen = new float[] { 25f, 23f, 21f, 19f, 17f, 15f, 13f, 11f },
            UP_MissileDamage = new int[] { 0, 3, 6, 9 },
            UP_BodyDamage = new int[] { 0, 5, 10, 15 },
            UP_MaxHP = new int[] { 0, 30, 60, 90 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot = new int[] { 40, 60, 80, 100 }
        },
        // 1 laser: strong shots, frail; the laser fires after the charge and lasts SpecialShot_Time.
        new FlightStat
        {
            MissileDamage = new int[] { 12, 16, 20, 24, 28, 32, 36, 40 },
            BodyDamage = new int[] { 15, 20, 25, 30, 35, 40, 45, 50 },
            MaxHP = new int[] { 85, 100, 115, 130, 145, 160, 175, 190 },
            HPRegen = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            MissileRegen = new float[] { 1.1f, 1.05f, 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f },
            MoveSpeed = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f },
            Critical = new int[] { 8, 10, 12, 14, 16, 18, 20, 22 },
            SpecialRegen = new float[] { 30f, 28f, 26f, 24f, 22f, 20f, 18f, 16f },
            UP_MissileDamage = new int[] { 0, 4, 8, 12 },
            UP_BodyDamage = new int[] { 0, 5, 10, 15 },
            UP_MaxHP = new int[] { 0, 25, 50, 75 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot_Time = new float[] { 1.5f, 1.75f, 2f, 2.25f }
        },
        // 2 summon: weaker shots; SpecialShot planes fight beside it with the Sub_ stats.
        new FlightStat
        {
            Sub_MissileDamage = 15,
            Sub_BodyDamage = 30,
            Sub_MaxHP = 120,
            Sub_HPRegen = 5,
            Sub_MissileRegen = 1f,
            Sub_TurnSpeed = 1f,
            Sub_Critical = 15,
            MissileDamage = new int[] { 8, 10, 12, 14, 16, 18, 20, 22 },
            BodyDamage = new int[] { 20, 25, 30, 35, 40, 45, 50, 55 },
            MaxHP = new int[] { 100, 120, 140, 160, 180, 200, 220, 240 },
            HPRegen = new int[] { 6, 8, 10, 12, 14, 16, 18, 20 },
            MissileRegen = new float[] { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f },
            MoveSpeed = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f },
            Critical = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            SpecialRegen = new float[] { 30f, 28f, 26f, 24f, 22f, 20f, 18f, 16f },
            UP_MissileDamage = new int[] { 0, 2, 4, 6 },
            UP_BodyDamage = new int[] { 0, 5, 10, 15 },
            UP_MaxHP = new int[] { 0, 30, 60, 90 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot = new int[] { 1, 2, 3, 4 }
        },
        // 3 shield: sturdy and slow; the shield takes SpecialShot damage before the plane does.
        new FlightStat
        {
            MissileDamage = new int[] { 9, 12, 15, 18, 21, 24, 27, 30 },
            BodyDamage = new int[] { 25, 30, 35, 40, 45, 50, 55, 60 },
            MaxHP = new int[] { 130, 155, 180, 205, 230, 255, 280, 305 },
            HPRegen = new int[] { 8, 10, 12, 14, 16, 18, 20, 22 },
            MissileRegen = new float[] { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f },
            MoveSpeed = new float[] { 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f },
            Critical = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            SpecialRegen = new float[] { 30f, 28f, 26f, 24f, 22f, 20f, 18f, 16f },
            UP_MissileDamage = new int[] { 0, 3, 6, 9 },
            UP_BodyDamage = new int[] { 0, 5, 10, 15 },
            UP_MaxHP = new int[] { 0, 40, 80, 120 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot = new int[] { 60, 80, 100, 120 }
        },
        // 4 dash: fast and hard-hitting in a ram; the dash lasts SpecialShot_Time.
        new FlightStat
        {
            MissileDamage = new int[] { 10, 13, 16, 19, 22, 25, 28, 31 },
            BodyDamage = new int[] { 30, 36, 42, 48, 54, 60, 66, 72 },
            MaxHP = new int[] { 90, 108, 126, 144, 162, 180, 198, 216 },
            HPRegen = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            MissileRegen = new float[] { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f },
            MoveSpeed = new float[] { 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.45f },
            Critical = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            SpecialRegen = new float[] { 20f, 18f, 16f, 14f, 12f, 10f, 8f, 6f },
            UP_MissileDamage = new int[] { 0, 3, 6, 9 },
            UP_BodyDamage = new int[] { 0, 6, 12, 18 },
            UP_MaxHP = new int[] { 0, 25, 50, 75 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot_Damage = new int[] { 100, 130, 160, 190 },
            SpecialShot_Time = new float[] { 0.4f, 0.5f, 0.6f, 0.7f }
        },
        // 5 boom: the blast hits everything around it for SpecialShot_Damage.
        new FlightStat
        {
            MissileDamage = new int[] { 10, 13, 16, 19, 22, 25, 28, 31 },
            BodyDamage = new int[] { 25, 30, 35, 40, 45, 50, 55, 60 },
            MaxHP = new int[] { 100, 120, 140, 160, 180, 200, 220, 240 },
            HPRegen = new int[] { 6, 8, 10, 12, 14, 16, 18, 20 },
            MissileRegen = new float[] { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f },
            MoveSpeed = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f },
            Critical = new int[] { 5, 7, 9, 11, 13, 15, 17, 19 },
            SpecialRegen = new float[] { 30f, 28f, 26f, 24f, 22f, 20f, 18f, 16f },
            UP_MissileDamage = new int[] { 0, 3, 6, 9 },
            UP_BodyDamage = new int[] { 0, 5, 10, 15 },
            UP_MaxHP = new int[] { 0, 30, 60, 90 },
            UP_HPRegen = new int[] { 0, 2, 4, 6 },
            UP_MissileRegen = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_MoveSpeed = new float[] { 0f, 0.05f, 0.1f, 0.15f },
            UP_Critical = new int[] { 0, 2, 4, 6 },
            UP_SpecialRegen = new float[] { 0f, -1f, -2f, -3f },
            SpecialShot_Damage = new int[] { 60, 90, 120, 150 },
            SpecialShot_Range = new int[] { 6, 7, 8, 9 }
        }
    };
}
