/*
 * Makes an NPC walk after the player while the player is active and within maxFollowRadius. A
 * coroutine polls distance and sets stageNPC, and Update reads that stage each frame to drive
 * ThirdPersonCharacter.Move, stopping within 1.5 units. The character starts disabled and is
 * switched on the first time the player comes in range; listeners are told when the NPC targets or
 * loses the player.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.Events;

public class FollowToPlayerNPC : MonoBehaviour
{
    public enum STAGE
    {
        NONE,
        FOLLOW,
        LOST
    }

    [System.Serializable]
    public class EventTargetPlayer : UnityEvent<GameObject> { };

    /// <summary>
    /// Both events fire only when inspector-assigned listeners exist, because
    /// GetPersistentEventCount does not count listeners added with AddListener.
    /// </summary>
    public EventTargetPlayer OnTargetToMainPlayer;
    public EventTargetPlayer OnLostTargetToMainPlayer;

    AICharacter ai;
    public float startFollowRadius = 4;
    public float maxFollowRadius = 10;

    Transform player;
    Transform m_transform;
    ThirdPersonCharacter tpc;

    public STAGE stageNPC;
    Coroutine followCoruntine;

    void Awake()
    {

        ai = GetComponent<AICharacter>();
        m_transform = transform;
        tpc = GetComponent<ThirdPersonCharacter>();
    }

    void Start()
    {
        // Starts inert; the coroutine enables the character once the player is first in range.
        tpc.SetIsStandable(false);
        tpc.enabled = false;
        ai.enabled = false;
        player = CharParameters.inst.transform;

        followCoruntine = StartCoroutine("FollowCorutine");
    }

    void OnDestroy()
    {
        if (followCoruntine!=null)
            StopCoroutine(followCoruntine);
        if (tpc)
            tpc.Move(Vector3.zero, false, false);
    }


    void Update()
    {
        if (!player)
            player = FindObjectOfType<CharParameters>().transform;

        if (!player.gameObject.activeSelf)
        {
            tpc.Move(Vector3.zero, false, false);
            return;
        }

        if (stageNPC == STAGE.FOLLOW)
        {

            Vector3 playerPosition = player.position;

            if (Vector3.Distance(transform.position, playerPosition) <= 1.5f)
            {
                tpc.Move(Vector3.zero, false, false);
                return;
            }

            Vector3 dirPlayer = playerPosition - transform.position;
            // Zeroing y keeps the NPC moving on the ground plane.
            dirPlayer.y = 0;

            // A large height gap can pass the 1.5 check yet leave under 1 unit horizontally; e.g.
            // player 2 up and 0.5 across gives distance about 2.06, so the NPC moves at half speed
            // (vector times 1, then halved).
            if (dirPlayer.magnitude<1)
                tpc.Move(dirPlayer.normalized * 1/2, false, false);
            else
                tpc.Move(dirPlayer.normalized * 1, false, false);

        }
        else
            tpc.Move(Vector3.zero, false, false);
    }

    IEnumerator FollowCorutine()
    {
        while (true)
        {
            // Resets to NONE each pass; with no yield before the in-range branch sets FOLLOW
            // again, Update keeps seeing FOLLOW while the player stays in range and sees NONE once
            // the player is inactive or out of range.
            if (stageNPC != STAGE.NONE)
                stageNPC = STAGE.NONE;

            if (!player)
                player = FindObjectOfType<CharParameters>().transform;

            if (player)
            {

                if (!player.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(1);
                    continue;
                }

                if (Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
                {
                    // Runs once: after the character is enabled, later passes skip this block.
                    if (!tpc.enabled)
                    {
                        Ray ray = new Ray(player.position, (m_transform.position - player.position));
                        Vector3 positionAroundPlayer = ray.GetPoint(1.5f);

                        tpc.SetIsStandable(true);
                        tpc.enabled = true;
                        if (OnTargetToMainPlayer != null && OnTargetToMainPlayer.GetPersistentEventCount() > 0)
                            OnTargetToMainPlayer.Invoke(gameObject);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(1);
                    continue;
                }


                if (!player)
                    player = FindObjectOfType<CharParameters>().transform;

                bool isActive = false;

                if (player != null && player.gameObject.activeSelf)
                    isActive = true;

                if (isActive && Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
                {

                    if (stageNPC != STAGE.FOLLOW)
                    {
                        stageNPC = STAGE.FOLLOW;
                    }

                    // Re-checks every half second while following, against one second when
                    // waiting.
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                else
                {
                    if (OnLostTargetToMainPlayer != null && OnLostTargetToMainPlayer.GetPersistentEventCount() > 0)
                        OnLostTargetToMainPlayer.Invoke(gameObject);
                }

            }


            // Reached after the lost event; the target event is raised again if the player is back
            // in range, and the next pass starts over.
            if (stageNPC != STAGE.LOST)
                stageNPC = STAGE.LOST;

            if (!player)
                player = FindObjectOfType<CharParameters>().transform;

            if (!player || !player.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(1);
                continue;
            }

            if (Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
            {
                if (OnTargetToMainPlayer != null && OnTargetToMainPlayer.GetPersistentEventCount() > 0)
                    OnTargetToMainPlayer.Invoke(gameObject);
            }
            else
            {
                yield return new WaitForSeconds(1);
                continue;
            }


            yield return new WaitForSeconds(1);
        }

    }

    void OnDrawGizmos()
    {
        // Green marks startFollowRadius, which only this drawing uses; red marks maxFollowRadius,
        // the range the coroutine checks.
        Gizmos.color = new Color(0, 1, 0, 1);
        Gizmos.DrawWireSphere(transform.position, startFollowRadius);
        Gizmos.color = new Color(1, 0, 0, 1);
        Gizmos.DrawWireSphere(transform.position, maxFollowRadius);
    }
}
