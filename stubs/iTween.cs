// Stand-in of iTween, the tween script, for running the game's scripts here; it is not iTween.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>There is no renderer here, so the position stays.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
    }
}
