/*
 * Keeps a death count in PlayerPrefs under one key; reads default to 0, and AddDead does a
 * read-then-write increment.
 */
using UnityEngine;

public class DeadController {

    static string _nameCountDeadPrefs = "count_dead_for_game";


    public static int GetCountDead()
    {
        return PlayerPrefs.GetInt(_nameCountDeadPrefs, 0);
    }

    public static void  AddDead()
    {
        SetCountDead(GetCountDead() + 1);
    }

    public static void SetCountDead(int count)
    {
        PlayerPrefs.SetInt(_nameCountDeadPrefs, count);
    }
 
}
