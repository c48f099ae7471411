/*
 * Shows a Unity Ads rewarded video and reports completion through AdCompleted. ShowAd starts a
 * coroutine that polls every half second until the rewardedVideo placement is ready, then shows it
 * with HandleShowResult as the callback. Only a Finished result raises the event; Skipped and
 * Failed results are just logged.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace CatVsDog.Purchases
{

    public class AdsManager : MonoBehaviour
    {
        private const string AD_REWARDED_VIDEO = "rewardedVideo";

        public event Action AdCompleted;

        public void ShowAd()
        {
            // Each call starts its own coroutine, so two calls in a row wait and show
            // independently.
            StartCoroutine(ShowAdCoroutine());
        }

        private System.Collections.IEnumerator ShowAdCoroutine()
        {
            while (!Advertisement.IsReady(AD_REWARDED_VIDEO))
            {
                yield return new WaitForSeconds(0.5f);
            }
            ShowOptions options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show(AD_REWARDED_VIDEO, options);
        }

        void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (AdCompleted != null)
                        AdCompleted();
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }
    }
}
