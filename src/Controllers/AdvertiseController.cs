/*
 * Chooses and shows rewarded video ads from a serialized dataset of providers, and loads
 * full-screen and native banner ads through the Tapsell SDK. Awake makes the component a
 * persistent singleton, initializes Tapsell with the dataset's key and preloads the full banner.
 * ShowAd builds the shared OrderedAdvertiseProviders list of active providers in order.
 * CheckNextProvider then tries each matching video entry in turn, dropping it from that list when
 * it has no ad or gives no reward, until one pays out through OnReward or OnError reports failure.
 * Native banners are turned into NativeBannerModel objects, and the "special" one is cached in
 * specialTapsellAds until it is clicked.
 */
using Infrastructure;
using Models;
using Constants = Models.Constants;
using ScriptableObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TapsellSDK;
using UnityEngine;
using Utilities;

namespace Controllers
{
    public class AdvertiseController : MonoBehaviour
    {
        /// <summary>
        /// Provider keys and provider entries (type, action, order, unit code, active flag) that
        /// every request in this class reads.
        /// </summary>
        [SerializeField] private AdvertisesDataSet _advertises;

        public static AdvertiseController Instance { get; private set; }
        public AdvertisesDataSet AdvertisesDataset { get => _advertises; set => _advertises = value; }
        /// <summary>
        /// Fallback queue for the current video request: rebuilt by each ShowAd call, and the entry
        /// that fails is removed from it before the next one is tried.
        /// </summary>
        private List<StatisticAdvertise> OrderedAdvertiseProviders { get; set; } = new List<StatisticAdvertise>();

        /// <summary>
        /// Last ad filled by CheckTapsellAvailability; ShowTapsellAd shows it only if its zone
        /// matches the provider being shown.
        /// </summary>
        private TapsellAd _currentTapsellAd;
        /// <summary>
        /// Stays null until the full-banner request made in Awake is filled; failures only log.
        /// </summary>
        private TapsellAd _fullBannerAdvertise;
        private TapsellNativeBannerAd _mainMenuNativeAd;
        /// <summary>
        /// Cached special native ad. Null means none is loaded, so RequestNativeBannerSpecial may
        /// request again; non-null blocks further requests until a click clears it.
        /// </summary>
        public TapsellNativeBannerAd specialTapsellAds { get; set; }
        private TapsellNativeBannerAd _specialNativeAd;
        private bool _taplighCompleteView;

        /// <summary>
        /// Both callbacks are invoked without a null check, so a listener must be assigned before
        /// ShowAd runs.
        /// </summary>
        public System.Action<Constants.AdvertiseAction> OnReward;
        public System.Action<string> OnError;

        /// <summary>
        /// When true, a special banner that arrives after a request is passed straight to
        /// ShowNativeBannerSpecial.
        /// </summary>
        bool showIfGetBanner = false;
        private void Awake()
        {
            // A second instance destroys its own GameObject, so only the first one survives scene
            // loads and becomes Instance.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                DontDestroyOnLoad(this);
                Instance = this;
            }
            // Only the first Tapsell key is used; without one Tapsell is not initialized and no
            // full banner is preloaded.
            AdvertiseProviderKey tapsellProviderKey = AdvertisesDataset.AdvertiseProviderKeys.FirstOrDefault(x => x.AdvertiseProvider == AdvertiseProvider.Tapsell);
            if (tapsellProviderKey != null)
            {
                Tapsell.initialize(tapsellProviderKey.Key);
                Tapsell.setDebugMode(false);
                // The preload comes after initialize, because the SDK must have its key before
                // requestAd.
                InitialBannerAdvertise();
            }
        }

