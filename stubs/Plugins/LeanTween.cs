// Stands in for the LeanTween tweening plug-in (colorText tweens, run each frame by a hidden runner).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only colorText tweens on a UI Text exist here. They are kept in reusable slots and stepped by
/// Time.deltaTime, and a ping-pong tween runs until it is cancelled.
/// </summary>
public enum LeanTweenType { linear, easeInBack }

public class LTDescr
{
    internal Text text;
    internal Color from, to;
    internal float time, delay, passed;
    internal bool started, pingPong, backward;
    internal LeanTweenType ease = LeanTweenType.linear;
    public int id { get; internal set; }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            default: return t;
        }
    }

    // Advances the tween; false once it has finished.
    internal bool Advance(float dt)
    {
        if (text == null) return false;
        if (delay > 0f) { delay -= dt; return true; }
        if (!started) { started = true; from = text.color; }
        passed += dt;
        float t = time > 0f ? Mathf.Clamp(passed / time, 0f, 1f) : 1f;
        float e = Mathf.Clamp(Ease(backward ? 1f - t : t), 0f, 1f);
        text.color = new Color(from.r + (to.r - from.r) * e, from.g + (to.g - from.g) * e, from.b + (to.b - from.b) * e, from.a + (to.a - from.a) * e);
        if (t < 1f) return true;
        if (!pingPong) return false;
        passed = 0f;
        backward = !backward;
        return true;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> slots = new List<LTDescr>();
    static LeanTweenRunner runner;
    static int lastId;

    public static LTDescr colorText(RectTransform rectTransform, Color to, float time)
    {
        if (runner == null)
        {
            slots.Clear();
            var go = new GameObject("~LeanTween");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        var d = new LTDescr { text = rectTransform.GetComponent<Text>(), to = to, time = time, id = ++lastId };
        int i = slots.IndexOf(null);
        if (i < 0) { i = slots.Count; slots.Add(null); }
        slots[i] = d;
        return d;
    }

    public static void cancel(int id)
    {
        int i = slots.FindIndex(d => d != null && d.id == id);
        if (i >= 0) slots[i] = null;
    }

    internal static void Step(float dt)
    {
        for (int i = 0; i < slots.Count; i++)
            if (slots[i] != null && !slots[i].Advance(dt)) slots[i] = null;
    }
}

public class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.Step(Time.deltaTime); }
}
