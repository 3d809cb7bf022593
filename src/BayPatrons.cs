/*
 * A click spends 100 balance for 100 patrons; with less than 100 nothing changes.
 */
using UnityEngine;

public class BayPatrons : MonoBehaviour
{
    void Start()
    {

    }

    public void OnClick()
    {
        if (Balance.balance >= 100)
        {
            Balance.balance -= 100;
            PatronsText.patronsCount += 100;
        }
        else
        {
            return;
        }
    }
}