        public void ShowAd(Constants.AdvertiseAction advertiseAction)
        {
            if (!GameManager.Instance.CanUseAdvertises)
            {
                OnError("عدم دسترسی به سیستم تبلیغاتی");
                return;
            }
            // Example: entries B (order 1, active), A (order 2, active) and C (inactive) give the
            // list [B, A], so B is tried first.
            OrderedAdvertiseProviders = AdvertisesDataset.AdvertiseProviders.Where(x => x.IsActive).OrderBy(x => x.AdvertiseOrder).ToList();
            CheckNextProvider(OrderedAdvertiseProviders, advertiseAction);
        }
        /// <summary>
        /// Waits one second, then reports a reward for the action without showing any ad.
        /// </summary>
        IEnumerator FakeVideoWaiting(Constants.AdvertiseAction advertiseAction)
        {
            yield return new WaitForSeconds(1);
            OnReward(advertiseAction);
        }
        /// <summary>
        /// Shows the preloaded full banner without clearing or re-requesting it; SDK exceptions are
        /// logged and not passed on.
        /// </summary>
        public void ShowFullBannerAdvertise()
        {
            if (_fullBannerAdvertise != null)
            {
                try
                {
                    Tapsell.showAd(_fullBannerAdvertise, new TapsellShowOptions
                    {
                        backDisabled = false,
                        immersiveMode = false,
                        rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE,
                        showDialog = true,
                    });
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            else
            {
                Debug.LogError($"Full Banner is Null");
            }
        }
        private void CheckNextProvider(List<StatisticAdvertise> orderedProviders, Constants.AdvertiseAction advertiseAction)
        {
            // Takes the first Video entry for this action. Entries of other types stay in the list
            // but are never chosen. Example: [FullBanner, Video/Tapsell for this action] picks the
            // Tapsell entry.
            var provider = orderedProviders.FirstOrDefault(x => x.AdvertiseType == AdvertiseType.Video && x.AdvertiseAction == advertiseAction);

            if (provider != null)
            {
                // Only Tapligh and Tapsell are handled; any other provider value ends the request
                // with no reward and no error.
                switch (provider.AdvertiseProvider)
                {
                    case AdvertiseProvider.Tapligh:
                        CheckTaplighAvailability(provider, res =>
                        {
                            if (res)
                            {
                                SetupTaplighListeners(provider);
                                ShowTaplighAd(provider.UnitCode);
                            }
                            else
                            {
                                // Removing the failed entry before recursing shrinks the list on
                                // every failure, so the recursion ends once no matching video
                                // entry remains and OnError is called.
                                OrderedAdvertiseProviders.Remove(provider);
                                CheckNextProvider(OrderedAdvertiseProviders, advertiseAction);
                            }
                        });
                        break;
                    case AdvertiseProvider.Tapsell:
                        CheckTapsellAvailability(provider, res =>
                        {
                            if (res)
                            {
                                SetupTapsellListeners(provider);
                                ShowTapsellAd(provider);
                            }
                            else
                            {
                                OrderedAdvertiseProviders.Remove(provider);
                                CheckNextProvider(OrderedAdvertiseProviders, advertiseAction);
                            }
                        });
                        break;
                }
            }
            else
            {
                OnError("None of the providers are ready");
            }
        }

        private void CheckTaplighAvailability(StatisticAdvertise statisticAdvertise, Action<bool> onResult)
        {
        }

        private void ShowTaplighAd(string unitCode)
        {
        }

        private void SetupTaplighListeners(StatisticAdvertise statisticAdvertise)
        {
        }

        private void CheckTapsellAvailability(StatisticAdvertise statisticAdvertise, Action<bool> onResult)
        {
            // The first callback means an ad was filled. It stores the ad before reporting true so
            // that ShowTapsellAd can read it. Each of the four failure callbacks reports false,
            // which moves CheckNextProvider on to the next provider.
            Tapsell.requestAd(statisticAdvertise.UnitCode, false, tapsellAd =>
            {
                _currentTapsellAd = tapsellAd;
                onResult(true);
            }, _ => onResult(false), _ => onResult(false), zoneId => onResult(false), ad => onResult(false));
        }

        private void SetupTapsellListeners(StatisticAdvertise statisticAdvertise)
        {
            Tapsell.setRewardListener(tapsellAdFinishedResult =>
            {
                // Another zone's result (e.g. the interstitial) is not this video's. A reward needs a
                // completed, rewarded view; anything else moves on to the next provider.
                if (!tapsellAdFinishedResult.zoneId.Equals(statisticAdvertise.UnitCode))
                    return;
                if (tapsellAdFinishedResult.rewarded && tapsellAdFinishedResult.completed)
                {
                    OnReward(statisticAdvertise.AdvertiseAction);
                }
                else
                {
                    OrderedAdvertiseProviders.Remove(statisticAdvertise);
                    // An empty list gives "No Reward". A non-empty list with no matching video
                    // entry gets its error from CheckNextProvider instead.
                    if (OrderedAdvertiseProviders.Any())
                    {
                        CheckNextProvider(OrderedAdvertiseProviders, statisticAdvertise.AdvertiseAction);
                    }
                    else
                    {
                        OnError("No Reward");
                    }
                }
            });
        }

        private void ShowTapsellAd(StatisticAdvertise statisticAdvertise)
        {
            // Guards against showing an ad that was loaded for a different zone than this
            // provider's unit code.
            if (_currentTapsellAd.zoneId.Equals(statisticAdvertise.UnitCode))
            {
                Tapsell.showAd(_currentTapsellAd, new TapsellShowOptions
                {
                    backDisabled = false,
                    immersiveMode = false,
                    rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE,
                    showDialog = true
                });
            }
            else
            {
                OnError("ZoneId and ad ZoneId are not equal");
            }
        }

        private void InitialBannerAdvertise()
        {
            // Uses the first FullBanner entry, whatever its action or active flag.
            var statisticAdvertise = AdvertisesDataset.AdvertiseProviders.FirstOrDefault(x => x.AdvertiseType == AdvertiseType.FullBanner);
            if (statisticAdvertise != null)
            {
                // Success caches the ad for ShowFullBannerAdvertise; each failure callback only
                // logs, leaving the cache null.
                Tapsell.requestAd(statisticAdvertise.UnitCode, false, result =>
                {
                    Debug.Log("Action: onAdAvailable");
                    _fullBannerAdvertise = result;
                }, zoneId => Debug.LogError($"No Ad Available {zoneId}"), error => Debug.LogError($"Ad Error: {error.zoneId} {error.error}"), zoneId => Debug.LogError($"Ad No Network {zoneId}"), result => Debug.LogError($"Ad Expiring {result.zoneId} {result.adId}"));
            }
            else
            {
                Debug.LogError($"No Full Banner in Dataset");
            }
        }

        public void RequestNativeBanner(Action<NativeBannerModel> callback)
        {
            // Takes the first NativeBanner entry of any action, so its order in the dataset
            // decides which zone fills the main-menu banner.
            var statisticAdvertise = AdvertisesDataset.AdvertiseProviders.FirstOrDefault(x => x.AdvertiseType == AdvertiseType.NativeBanner);
            if (statisticAdvertise != null)
            {
                Tapsell.requestNativeBannerAd(this, statisticAdvertise.UnitCode, result =>
                {
                    Debug.Log("Request Filled");
                    _mainMenuNativeAd = result;
                    // Each sprite is built over the whole texture with a centered pivot and 100
                    // pixels per unit. A failure is caught and leaves that sprite null, and the
                    // model is still delivered.
                    Texture2D bannerTexture = result.getLandscapeBannerImage();
                    Texture2D iconTexture = result.getIcon();
                    Sprite BannerImage = null;
                    Sprite BannerIcon = null;
                    try
                    {

                        BannerImage = Sprite.Create(bannerTexture, new Rect(0.0f, 0.0f, bannerTexture.width, bannerTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
                    }
                    catch(Exception e)
                    {
                        Debug.LogError($"BannerImage: {e.Message}");
                    }
                    try
                    {
                        BannerIcon = Sprite.Create(iconTexture, new Rect(0.0f, 0.0f, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
                    }catch(Exception e)
                    {
                        Debug.LogError($"BannerIcon: {e.Message}");
                    }

                    // The impression is reported before the model reaches the caller.
                    result.onShown();
                    callback?.Invoke(new NativeBannerModel
                    {
                        Title = result.getTitle(),
                        Text = result.getDescription(),
                        Image = BannerImage,
                        ActionText = result.getCallToAction(),
                        Icon = BannerIcon
                    });
                }, zoneId =>
                {
                    Debug.LogError($"No Ad Available {zoneId}");
                    // Every failure path hands null to the callback, so callers can tell "no
                    // banner" apart from a filled one; a null callback is allowed.
                    callback?.Invoke(null);
                }, error =>
                {
                    Debug.LogError($"Ad Error: {error.zoneId} {error.error}");
                    callback?.Invoke(null);
                }, zoneId =>
                {
                    Debug.LogError($"Ad No Network {zoneId}");
                    callback?.Invoke(null);
                });
            }
            else
            {
                callback?.Invoke(null);
            }
        }

        /// <summary>
        /// Coroutine that checks once per second until the main-menu ad exists, then runs
        /// initialized.
        /// </summary>
        IEnumerator CheckNativeBanner(Action initialized)
        {
            while (_mainMenuNativeAd == null)
            {
                yield return new WaitForSeconds(1);
            }

            initialized();
        }

        /// <summary>
        /// Reports a click on the cached main-menu ad; does nothing before one is loaded.
        /// </summary>
        public void ShowNativeAdvertise()
        { 
            if (_mainMenuNativeAd == null)
                return;

            _mainMenuNativeAd.onClicked();
        }
        public void RequestNativeBannerSpecial(Action<NativeBannerModel> callback)
        { 
            // Blocks duplicate requests while a special ad is still cached and unclicked.
            if (specialTapsellAds!=null)
                return;
            Debug.Log("RequestNativeBannerSpecial");
            // Only an entry that is both NativeBanner and Special qualifies; without one nothing
            // is requested and the callback is never called.
            var statisticAdvertise = AdvertisesDataset.AdvertiseProviders.FirstOrDefault(x => x.AdvertiseType == AdvertiseType.NativeBanner && x.AdvertiseAction == Constants.AdvertiseAction.Special);
            if (statisticAdvertise != null)
            {
                Tapsell.requestNativeBannerAd(this, statisticAdvertise.UnitCode, result =>
                {
                    specialTapsellAds = result;
                    // Normally the fill is only cached, and a later ShowNativeBannerSpecial call
                    // displays it.
                    if (showIfGetBanner && callback != null)
                    {
                        ShowNativeBannerSpecial(callback);
                    }
                }, zoneId =>
                {
                    Debug.LogError($"No Ad Available {zoneId}");
                    // Resetting to null on each failure lets the next call try the request again.
                    specialTapsellAds = null;

                }, error =>
                {
                    Debug.LogError($"Ad Error: {error.zoneId} {error.error}");
                    specialTapsellAds = null;
                }, zoneId =>
                {
                    Debug.LogError($"Ad No Network {zoneId}");
                    specialTapsellAds = null;
                });
            }
            else
            {
            }
        }
        public void ShowNativeBannerSpecial(Action<NativeBannerModel> callback)
        {
            // With nothing cached, this starts a request and returns without calling the callback,
            // so the caller gets a model only on a later call (or at fill time when
            // showIfGetBanner is set).
            if (specialTapsellAds == null)
            {
                RequestNativeBannerSpecial(callback);
                return;
            }
            Debug.Log("Request Filled");
            Texture2D bannerTexture = specialTapsellAds.getLandscapeBannerImage();
            Texture2D iconTexture = specialTapsellAds.getIcon();
            Sprite BannerImage = null;
            Sprite BannerIcon = null;
            try
            {

                BannerImage = Sprite.Create(bannerTexture, new Rect(0.0f, 0.0f, bannerTexture.width, bannerTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
            }
            catch (Exception e)
            {
                Debug.LogError($"BannerImage: {e.Message}");
            }
            try
            {
                BannerIcon = Sprite.Create(iconTexture, new Rect(0.0f, 0.0f, iconTexture.width, iconTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
            }
            catch (Exception e)
            {
                Debug.LogError($"BannerIcon: {e.Message}");
            }

            specialTapsellAds.onShown();
            // Invoked directly, so callback must not be null here.
            callback(new NativeBannerModel
            {
                Title = specialTapsellAds.getTitle(),
                Text = specialTapsellAds.getDescription(),
                Image = BannerImage,
                ActionText = specialTapsellAds.getCallToAction(),
                Icon = BannerIcon
            });
            // A null callback only refreshes _mainMenuNativeAd and produces no model.
            RequestNativeBanner(null);
        }
        public void OnClickNativeBannerSpecial()
        {
            if (specialTapsellAds == null)
                return;
            specialTapsellAds.onClicked();
            // Clearing the cache after the click lets the next special request load a fresh ad.
            specialTapsellAds = null;
        }
    }
}
