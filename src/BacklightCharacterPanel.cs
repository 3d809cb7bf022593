/*
 * Makes the charPanel image blink after a level-up. While enabled it listens to
 * AchievementsManager.OnLevelUp; the first event starts a coroutine that moves the image alpha up
 * and down between 0.1 and 1, and StopLevelUp ends the blink and leaves the image fully
 * transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BacklightCharacterPanel : MonoBehaviour
{
    public static BacklightCharacterPanel Instance;
    
    public Image charPanel;

    private Coroutine CurrentCoroutine;

    private float constDelta = 0.06f;
    /// <summary>
    /// Step added to alpha on each physics step; its sign flips at the limits, and it keeps its
    /// last value when a new blink starts.
    /// </summary>
    private float delta = 0.06f;

    private float maxAlpha = 1f;
    private float minAlpha = 0.1f;

    void OnEnable()
    {
        AchievementsManager.OnLevelUp += ChangeLevelUp;
    }

    void OnDisable()
    {
        AchievementsManager.OnLevelUp -= ChangeLevelUp;
        // Disabling stops the blink, so the next level-up starts it again.
        CurrentCoroutine = null;
    }

    void Start()
    {
        Instance = this;
    }

    public void ChangeLevelUp(int level)
    {
        // Only one blink runs at a time, so further level-ups during a blink are ignored; the
        // level value is not used.
        if(CurrentCoroutine == null)
            CurrentCoroutine = StartCoroutine(ChangeAlfa());
    }


    public void StopLevelUp()
    {
        if (CurrentCoroutine != null)
        {
            StopCoroutine(CurrentCoroutine);
            CurrentCoroutine = null;
            charPanel.color = new Color(charPanel.color.r, charPanel.color.g, charPanel.color.b, 0);
        }
    }

    /// <summary>
    /// Adds 500 XP through AchievementsManager.
    /// </summary>
    public void Add500Gold()
    {
        AchievementsManager.AddXP(500);
    }

    IEnumerator ChangeAlfa()
    {
        while (true)
        {
            // Alpha is clamped to 0..1. Example: from 0 with delta 0.06 it climbs 0.06, 0.12 and
            // so on, stops at 1, and delta then turns to -0.06.
            charPanel.color = new Color(charPanel.color.r, charPanel.color.g, charPanel.color.b, Mathf.Clamp(charPanel.color.a + delta, 0, 1));

            if (charPanel.color.a <= minAlpha) delta = constDelta;
            if (charPanel.color.a >= maxAlpha) delta = -1 * constDelta;

            yield return new WaitForFixedUpdate();
        }
    }

    void Update()
    {
    }
}
