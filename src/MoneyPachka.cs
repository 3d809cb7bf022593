/*
 * A money pickup that removes itself after 20 seconds unless a character stays within 1 unit of it
 * for 2 unbroken seconds. Each frame it finds the nearby character, and the hold timer grows only
 * while that same character stays. When the hold completes, the pickup is destroyed whichever
 * character held it, but only the player's character adds 100 money.
 */
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine;

public class MoneyPachka : MonoBehaviour {
    bool isBlockingMoney = false;
    ThirdPersonUserControl[] characters;
    ThirdPersonUserControl currentCharacter;
    ThirdPersonUserControl lastCurrentCharacter;
    float lastTime;
    float delayTime;
    ThirdPersonUserControl playerThirdPersonUserControl;
    // Use this for initialization
    void Start () {
        playerThirdPersonUserControl = CharParameters.inst.GetComponent<ThirdPersonUserControl>();
        characters = FindObjectsOfType<ThirdPersonUserControl>();
        Destroy(gameObject, 20);
        delayTime = 0;
    }

    // Update is called once per frame
    void Update () {
        lastTime += Time.deltaTime;
        // Rescanning every 2 seconds picks up characters spawned later, while the check below
        // skips destroyed ones.
        if (lastTime >= 2) {
            lastTime = 0;
            characters = FindObjectsOfType<ThirdPersonUserControl>();
        }
        Vector3 pos = transform.position;

        // Found anew each frame, so a character who walks away no longer holds the pickup.
        currentCharacter = null;
        foreach (ThirdPersonUserControl character in characters) {
            // With several characters in range, the last one in the array wins.
            if(character && character.enabled && Vector3.Distance(character.transform.position, pos)<1) {
                currentCharacter = character;

            }
        }

        if (lastCurrentCharacter == currentCharacter && lastCurrentCharacter != null) {
            delayTime += Time.deltaTime;
            if (delayTime >= 2) {
                if (playerThirdPersonUserControl == lastCurrentCharacter) {
                    CharParameters.inst.Money += 100;
                    print("Plyaer Get Money");
                }
                print(lastCurrentCharacter.gameObject.name);

                Destroy(gameObject);
            }
        } else {
            // Switching to another character, or to none, restarts the 2-second hold.
            lastCurrentCharacter = currentCharacter;
            delayTime = 0;
        }
    }
}
