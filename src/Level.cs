// Level: one mission's setup in the level scene, what LevelManager loads and checks for completion.
using UnityEngine;

/// <summary>
/// Where the player starts, the level's own objects, and what is left to do: the enemies and the objective.
/// </summary>
[System.Serializable]
public class Level
{
    public Transform Player_Postion;
    public GameObject Level_Object;
    public int No_of_Enemies;
    public bool Objective_Completed;
}
