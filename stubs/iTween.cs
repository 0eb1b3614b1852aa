// Stand-in for the iTween tween library: each tween lands on its end value at once, with no
// animation over time.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInElastic
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Sets the local scale to "scale", or its x and y to "x" and "y".
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        if (args.Contains("scale"))
            scale = (Vector3)args["scale"];
        else
            scale = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), scale.z);
        target.transform.localScale = scale;
    }

    /// <summary>
    /// Calls the "onupdate" method on "onupdatetarget" with the "to" value.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        ((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], args["to"]);
    }
}
