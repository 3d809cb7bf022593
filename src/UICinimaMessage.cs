/*
 * Drives the offer panel: Setup fills the localized prompt, and a completed rewarded video
 * restores the player's health or stamina as flagged, raises OnViewCinima and destroys the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using UnityStandardAssets.Characters.ThirdPerson;

public class UICinimaMessage : MonoBehaviour
{
    public UnityEvent OnViewCinima;

    public bool restoreHealth;
    public bool restoreStamina;
    public Text questionText;

    public void Setup(string text)
    {
        questionText.text = XLocalization.Get (text);
        MediatorUnityAnalytics.OfferRewardedVideo();
    }

    public void OnClickExit()
    {
        GameObject.Destroy(gameObject);
    }


    public void OnClickWatchAdButton()
    {
        // The callback order applies the reward before listeners run and destroys the panel last.
        AdsManager.Instance.ShowRewardedVideo(() => { OnRewardWatchAdButton(); OnViewCinima.Invoke(); OnClickExit(); });
    }

    private void OnRewardWatchAdButton()
    {
        ThirdPersonCharacter tpc = CharParameters.inst.GetComponent<ThirdPersonCharacter>();
        CharLife cl = CharParameters.inst.GetComponent<CharLife>();

        // Nothing is restored unless the player has both components.
        if (cl != null && tpc != null)
        {
            if (restoreHealth)
                cl.RestoreHealth();
            if (restoreStamina)
                tpc.staminaParam = tpc.staminaMaxParam;
        }
    }

}
