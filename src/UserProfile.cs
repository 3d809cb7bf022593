/*
 * Holds a static, in-memory flag for whether a rewarded video has been shown, starting false.
 */
using UnityEngine;

public class UserProfile : MonoBehaviour
{
    
    private static bool rewardedVideoShowed = false;
    public static bool RewardedVideoShowed
    {
        get
        {
            return rewardedVideoShowed;
        }

        set
        {
            rewardedVideoShowed = value;
        }
    }

}
