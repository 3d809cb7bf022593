/*
 * Evaluates y = a·(x+z)^pow + b·x + c for ints or floats.
 */
using UnityEngine;

public class MathUtils
{
   public static int QuadFunc(int a, int b, int c, int x, int z, int pow)
    {
        
        // Computed in float, then truncated: a=2, b=3, c=1, x=1, z=2, pow=2 gives 22.
        int y = (int)(a * Mathf.Pow(x+z, pow) + b * x + c);
        return y;
    }

    public static float QuadFunc(float a, float b, float c, float x, float z, int pow)
    {
        
        float y = a * Mathf.Pow(x + z, pow) + b * x + c;
        return y;
    }
}
