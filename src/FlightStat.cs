/// <summary>
/// Holds one flight category's stat tables, which SetStat reads from StatData.FlightStats. The
/// eight-entry arrays are indexed by that stat's skill level, and the four-entry UP_ and
/// SpecialShot arrays by grade 0 to 3. The Sub_ values are copied unchanged into the summoned
/// subflight fields for category 2.
/// </summary>
public class FlightStat : Singleton<FlightStat>
{
    public int Sub_MissileDamage;
    public int Sub_BodyDamage;
    public int Sub_MaxHP;
    public int Sub_HPRegen;
    public float Sub_MissileRegen;
    public float Sub_TurnSpeed;
    public int Sub_Critical;
    public int[] MissileDamage = new int[8];
    public int[] BodyDamage = new int[8];
    public int[] MaxHP = new int[8];
    public int[] HPRegen = new int[8];
    public float[] MissileRegen = new float[8];
    public float[] MoveSpeed = new float[8];
    public int[] Critical = new int[8];
    public float[] SpecialRegen = new float[8];

    public int[] UP_MissileDamage = new int[4];
    public int[] UP_BodyDamage = new int[4];
    public int[] UP_MaxHP = new int[4];
    public int[] UP_HPRegen = new int[4];
    public float[] UP_MissileRegen = new float[4];
    public float[] UP_MoveSpeed = new float[4];
    public int[] UP_Critical = new int[4];
    public float[] UP_SpecialRegen = new float[4];

    public int[] SpecialShot = new int[4];
    public int[] SpecialShot_Damage = new int[4];
    public int[] SpecialShot_Range = new int[4];
    public float[] SpecialShot_Time = new float[4];

}
