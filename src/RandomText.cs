/*
 * Cycles a Text through localized strings from locKeys every changeTime seconds, starting at a
 * random key, while a looping LeanTween fades its alpha out and back; Stop ends both and restores
 * the colour captured when the cycle began.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RandomText : MonoBehaviour
{
    public string[] locKeys;

    private Text m_Text;
    private LTDescr tween;
    private Color startColor;
    public float changeTime = 3;

    private void Awake()
    {
        m_Text = GetComponent<Text>();
    }

    private void OnEnable()
    {
        if (locKeys.Length == 0)
            return;
        // Enabling again restarts the cycle from a new random key, after the last cycle's fade is
        // cancelled and its start colour restored.
        if (tween != null) Stop();
        StopAllCoroutines();
        StartCoroutine(ChangeText());
    }

    

    IEnumerator ChangeText()
    {
        int index = Random.Range(0, locKeys.Length);
        // Read after OnEnable's Stop has restored the colour, so a restart does not capture a
        // half-faded colour.
        startColor = m_Text.color;
        Color alpha0Color = startColor;
        alpha0Color.a = 0;
        // With changeTime 3: a 1.5 s delay, then a 1.5 s fade to alpha 0 and back, repeating.
        tween = LeanTween.colorText(m_Text.GetComponent<RectTransform>(), alpha0Color, changeTime * 0.5f).
                                setEase(LeanTweenType.easeInBack).setLoopPingPong().setDelay(changeTime*0.5f);
        while (true)
        {
            m_Text.text = XLocalization.Get( locKeys [index]); 

            // Wraps after the last key: with 3 keys starting at 2, the order is 2, 0, 1, 2.
            if (index < locKeys.Length-1)
                index++;
            else
                index = 0;
            yield return new WaitForSeconds(changeTime);
        }
        
    }

    public void Stop()
    {
        StopAllCoroutines();
        if (tween != null)
            LeanTween.cancel(tween.id);
        m_Text.color = startColor;
    }
}
