// Stand-in for iTween, the tween library: only Hash and MoveBy, moving the object in its own
// space each frame by scaled time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>A running MoveBy tween, added to the object it moves.</summary>
public class iTween : MonoBehaviour
{
    private enum LoopType
    {
        None,
        Loop,
        PingPong
    }

    private Vector3 amount;
    private float time = 1f;
    private float delay;
    private bool easeInOutExpo;
    private LoopType loopType;

    /// <summary>Seconds of delay waited so far.</summary>
    [NonSerialized]
    private float waited;

    /// <summary>Progress through the current run, 0 to 1.</summary>
    [NonSerialized]
    private float percent;

    /// <summary>Fraction of amount the object has been moved from its start.</summary>
    [NonSerialized]
    private float applied;

    /// <summary>A ping-pong run going back to the start.</summary>
    [NonSerialized]
    private bool reverse;

    /// <summary>Makes a tween's arguments from name, value, name, value...</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash needs an even number of arguments.");
            return null;
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the object by "x", "y", "z" over "time" seconds (1 when absent) after "delay", on
    /// "easetype" (easeInOutExpo, else linear), with "looptype" none, loop or pingPong; names
    /// in any case.
    /// </summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Hashtable named = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args)
        {
            named[entry.Key.ToString()] = entry.Value;
        }

        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Number(named, "x", 0f), Number(named, "y", 0f), Number(named, "z", 0f));
        tween.time = Number(named, "time", 1f);
        tween.delay = Number(named, "delay", 0f);
        tween.easeInOutExpo = string.Equals(named["easetype"]?.ToString(), "easeInOutExpo", StringComparison.OrdinalIgnoreCase);
        string loop = named["looptype"]?.ToString();
        tween.loopType = string.Equals(loop, "loop", StringComparison.OrdinalIgnoreCase) ? LoopType.Loop
            : string.Equals(loop, "pingPong", StringComparison.OrdinalIgnoreCase) ? LoopType.PingPong
            : LoopType.None;
    }

    private static float Number(Hashtable args, string name, float absent)
    {
        object value = args[name];
        return value == null ? absent : Convert.ToSingle(value);
    }

    private void Update()
    {
        float delta = Time.deltaTime;
        if (waited < delay)
        {
            waited += delta;
            if (waited < delay)
            {
                return;
            }
            delta = waited - delay;
        }

        percent += time > 0f ? delta / time : 1f;
        while (percent >= 1f)
        {
            MoveTo(reverse ? 0f : 1f);
            percent -= 1f;
            switch (loopType)
            {
                case LoopType.None:
                    Destroy(this);
                    return;
                case LoopType.Loop:
                    MoveTo(0f);
                    break;
                case LoopType.PingPong:
                    reverse = !reverse;
                    break;
            }
            if (time <= 0f)
            {
                percent = 0f;
            }
        }
        float eased = Ease(percent);
        MoveTo(reverse ? 1f - eased : eased);
    }

    /// <summary>Moves the object to the given fraction of amount from its start.</summary>
    private void MoveTo(float fraction)
    {
        transform.Translate(amount * (fraction - applied));
        applied = fraction;
    }

    private float Ease(float t)
    {
        if (!easeInOutExpo || t <= 0f || t >= 1f)
        {
            return t;
        }
        return t < 0.5f
            ? Mathf.Pow(2f, 20f * t - 10f) / 2f
            : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
    }
}
