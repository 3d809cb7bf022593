/*
 * Waits for the player to touch this point, then turns on the fire quest's indicators and hides
 * itself. A coroutine looks up the player transform once a second until found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireStartPoint : MonoBehaviour
{

    public FireQuestHelper fireQuestHelper;
    private Transform player;
    private Coroutine corutineFindPlayer;

    void Start()
    {
        corutineFindPlayer = StartCoroutine("FindPlayer");
    }

    void OnDisable()
    {
        StopCoroutine(corutineFindPlayer);
    }

    IEnumerator FindPlayer()
    {
        while (true)
        {
            if (player == null)
            {
				CharParameters p = FindObjectOfType<CharParameters> ();
				if (p)
                	player = FindObjectOfType<CharParameters>().transform;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Compares the collider's root, so any child collider of the player counts.
        if (player == col.transform.root && enabled)
        {
            fireQuestHelper.SetActiveIndicators();
            gameObject.SetActive(false);
        }
    }
}
