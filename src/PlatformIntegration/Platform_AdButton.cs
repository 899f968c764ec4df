/*
 * Shows or hides a reward-video ad button each frame, depending on
 * PlatformManager.CanShowRewardVideoAd. On click, it requests the ad with a callback that fires
 * the configured events only when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;


namespace PlatformIntegration
{
    public class Platform_AdButton : MonoBehaviour
    {
        public UnityEvent completedEvents;
        public GameObject buttonCanvas;
        // Update is called once per frame
        private void Update()
        {
            // Polling every frame keeps the button's visibility in step with ad availability as it
            // changes.
            if (!PlatformManager.CanShowRewardVideoAd())
            {
                buttonCanvas.SetActive(false);
            }
            else
            {
                buttonCanvas.SetActive(true);
            }
        }

        public void DisplayAd()
        {
            // Checked again on click because availability may have changed since the last frame.
            if (PlatformManager.CanShowRewardVideoAd())
            {
                ShowOptions showAdOptions = new ShowOptions();
                showAdOptions.resultCallback = HandleShowResult;
                PlatformManager.ShowRewardVideoAd(showAdOptions);
            }
        }

        void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    // Only a finished ad fires the reward events; skipped and failed results just
                    // log.
                    completedEvents.Invoke();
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
