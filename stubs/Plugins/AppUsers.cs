// Stands in for the app's user-registration service (Facebook or e-mail sign-in), kept in PlayerPrefs.
using System;
using UnityEngine;

/// <summary>
/// Both sign-ins succeed at once and never call onFail; they only set a PlayerPrefs flag.
/// </summary>
public class AppUsers
{
    const string KEY_REGISTERED = "AppUsers_Registered";

    static AppUsers instance;

    public static AppUsers Instance
    {
        get { return instance ?? (instance = new AppUsers()); }
    }

    public static bool IsRegistered
    {
        get { return PlayerPrefs.GetInt(KEY_REGISTERED, 0) == 1; }
    }

    public void LoginFBAndRegisterUser(Action onSuccess, Action onFail)
    {
        Register("Facebook");
        if (onSuccess != null) onSuccess();
    }

    public void LoginEmailAndRegisterUser(string email, Action onSuccess, Action onFail)
    {
        Register("e-mail " + email);
        if (onSuccess != null) onSuccess();
    }

    void Register(string how)
    {
        PlayerPrefs.SetInt(KEY_REGISTERED, 1);
        PlayerPrefs.Save();
        Debug.Log("[AppUsers] registered through " + how);
    }
}
