/*
 * Offers the casino through a dialog when an enabled third-person player controller enters this
 * trigger, and opens CasinoController when the first dialog callback runs. A showing flag blocks
 * repeat prompts until either callback clears it or 30 seconds of frames pass.
 */
using UnityEngine;

/// <summary>
/// This script should be placed on the collision around the object.
/// </summary>
public class CasinoTrigger : MonoBehaviour
{
    private float localTimer;
    private bool stateShowing;

    public string question = "You want to play in the casino ?";

    void Start()
    {
        localTimer = Time.time - 30;
    }

    void Update()
    {
        if (stateShowing)
        {
            // The timer counts only while the prompt is up; e.g. shown at 0, after 30 seconds with
            // no answer the flag clears and the next entry prompts again.
            localTimer += Time.deltaTime;
            if (localTimer >= 30)
            {
                stateShowing = false;
                localTimer = 0;

            }
        }

    }

    void OnTriggerEnter(Collider c)
    {
        if (stateShowing)
            return;

        //if player is on collision then show dialog
        if (c.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() && c.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled)
        {
            stateShowing = true;
            localTimer = 0;
            DialogWindow.Show(XLocalization.Get(question), delegate
            {
                stateShowing = false;
                localTimer = 0;
                CasinoController.Instance.Show();
            }, delegate
            {
                stateShowing = false;
                localTimer = 0;
            });
        }
    }

    void OnTriggerExit(Collider c)
    {
    }
}
