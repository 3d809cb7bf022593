// Stands in for the Twitter OAuth plug-in: answers at once through the callbacks with made-up tokens.
using UnityEngine;

namespace Twitter
{
    /// <summary>
    /// Each call answers through its callback before returning, with tokens and ids derived from a
    /// hash of its inputs. Only OpenAuthorizationPage reaches Twitter, by opening a browser page.
    /// </summary>
    public class RequestTokenResponse
    {
        public string Token;
        public string TokenSecret;
    }

    public class AccessTokenResponse
    {
        public string Token;
        public string TokenSecret;
        public string UserId;
        public string ScreenName;
    }

    public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
    public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
    public delegate void PostTweetCallback(bool success);

    public static class API
    {
        static string Hash(string s)
        {
            uint h = 2166136261;
            foreach (char c in s ?? "") h = (h ^ c) * 16777619;
            return h.ToString("x8");
        }

        public static void GetRequestToken(string consumerKey, string consumerSecret, RequestTokenCallback callback)
        {
            callback(true, new RequestTokenResponse { Token = "req-" + Hash(consumerKey), TokenSecret = "reqsec-" + Hash(consumerSecret) });
        }

        public static void OpenAuthorizationPage(string requestToken)
        {
            Application.OpenURL("https://api.twitter.com/oauth/authorize?oauth_token=" + requestToken);
        }

        public static void GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, AccessTokenCallback callback)
        {
            // Any PIN that is not empty is accepted.
            if (string.IsNullOrEmpty(requestToken) || string.IsNullOrEmpty(pin))
            {
                callback(false, null);
                return;
            }
            string h = Hash(requestToken + pin);
            callback(true, new AccessTokenResponse { Token = "acc-" + h, TokenSecret = "accsec-" + Hash(consumerSecret + pin), UserId = (uint.Parse(h, System.Globalization.NumberStyles.HexNumber) % 1000000000).ToString(), ScreenName = "player_" + h.Substring(0, 4) });
        }

        public static void PostTweet(string text, string consumerKey, string consumerSecret, AccessTokenResponse response, PostTweetCallback callback)
        {
            bool ok = response != null && !string.IsNullOrEmpty(response.Token) && !string.IsNullOrEmpty(text);
            Debug.Log("[Twitter] " + (ok ? "posted: " : "post failed: ") + text);
            callback(ok);
        }
    }
}
