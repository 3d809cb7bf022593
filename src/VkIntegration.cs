/*
 * Keeps the VK settings in a ScriptableObject asset: two group ids, an invite text key and a
 * default photo, plus two subscription flags stored in PlayerPrefs. Instance loads the asset named
 * by VkIntegrationAssetName from Resources on first use. If no such asset exists, it falls back to
 * an empty in-memory instance whose public fields are null. The VK controller reads the group ids
 * and invite text from here and writes the flags after it queries the user's subscriptions.
 */
using UnityEngine;
using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;

/// <summary>
/// VK integration.
/// </summary>
public class VkIntegration : ScriptableObject
{
    #region Singleton

    #region Constants

    private const string VkIntegrationPath = "Resources";
    private const string VkIntegrationAssetName = "VkIntegration";
    private const string VkIntegrationAssetExtension = ".asset";

    #endregion

    #region Static Members

    private static VkIntegration instance = null;

    public static VkIntegration Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<VkIntegration>(VkIntegrationAssetName);

                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<VkIntegration>();
                }
            }

            return instance;
        }
    }

    private string keyVKGameSubscribe = "is_vkgame_subscribe";
    /// <summary>
    /// Stored as 1 or 0 under keyVKGameSubscribe; a read returns false when the key was never
    /// written.
    /// </summary>
    public bool IsVKGameSubscribe
    {
        set
        {
            PlayerPrefs.SetInt(keyVKGameSubscribe, (value) ? 1 : 0); ;
        }
        get
        {

            int v = PlayerPrefs.GetInt(keyVKGameSubscribe, 0);

            return (v == 0) ? false : true;
        }
    }
    private string keyGameCominitySubscribe = "is_gamecomunity_subscribe";
    /// <summary>
    /// Stored the same way as IsVKGameSubscribe, under its own key.
    /// </summary>
    public bool IsGameComunitySubscribe
    {
        set
        {
            PlayerPrefs.SetInt(keyGameCominitySubscribe, (value) ? 1 : 0); ;

        }
        get
        {
            int v = PlayerPrefs.GetInt(keyGameCominitySubscribe, 0);

            return (v == 0) ? false : true;
        }
    }

    #endregion

    #endregion

    #region Public Members

    public string IdGroupPlatform;
    public string IdGroupGame;
    public string TextInvite;
    public Sprite DefaultPhoto;

    #endregion
}
