/*
 * Drives the VK session for one screen: login, fetching the current user and four random friends,
 * and joining or checking two groups. Start, and each new token, calls startWorkingWithVk, which
 * sends three independent requests through VkApi. Each reply arrives in its own callback, which
 * parses the MiniJSON output and fills UserManager or FriendManager objects found in the scene. It
 * then downloads their photos through the Downloader on the VkApi object. The memberships found by
 * GetGroupsUser are written to the VkIntegration flags, which JoinGroup and JoinPlatformGroup read
 * to decide whether to offer a join.
 */
using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class VkIntegrationController : MonoBehaviour
{
    public VkApi vkapi;
    public Downloader d;
    public VkSettings sets;
    public List<VKUser> friends = new List<VKUser>();
    /// <summary>
    /// After each user reply it holds exactly one user: the one for the token that was current.
    /// </summary>
    public List<VKUser> currentUser = new List<VKUser>();

    void Start()
    {

        sets = VkApi.VkSetts;


        vkapi = VkApi.VkApiInstance;
        // The Downloader must sit on the same GameObject as VkApi; otherwise d is null when the
        // photo downloads run.
        d = vkapi.gameObject.GetComponent<Downloader>();

        if (vkapi.IsUserLoggedIn)
        {

            startWorkingWithVk();
        }


    }

    public void startWorkingWithVk()
    {
        // When TokenValidFor reports under 120 (60 * 2), a new login starts. The three requests
        // below are still sent right away with the current token, without waiting for that login.
        if (VKToken.TokenValidFor() < (60 * 2))
        {
            Login();
        }

        GetUserInfo();
        Get4FriendsDataFromVk();
        GetGroupsUser();
    }

    #region Public Methods

    public bool IsUserLoggedIn()
    {
        // vkapi is null until Start has run, so the same lookups as in Start are done here when
        // they are needed.
        if (vkapi == null)
        {

            sets = VkApi.VkSetts;

            vkapi = VkApi.VkApiInstance;
            d = vkapi.gameObject.GetComponent<Downloader>();
        }
        return vkapi.IsUserLoggedIn;
    }

    public void GetUserInfo()
    {

        VkApi vkapi = VkApi.VkApiInstance;
        VKRequest vkrequest = new VKRequest();
        // Asks for one user, by the token's user_id, with photo_200 added so OnGetUserInfo has a
        // photo URL.
        vkrequest.url = "users.get?user_ids=" + VkApi.CurrentToken.user_id + "&fields=photo_200";
        vkrequest.CallBackFunction = OnGetUserInfo;
        vkapi.Call(vkrequest);
    }


    public void JoinGroup()
    {
        string idGroupGame = VkIntegration.Instance.IdGroupGame;

        System.Action joinGroupAction = null;

        // When the stored flag says the user is already a member, joinGroupAction stays null and
        // the window gets no join action; the page-opening action is passed in either case.
        if (!VkIntegration.Instance.IsGameComunitySubscribe)
            joinGroupAction = delegate
               {
                   JoinGroupById(idGroupGame);
               };

        VkJoinGroupWindow.Show(XLocalization.Get("VK_game_group"), delegate
        {
            Application.OpenURL(string.Format("http://vk.com/club{0}", idGroupGame));
        },
            joinGroupAction
        );
    }

    public void JoinPlatformGroup()
    {
        string idGroupPlatform = VkIntegration.Instance.IdGroupPlatform;

        System.Action joinGroupAction = null;

        // Same as JoinGroup, but uses IdGroupPlatform and the IsVKGameSubscribe flag.
        if (!VkIntegration.Instance.IsVKGameSubscribe)
            joinGroupAction = delegate
            {
                JoinGroupById(idGroupPlatform);
            };

        VkJoinGroupWindow.Show(XLocalization.Get("VK_group_gamevk"), delegate
        {
            Application.OpenURL(string.Format("http://vk.com/club{0}", idGroupPlatform));
        },
            joinGroupAction
        );
    }

    public void JoinGroupById(string idGroup)
    {
        VkApi vkapi = VkApi.VkApiInstance;

        VKRequest vkrequest = new VKRequest();
        // The reply goes to onJoinGroup, which refreshes the subscription flags after a success.
        vkrequest.url = string.Format("groups.join?group_id={0}", idGroup);
        vkrequest.CallBackFunction = onJoinGroup;

        vkapi.Call(vkrequest);
    }

    public void Invite()
    {
        string idFriend = "100000001";
        Invite(idFriend);
    }

    public void Invite(string idFriend)
    {
        // The request is built and sent only inside the first delegate given to DialogWindow.Show.
        DialogWindow.Show(XLocalization.Get("VK_you_sure"),
                  delegate
                  {

                      string text = XLocalization.Get(VkIntegration.Instance.TextInvite);
                      VkApi vkapi = VkApi.VkApiInstance;

                      VKRequest vkrequest = new VKRequest();
                      // TextInvite is passed through XLocalization as a key; the localized text is
                      // escaped so that spaces and symbols survive in the query string.
                      vkrequest.url = string.Format("apps.sendRequest?user_id={0}&text={1}&type=invite", idFriend, Uri.EscapeDataString(text));

                      vkrequest.CallBackFunction = OnInvite;

                      vkapi.Call(vkrequest);
                  },
                  null);

    }

    #endregion

    #region Private Methods

    private void OnInvite(VKRequest arg1)
    {
        // Both outcomes show an alert; only the logged output differs: the error message or the
        // raw response.
        if (arg1.error != null)
        {
            AlertWindow.Show(XLocalization.Get("VK_failed_title"));
            Debug.Log(arg1.error.error_msg);

        }
        else
        {
            AlertWindow.Show(XLocalization.Get("VK_success_invite"));

            Debug.Log(arg1.response);
        }
    }

    private void onJoinGroup(VKRequest arg1)
    {
        if (arg1.error != null)
        {
            AlertWindow.Show(XLocalization.Get("VK_failed_title"));
            Debug.Log(arg1.error.fullJson);


        }
        else
        {
            AlertWindow.Show(XLocalization.Get("VK_success_subsrube"));

            Debug.Log(arg1.response);

            // Reloads the memberships, so the flags, and therefore the next join window, reflect
            // the group just joined.
            GetGroupsUser();
        }
    }


    private void OnGetUserInfo(VKRequest arg1)
    {
        if (arg1.error != null)
        {

        }
        else
        {
            try
            {
                // MiniJSON yields a dictionary whose "response" entry is a list of user objects.
                var values = Json.Deserialize(arg1.response) as Dictionary<string, System.Object>;
                System.Collections.Generic.List<System.Object> itemsList = values["response"] as System.Collections.Generic.List<System.Object>;
                // Only the first element is used, since users.get is asked for a single id. It
                // replaces the user stored before, who may belong to an account logged out since.
                currentUser.Clear();
                currentUser.Add(VKUser.Deserialize(itemsList[0]));

                // Only the first UserManager found receives the user. With none in the scene, the
                // indexing below throws and the empty catch ends the handler.
                UserManager[] userManagers = FindObjectsOfType<UserManager>();


                // Each download carries its target manager in CustomData[0], so this shared
                // callback knows whose image to set.
                System.Action<DownloadRequest> action = delegate (DownloadRequest downloadRequest)
                {
                    UserManager userManager = (UserManager)downloadRequest.CustomData[0];
                    userManager.setUpImage(downloadRequest.DownloadResult.texture);
                };


                // Shows currentUser[0], the user just fetched.
                userManagers[0].t.text = currentUser[0].first_name + " " + currentUser[0].last_name;
                userManagers[0].friend = currentUser[0];
                DownloadRequest dq = new DownloadRequest
                {
                    url = currentUser[0].photo_200,
                    onFinished = action,
                    CustomData = new object[] { userManagers[0] }
                };

                // The photo is applied later, when the download finishes and calls action.
                d.download(dq);


            }
            catch (Exception)
            {

            }


        }
    }

    #endregion

    /// <summary>
    /// The handler from the latest Login call, kept so that it can be removed from vkapi.LoggedIn
    /// later.
    /// </summary>
    System.Action LoggedInHandlerBase;


    public void Login(System.Action LogedInHandler)
    {
        // The handlers of an earlier call are removed first, so each login adds them once.
        vkapi.LoggedIn -= LoggedInHandlerBase;
        LoggedInHandlerBase = LogedInHandler;
        vkapi.LoggedIn += LoggedInHandlerBase;
        // Removing before adding keeps OnReceiveNewToken attached only once; a new delegate for
        // the same method and target compares equal, so -= finds the old one.
        vkapi.ReceivedNewToken -= new System.EventHandler<VKToken>(OnReceiveNewToken);
        vkapi.ReceivedNewToken += new System.EventHandler<VKToken>(OnReceiveNewToken);

        sets = VkApi.VkSetts;


        vkapi = VkApi.VkApiInstance;
        vkapi.Login();
    }

    private void OnReceiveNewToken(object sender, VKToken e)
    {
        // Each new token reruns the whole fetch: user, friends and groups.
        startWorkingWithVk();
    }

    public void Login()
    {

        sets = VkApi.VkSetts;


        vkapi = VkApi.VkApiInstance;
        vkapi.Login();

    }

    public void LogOut()
    {
        // Only the caller's handler is removed; OnReceiveNewToken stays attached.
        vkapi.LoggedIn -= LoggedInHandlerBase;
        vkapi.Logout();
    }

    void OnDestroy()
    {
        // Detaches both handlers, so vkapi no longer calls into this component once it is gone.
        vkapi.ReceivedNewToken -= new System.EventHandler<VKToken>(OnReceiveNewToken);
        vkapi.LoggedIn -= LoggedInHandlerBase;



    }

    void OnDisable()
    {
        // Same detaching as OnDestroy, which runs afterwards as well; removing a handler that is
        // not attached does nothing.
        vkapi.ReceivedNewToken -= new System.EventHandler<VKToken>(OnReceiveNewToken);
        vkapi.LoggedIn -= LoggedInHandlerBase;
    }

    public void Get4FriendsDataFromVk()
    {
        VKRequest r;
        r = new VKRequest();
        // order=random with count=4 returns up to four random friends, each with photo_200.
        r.url = "friends.get?user_id=" + VkApi.CurrentToken.user_id + "&order=random&count=4&fields=photo_200";
        r.CallBackFunction = OnGet4FriendsCompleted;
        vkapi.Call(r);
    }




    public void GetGroupsUser()
    {
        VKRequest r;
        r = new VKRequest();
        // With extended=0, the reply holds plain ids under response.groups.items, which the
        // completion handler reads.
        r.url = "users.getSubscriptions?user_id=" + VkApi.CurrentToken.user_id + "&extended=0";
        r.CallBackFunction = OnGetGroupsUserCompleted;
        vkapi.Call(r);
    }


    private void OnGetGroupsUserCompleted(VKRequest arg1)
    {
        // After an error the stored membership flags stay as they were.
        if (arg1.error != null) return;
        var values = Json.Deserialize(arg1.response) as Dictionary<string, System.Object>;
        Dictionary<string, System.Object> response = values["response"] as Dictionary<string, System.Object>;

        Dictionary<string, System.Object> groups = response["groups"] as Dictionary<string, System.Object>;

        System.Collections.Generic.List<System.Object> groupIds = groups["items"] as System.Collections.Generic.List<System.Object>;

        // Both flags are cleared first, so a group the user has since left reads false; a match
        // below sets its flag again.
        VkIntegration.Instance.IsVKGameSubscribe = false;
        VkIntegration.Instance.IsGameComunitySubscribe = false;
        foreach (System.Object o in groupIds)
        {

            // MiniJSON returns integers as long, and ToString lets them compare with the string
            // ids. For example, 12345 matches an IdGroupGame of "12345".
            long item = (long)o;

            if (VkIntegration.Instance.IdGroupGame == item.ToString())
            {
                VkIntegration.Instance.IsGameComunitySubscribe = true;
            }

            if (VkIntegration.Instance.IdGroupPlatform == item.ToString())
            {
                VkIntegration.Instance.IsVKGameSubscribe = true;
            }

        }


    }


    private void OnGet4FriendsCompleted(VKRequest arg1)
    {

        // Replaced with a new, empty list on every reply, including an error reply.
        friends = new List<VKUser>();
        if (arg1.error != null)
        {

        }
        else
        {
            var values = Json.Deserialize(arg1.response) as Dictionary<string, System.Object>;
            Dictionary<string, System.Object> itemList = values["response"] as Dictionary<string, System.Object>;

            System.Collections.Generic.List<System.Object> itemFriends = itemList["items"] as System.Collections.Generic.List<System.Object>;



            foreach (System.Object o in itemFriends)
            {

                friends.Add(VKUser.Deserialize(o));
            }
            try
            {
                // Friend i goes to the i-th FriendManager found. With more friends than managers,
                // the index throws and the catch ends the loop, leaving the earlier managers
                // filled.
                for (int i = 0; i < friends.Count; i++)
                {
                    int j = i;
                    FriendManager[] friendManagers = FindObjectsOfType<FriendManager>();
                    System.Action<DownloadRequest> action = delegate (DownloadRequest downloadRequest)
                    {
                        FriendManager friendManager = (FriendManager)downloadRequest.CustomData[0];
                        friendManager.setUpImage(downloadRequest.DownloadResult.texture);
                    };
                    friendManagers[j].t.text = friends[j].first_name + " " + friends[j].last_name;
                    friendManagers[j].friend = friends[j];

                    DownloadRequest dq = new DownloadRequest
                    {
                        url = friends[j].photo_200,
                        onFinished = action,
                        CustomData = new object[] { friendManagers[j] }
                    };
                    // A friend with no photo_200 URL gets a name but no download.
                    if (dq.url != null)
                        d.download(dq);
                }
            }
            catch (System.Exception)
            {

            }


        }
    }

    public void Back()
    {

    }
}
