/*
 * Holds the title, image, description and button text slots of a native ad banner, and CloseAds
 * hides the banner and clears AdvertiseController's specialTapsellAds reference.
 */
using Controllers;
using OblanixComponents;
using UnityEngine;
using UnityEngine.UI;

namespace GameplayScripts
{
    public class SpecialNativeBanner : MonoBehaviour
    {
        [SerializeField] private OblanixText _title;
        [SerializeField] private Image _imageBanner;
        [SerializeField] private OblanixText _description;
        [SerializeField] private OblanixText _buttonText;

        public Image ImageBanner
        {
            get => _imageBanner;
            set => _imageBanner = value;
        }

        public OblanixText Title
        {
            get => _title;
            set => _title = value;
        }

        public OblanixText Description
        {
            get => _description;
            set => _description = value;
        }

        public OblanixText ButtonText
        {
            get => _buttonText;
            set => _buttonText = value;
        }

        public void CloseAds()
        {
            gameObject.SetActive(false);
            // Clearing the shared reference after hiding means code that reads specialTapsellAds
            // sees null once the banner is closed.
            AdvertiseController.Instance.specialTapsellAds = null;
        }
    }
}
