// Stands in for the VK plug-in (com.playGenesis.VkUnityPlugin): a local VK that answers from its own small data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.playGenesis.VkUnityPlugin.MiniJSON;

namespace com.playGenesis.VkUnityPlugin
{
    /// <summary>
    /// A local VK. Login stores a made-up token, valid for one day, in PlayerPrefs. Call answers
    /// users.get, friends.get, users.getSubscriptions, groups.join and apps.sendRequest a frame
    /// later, from built-in people and a PlayerPrefs group list. When no token is valid, it answers
    /// in VK's error form instead.
    /// </summary>
    public class VkSettings : ScriptableObject
    {
    }

    public class VKToken
    {
        public string access_token;
        public string user_id;
        public DateTime expires;

        public static int TokenValidFor()
        {
            VKToken t = VkApi.CurrentToken;
            return string.IsNullOrEmpty(t.access_token) ? 0 : Math.Max(0, (int)(t.expires - DateTime.UtcNow).TotalSeconds);
        }
    }

    public class VKError
    {
        public string error_msg;
        public string fullJson;
    }

    public class VKRequest
    {
        public string url;
        public Action<VKRequest> CallBackFunction;
        public string response;
        public VKError error;
    }

    [Serializable]
    public class VKUser
    {
        public long id;
        public string first_name;
        public string last_name;
        public string photo_200;

        public static VKUser Deserialize(object o)
        {
            var d = (Dictionary<string, object>)o;
            object photo;
            d.TryGetValue("photo_200", out photo);
            return new VKUser { id = Convert.ToInt64(d["id"]), first_name = (string)d["first_name"], last_name = (string)d["last_name"], photo_200 = photo as string };
        }
    }

    public class VkApi : MonoBehaviour
    {
        const string KEY_TOKEN = "vk_access_token", KEY_EXPIRES = "vk_token_expires", KEY_GROUPS = "vk_groups";
        const long USER_ID = 100000000;
        static readonly string[][] people =
        {
            new[] { "Ivan", "Petrov" }, new[] { "Anna", "Smirnova" }, new[] { "Oleg", "Ivanov" },
            new[] { "Maria", "Volkova" }, new[] { "Pavel", "Kuznetsov" }, new[] { "Olga", "Sokolova" }
        };

        static VkApi instance;
        static VkSettings settings;
        static int sentRequests;

        public event Action LoggedIn;
        public event EventHandler<VKToken> ReceivedNewToken;

