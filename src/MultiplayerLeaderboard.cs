/*
 * Fills a leaderboard table once, when the component wakes. The user list is switched to the daily
 * top first, and then one row prefab loaded from Resources is instantiated for each line and
 * parented under textTable. The rows go in this order: the first three places, a "..." spacer, up
 * to two entries ranked above the player, the player's own row in red, and up to two entries
 * ranked below. Inside each row, the child Text components are matched by the names "Nick",
 * "Levels" and "Score" and filled in. SetParent appends each row as the last child, so the order
 * of the blocks below is the order of the rows under textTable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Parent that receives every row. It must be assigned in the Inspector before Awake, because
    /// LoadKey runs there and uses it for every row.
    /// </summary>
    public GameObject textTable;

    private void Awake()
    {
        // Runs once per component instance. Calling LoadKey again would append a second full set
        // of rows, because nothing clears textTable first.
        LoadKey();
    }

    private void Update()
    {
    }

    /// <summary>
    /// The list is indexed from worst to best, so index i shows as rank count - i. With count = 100,
    /// users[99] is rank 1. The code requires at least 100 entries; a neighbour row whose index
    /// falls outside the list, above rank 1 or below the last place, is left out.
    /// </summary>
    public void LoadKey()
    {
        // Called before currentUsers and the player position are read on the next lines. Whatever
        // this changes in Users.Instance therefore takes effect before the list and the index are
        // captured.
        Multiplayer.Users.Instance.ChangeTop(Multiplayer.Users.Period.DAY);
        // Ranks come from this fixed number, not from users.Count. For example, cur = 57 gives the
        // player rank 100 - 57 = 43.
        int count = 100;
        var users = Multiplayer.Users.Instance.currentUsers;
        // Index of the player in the same worst-to-best list. Every neighbour row below is an
        // offset from it.
        int cur = Multiplayer.Users.Instance.GetCurrentPositionRealPlayer();
        // The red row shows these static values rather than users[cur], so its name, level and
        // score come from here.
        string nickRealUser = Multiplayer.Users.NickNameRealUser;
        int scoreRealUser = Multiplayer.Users.ScoreRealUser;
        int levelRealUser = Multiplayer.Users.LevelRealUser;

        // Looks the prefab up by name under a Resources folder. The "as GameObject" cast yields
        // null if the asset is missing or is not a GameObject.
        GameObject originalResource0 = Resources.Load("LineLeaderBoard") as GameObject;
        GameObject resource0 = Object.Instantiate(originalResource0);
        if (originalResource0 != null)
        {
            // This sets the scale on the loaded asset itself as well as on the new instance.
            originalResource0.transform.localScale = Vector3.one;
            resource0.transform.localScale = Vector3.one;
            // Collects Text components on the row root and its active children. The default
            // overload skips inactive ones.
            Text[] texts00 = resource0.GetComponentsInChildren<Text>();

            foreach (var item in texts00)
            {
                Debug.Log("item" + item);
                Debug.Log("name:" + item.name);

                // Names must match exactly. A Text with any other name keeps whatever the prefab
                // holds.
                if (item.name == "Nick")
                {
                    // Rank 1 is users[count - 1], which is users[99]. The rich-text color tag
                    // needs the Text component to have rich text enabled for the tag to be
                    // interpreted instead of shown.
                    item.text = "<color=\"lime\">1." + users[count - 1].name + "</color>";
                }

                if (item.name == "Levels")
                {
                    item.text = "<color=\"lime\">" + users[count - 1].level + "</color>";
                }

                if (item.name == "Score")
                {
                    item.text = "<color=\"lime\">" + users[count - 1].score + "</color>";
                }

                // The chained assignment resets both the Text and the whole row to unit scale on
                // every pass.
                item.transform.localScale = resource0.transform.localScale = Vector3.one;
            }
            // SetParent(Transform) keeps the world position, rotation and scale, so the local
            // values may change to match the parent after this call.
            resource0.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        GameObject originalResource = Resources.Load("LineLeaderBoard") as GameObject;
        GameObject resource = Object.Instantiate(originalResource);
        if (originalResource != null)
        {
            originalResource.transform.localScale = Vector3.one;
            resource.transform.localScale = Vector3.one;
            Text[] texts = resource.GetComponentsInChildren<Text>();

            foreach (var item in texts)
            {
                Debug.Log("item" + item);
                Debug.Log("name:" + item.name);

                if (item.name == "Nick")
                {
                    // Rank 2 is users[98], shown in yellow.
                    item.text = "<color=\"yellow\">2." + users[count - 2].name + "</color>";
                }

                if (item.name == "Levels")
                {
                    item.text = "<color=\"yellow\">" + users[count - 2].level + "</color>";
                }

                if (item.name == "Score")
                {
                    item.text = "<color=\"yellow\">" + users[count - 2].score + "</color>";
                }

                item.transform.localScale = resource.transform.localScale = Vector3.one;
            }
            resource.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        GameObject originalResource2 = Resources.Load("LineLeaderBoard") as GameObject;
        GameObject resource2 = Object.Instantiate(originalResource);
        if (originalResource2 != null)
        {
            originalResource2.transform.localScale = Vector3.one;
            resource2.transform.localScale = Vector3.one;
            Text[] texts2 = resource2.GetComponentsInChildren<Text>();

            foreach (var item in texts2)
            {
                Debug.Log("item" + item);
                Debug.Log("name:" + item.name);

                if (item.name == "Nick")
                {
                    // Rank 3 is users[97], shown without a colour tag.
                    item.text = "3." + users[count - 3].name;
                }

                if (item.name == "Levels")
                {
                    item.text = users[count - 3].level.ToString();
                }

                if (item.name == "Score")
                {
                    item.text = users[count - 3].score.ToString();
                }

                item.transform.localScale = resource2.transform.localScale = Vector3.one;
            }
            resource2.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        //
        // point "..."
        //

        GameObject originalResource3 = Resources.Load("LineLeaderBoard") as GameObject;
        // The spacer row has "..." in Nick and empty Levels and Score. It sits between the first
        // three places and the player's neighbourhood.
        GameObject resource3 = Object.Instantiate(originalResource3);
        if (originalResource3 != null)
        {
            originalResource3.transform.localScale = Vector3.one;
            resource3.transform.localScale = Vector3.one;
            Text[] texts3 = resource3.GetComponentsInChildren<Text>();

            foreach (var item in texts3)
            {
                Debug.Log("item" + item);
                Debug.Log("name:" + item.name);

                if (item.name == "Nick")
                {
                    item.text = "...";
                }

                if (item.name == "Levels")
                {
                    item.text = string.Empty;
                }

                if (item.name == "Score")
                {
                    item.text = string.Empty;
                }

                item.transform.localScale = resource3.transform.localScale = Vector3.one;
            }
            resource3.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        // This is the entry two places better than the player, at rank count - cur - 2. With cur =
        // 57 it reads users[59] and shows rank 41. The row is skipped when that index is past the
        // end, which happens when the player is at rank 1 or 2. For a player in the first few
        // places, these rows can repeat entries already shown in the first three.
        if (cur + 2 < users.Count)
        {
            GameObject originalResource4 = Resources.Load("LineLeaderBoard") as GameObject;
            GameObject resource4 = Object.Instantiate(originalResource4);
            if (originalResource4 != null)
            {
                originalResource4.transform.localScale = Vector3.one;
                resource4.transform.localScale = Vector3.one;
                Text[] texts4 = resource4.GetComponentsInChildren<Text>();

                foreach (var item in texts4)
                {
                    Debug.Log("item" + item);
                    Debug.Log("name:" + item.name);

                    if (item.name == "Nick")
                    {
                        item.text = (count - cur - 2) + "." + users[cur + 2].name;
                    }

                    if (item.name == "Levels")
                    {
                        item.text = users[cur + 2].level.ToString();
                    }

                    if (item.name == "Score")
                    {
                        item.text = users[cur + 2].score.ToString();
                    }

                    item.transform.localScale = resource4.transform.localScale = Vector3.one;
                }
                resource4.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // This is the entry one place better, at rank count - cur - 1. With cur = 57 it reads
        // users[58] and shows rank 42. The row is skipped when the player is rank 1.
        if (cur + 1 < users.Count)
        {
            GameObject originalResource5 = Resources.Load("LineLeaderBoard") as GameObject;
            GameObject resource5 = Object.Instantiate(originalResource5);
            if (originalResource5 != null)
            {
                originalResource5.transform.localScale = Vector3.one;
                resource5.transform.localScale = Vector3.one;
                Text[] texts5 = resource5.GetComponentsInChildren<Text>();

                foreach (var item in texts5)
                {
                    Debug.Log("item" + item);
                    Debug.Log("name:" + item.name);

                    if (item.name == "Nick")
                    {
                        item.text = (count - cur - 1) + "." + users[cur + 1].name;
                    }

                    if (item.name == "Levels")
                    {
                        item.text = users[cur + 1].level.ToString();
                    }

                    if (item.name == "Score")
                    {
                        item.text = users[cur + 1].score.ToString();
                    }

                    item.transform.localScale = resource5.transform.localScale = Vector3.one;
                }
                resource5.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // The player's row is added whenever the prefab loads, with no range check. It comes after
        // the better neighbours and before the worse ones.
        GameObject originalResource6 = Resources.Load("LineLeaderBoard") as GameObject;
        GameObject resource6 = Object.Instantiate(originalResource6);
        if (originalResource6 != null)
        {
            originalResource6.transform.localScale = Vector3.one;
            resource6.transform.localScale = Vector3.one;
            Text[] texts6 = resource6.GetComponentsInChildren<Text>();

            foreach (var item in texts6)
            {
                Debug.Log("item" + item);
                Debug.Log("name:" + item.name);

                if (item.name == "Nick")
                {
                    // The player's rank is count - cur, shown in red between the neighbours above
                    // and below.
                    item.text = "<color=\"red\">" + (count - cur) + "." + nickRealUser + "</color>";
                }

                if (item.name == "Levels")
                {
                    item.text = "<color=\"red\">" + levelRealUser + "</color>";
                }

                if (item.name == "Score")
                {
                    item.text = "<color=\"red\">" + scoreRealUser + "</color>";
                }

                item.transform.localScale = resource6.transform.localScale = Vector3.one;
            }
            resource6.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        // This is the entry one place worse, at rank count - cur + 1. With cur = 57 it reads
        // users[56] and shows rank 44. The row is skipped when cur is 0, that is, when the player
        // is at index 0, the worst end of the list.
        if (cur - 1 >= 0)
        {
            GameObject originalResource7 = Resources.Load("LineLeaderBoard") as GameObject;
            GameObject resource7 = Object.Instantiate(originalResource7);
            if (originalResource7 != null)
            {
                originalResource7.transform.localScale = Vector3.one;
                resource7.transform.localScale = Vector3.one;
                Text[] texts7 = resource7.GetComponentsInChildren<Text>();

                foreach (var item in texts7)
                {
                    Debug.Log("item" + item);
                    Debug.Log("name:" + item.name);

                    if (item.name == "Nick")
                    {
                        item.text = (count - cur + 1) + "." + users[cur - 1].name;
                    }

                    if (item.name == "Levels")
                    {
                        item.text = users[cur - 1].level.ToString();
                    }

                    if (item.name == "Score")
                    {
                        item.text = users[cur - 1].score.ToString();
                    }

                    item.transform.localScale = resource7.transform.localScale = Vector3.one;
                }
                resource7.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // This is the entry two places worse, at rank count - cur + 2. With cur = 57 it reads
        // users[55] and shows rank 45. The row needs cur to be at least 2.
        if (cur - 2 >= 0)
        {
            GameObject originalResource8 = Resources.Load("LineLeaderBoard") as GameObject;
            GameObject resource8 = Object.Instantiate(originalResource8);
            if (originalResource8 != null)
            {
                originalResource8.transform.localScale = Vector3.one;
                resource8.transform.localScale = Vector3.one;
                Text[] texts8 = resource8.GetComponentsInChildren<Text>();

                foreach (var item in texts8)
                {
                    Debug.Log("item" + item);
                    Debug.Log("name:" + item.name);

                    if (item.name == "Nick")
                    {
                         item.text = (count - cur + 2) + "." + users[cur - 2].name;
                    }

                    if (item.name == "Levels")
                    {
                        item.text = users[cur - 2].level.ToString();
                    }

                    if (item.name == "Score")
                    {
                        item.text = users[cur - 2].score.ToString();
                    }

                    item.transform.localScale = resource8.transform.localScale = Vector3.one;
                }
                resource8.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // This walks the children of this component's own GameObject, not textTable, and resets
        // their local scale to one.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Returns a string of spaces whose length is count * 2.379, truncated toward zero by the int
    /// cast. For example, count = 10 gives 23.79, so 23 spaces. A zero or negative count skips the
    /// loop and returns an empty string.
    /// </summary>
    private string GenSeparator(int count)
    {
        count = (int)(count * 2.379);
        string result = string.Empty;
        for (int i = 0; i < count; i++)
        {
            // Each pass builds a new string, so the cost grows with the square of the length.
            result += " ";
        }
        return result;
    }
}
