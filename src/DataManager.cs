/*
 * Declares FlightData, a group of parallel stat arrays, and keeps an array of six of them; Start
 * calls SetObjectStat once.
 */
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    #region Class_FlightData
    /// <summary>
    /// Base stat arrays have eight slots and the UP_ arrays have four, except UP_SpecialRegen,
    /// which has eight.
    /// </summary>
    public class FlightData
    {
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
        public float[] UP_SpecialRegen = new float[8];        
    }
    #endregion

    [Header("FLIGHT")]

    public FlightData[] FlightStat = new FlightData[6];


    #region Start
    void Start()
    {
        SetObjectStat();
    }
    #endregion

    #region MissileDamage
    void SetObjectStat()
    {
    }
    #endregion
}