        public static VkApi VkApiInstance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("VkApi");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<VkApi>();
                    go.AddComponent<Downloader>();
                }
                return instance;
            }
        }

        public static VkSettings VkSetts
        {
            get { return settings != null ? settings : (settings = ScriptableObject.CreateInstance<VkSettings>()); }
        }

        public static VKToken CurrentToken
        {
            get
            {
                string token = PlayerPrefs.GetString(KEY_TOKEN, "");
                long ticks;
                long.TryParse(PlayerPrefs.GetString(KEY_EXPIRES, "0"), out ticks);
                return new VKToken { access_token = token, user_id = token == "" ? "" : USER_ID.ToString(), expires = new DateTime(ticks, DateTimeKind.Utc) };
            }
        }

        public bool IsUserLoggedIn
        {
            get { return VKToken.TokenValidFor() > 0; }
        }

        public void Login()
        {
            PlayerPrefs.SetString(KEY_TOKEN, "vk-token-" + DateTime.UtcNow.Ticks);
            PlayerPrefs.SetString(KEY_EXPIRES, DateTime.UtcNow.AddDays(1).Ticks.ToString());
            Debug.Log("[VK] logged in as " + USER_ID);
            if (ReceivedNewToken != null) ReceivedNewToken(this, CurrentToken);
            if (LoggedIn != null) LoggedIn();
        }

        public void Logout()
        {
            PlayerPrefs.SetString(KEY_TOKEN, "");
            Debug.Log("[VK] logged out");
        }

        List<long> Groups()
        {
            return PlayerPrefs.GetString(KEY_GROUPS, "20000001,20000002").Split(',').Where(s => s != "").Select(long.Parse).ToList();
        }

        static Dictionary<string, object> Person(int i)
        {
            return new Dictionary<string, object> { { "id", USER_ID + i }, { "first_name", people[i][0] }, { "last_name", people[i][1] }, { "photo_200", "https://vk.example/photo_" + (USER_ID + i) + ".jpg" } };
        }

        public void Call(VKRequest request)
        {
            StartCoroutine(Answer(request));
        }

        // The server answers in a later frame, as a web request does.
        IEnumerator Answer(VKRequest request)
        {
            yield return null;
            string[] parts = request.url.Split(new[] { '?' }, 2);
            var args = new Dictionary<string, string>();
            if (parts.Length > 1)
                foreach (string p in parts[1].Split('&'))
                {
                    string[] kv = p.Split(new[] { '=' }, 2);
                    args[kv[0]] = kv.Length > 1 ? kv[1] : "";
                }
            string v;
            long n;
            object response = null;
            int errorCode = 0;
            string errorMsg = null;

            // Without a session every method is refused, as the server refuses a missing token.
            if (!IsUserLoggedIn) { errorCode = 5; errorMsg = "User authorization failed: no access_token passed."; }
            else switch (parts[0])
            {
                // A method not listed here gives a response of null and no error, unlike VK, which
                // answers an unknown method with an error.
                case "users.get":
                    response = new List<object> { Person(0) };
                    break;
                case "friends.get":
                    var items = Enumerable.Range(1, Math.Min(int.Parse(args["count"]), people.Length - 1)).Select(i => (object)Person(i)).ToList();
                    response = new Dictionary<string, object> { { "count", people.Length - 1 }, { "items", items } };
                    break;
                case "users.getSubscriptions":
                    var groups = Groups();
                    response = new Dictionary<string, object>
                    {
                        { "users", new Dictionary<string, object> { { "count", 0 }, { "items", new List<object>() } } },
                        { "groups", new Dictionary<string, object> { { "count", groups.Count }, { "items", groups.Cast<object>().ToList() } } }
                    };
                    break;
                case "groups.join":
                    if (!args.TryGetValue("group_id", out v) || !long.TryParse(v, out n) || n <= 0) { errorCode = 100; errorMsg = "One of the parameters specified was missing or invalid: group_id"; break; }
                    var joined = Groups();
                    if (!joined.Contains(n)) joined.Add(n);
                    PlayerPrefs.SetString(KEY_GROUPS, string.Join(",", joined));
                    response = 1;
                    break;
                case "apps.sendRequest":
                    // Answers with how many requests were sent in this run, not a request id
                    // issued by VK.
                    response = ++sentRequests;
                    break;
            }

            if (errorMsg == null)
                request.response = Json.Serialize(new Dictionary<string, object> { { "response", response } });
            else
            {
                string json = Json.Serialize(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "error_code", errorCode }, { "error_msg", errorMsg } } } });
                request.error = new VKError { error_msg = errorMsg, fullJson = json };
                request.response = json;
            }
            if (request.CallBackFunction != null) request.CallBackFunction(request);
        }
    }

    public class DownloadResult
    {
        public Texture2D texture;
    }

    public class DownloadRequest
    {
        public string url;
        public Action<DownloadRequest> onFinished;
        public object[] CustomData;
        public DownloadResult DownloadResult;
    }

    public class Downloader : MonoBehaviour
    {
        public void download(DownloadRequest request)
        {
            // No picture is fetched: each request gets a new blank 200×200 texture and onFinished
            // runs at once, whereas the plug-in downloads the image at url.
            request.DownloadResult = new DownloadResult { texture = new Texture2D(200, 200) };
            if (request.onFinished != null) request.onFinished(request);
        }
    }
}
