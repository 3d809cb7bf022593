using System;
using UnityEngine;

/// <summary>
/// Matrix of relations between NPCFraction values, indexed [a, b] by the enum's integer value and
/// kept row by row in a flat array, since a two-dimensional array is not serialized.
/// </summary>
public class FractionMap : ScriptableObject {

    static FractionMap instance;
    public int[] fractions;

    FractionMap() {
    }

    public static FractionMap Instance {
        get {
            if (instance == null) {
                instance = Resources.Load<FractionMap>("FractionMap");
            }

            if (instance == null) {
                instance = ScriptableObject.CreateInstance<FractionMap>();
            }

            // The matrix is reset to zeros whenever the enum's member count changes, so stored
            // relations are lost after adding or removing a faction.
            int n = Enum.GetNames(typeof(NPCFraction)).Length;

            if (instance.fractions == null || instance.fractions.Length != n * n) {
                instance.fractions = new int[n * n];
            }

            return instance;
        }
    }

    void Awake() {
    }

    public int GetRelation(NPCFraction a, NPCFraction b) {
        // Order matters: [a, b] and [b, a] are separate cells, so a relation can differ by
        // direction.
        return fractions[(int)a * Enum.GetNames(typeof(NPCFraction)).Length + (int)b];
    }

    public void SetRelation(NPCFraction a, NPCFraction b, int relation) {
        fractions[(int)a * Enum.GetNames(typeof(NPCFraction)).Length + (int)b] = relation;
    }

}
