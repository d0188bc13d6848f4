// Stands in for the Tapsell ad SDK: every request is filled at once with a test ad, and a shown
// ad reports through the reward listener that it was watched to the end and rewarded.
using System;
using UnityEngine;

namespace TapsellSDK
{
    public class TapsellAd
    {
        public string adId;
        public string zoneId;
    }

    public class TapsellError
    {
        public string zoneId;
        public string error;
    }

    public class TapsellAdFinishedResult
    {
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_LOCKED_LANDSCAPE = 2;
        public bool backDisabled;
        public bool immersiveMode;
        public int rotationMode;
        public bool showDialog;
    }

    public class TapsellNativeBannerAd
    {
        public string adId;

        public string getTitle()
        {
            return "Test ad";
        }

        public string getDescription()
        {
            return "A test ad of the Tapsell stand-in.";
        }

        public string getCallToAction()
        {
            return "Open";
        }

        public Texture2D getIcon()
        {
            return new Texture2D(64, 64);
        }

        public Texture2D getLandscapeBannerImage()
        {
            return new Texture2D(640, 360);
        }

        public void onShown()
        {
            Debug.Log("Tapsell: native ad " + adId + " shown");
        }

        public void onClicked()
        {
            Debug.Log("Tapsell: native ad " + adId + " clicked");
        }
    }

    public class Tapsell
    {
        private static Action<TapsellAdFinishedResult> _rewardListener;
        private static int _adCount;

        /// <summary>
        /// The key is ignored and nothing is set up, unlike the SDK, which initializes the app with
        /// its Tapsell key.
        /// </summary>
        public static void initialize(string key)
        {
            Debug.Log("Tapsell: initialized");
        }

        public static void setDebugMode(bool debug)
        {
        }

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring)
        {
            onAdAvailable(new TapsellAd { adId = NextAdId(), zoneId = zoneId });
        }

        /// <summary>
        /// showOptions is ignored and nothing is displayed, unlike the SDK, which shows the ad
        /// using those options.
        /// </summary>
        public static void showAd(TapsellAd ad, TapsellShowOptions showOptions)
        {
            Debug.Log("Tapsell: ad " + ad.adId + " shown");
            _rewardListener?.Invoke(new TapsellAdFinishedResult { zoneId = ad.zoneId, completed = true, rewarded = true });
        }

        public static void setRewardListener(Action<TapsellAdFinishedResult> onFinished)
        {
            _rewardListener = onFinished;
        }

        /// <summary>
        /// monoBehaviour and zoneId are ignored, and the ad carries only its id.
        /// </summary>
        public static void requestNativeBannerAd(MonoBehaviour monoBehaviour, string zoneId, Action<TapsellNativeBannerAd> onRequestFilled,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork)
        {
            onRequestFilled(new TapsellNativeBannerAd { adId = NextAdId() });
        }

        private static string NextAdId()
        {
            return "test-ad-" + ++_adCount;
        }
    }
}
