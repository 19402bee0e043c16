using UnityEngine;
/// <summary>
/// Levelstat class. 
/// </summary>
[System.Serializable]
public class LevelStat
{
    public int levelID { get; set; }
    public float BestTime { get; set; }
}
