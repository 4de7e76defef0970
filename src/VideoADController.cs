/*
 * Shows the Unity Ads placement named in placementId and grants the reward through the result
 * callback. Awake stores this component in the static instance so other code can call ShowVideoAd;
 * the component that awoke last wins.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 激励视频：看完后解锁下一关
/// </summary>
public class VideoADController : MonoBehaviour
{
    public static VideoADController instance;

    public string placementId = "rewardedVideo";

    void Awake()
    {
        instance = this;
    }

    public void ShowVideoAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, options);
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a video watched to the end is rewarded.
        if (result == ShowResult.Finished)
        {
            StaticPlayerPrefs.VideoRewarded();
        }
    }
}
