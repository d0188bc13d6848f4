/*
 * Shows a daily challenge's star progress with a whole-number slider that counts down from 15 as
 * tries are used. The second and third stars are hidden once the try count passes their
 * thresholds. Awake must run before CheckDailyChallengeStars so the limit and slider range are
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameplayScripts
{
    public class DailyChallengeProgress : MonoBehaviour
    {
        #region Properties

        [SerializeField]
        private Slider _starsProgress;

        [SerializeField]
        private GameObject _secondStar;

        [SerializeField]
        private GameObject _thirdStar;

        public Slider StarsProgress
        {
            get => _starsProgress;
            set => _starsProgress = value;
        }

        public GameObject SecondStar
        {
            get => _secondStar;
            set => _secondStar = value;
        }

        public GameObject ThirdStar
        {
            get => _thirdStar;
            set => _thirdStar = value;
        }

        #endregion

        private int _maxTryLimit;

        private void Awake()
        {
            if (!StarsProgress)
            {
                StarsProgress = GetComponentInChildren<Slider>();
            }

            // Set before the slider check so CheckDailyChallengeStars still has a limit when no
            // slider exists.
            _maxTryLimit = 15;
            if (!StarsProgress)
            {
                return;
            }

            StarsProgress.wholeNumbers = true;
            StarsProgress.minValue = 0;
            StarsProgress.maxValue = _maxTryLimit;
            StarsProgress.value = _maxTryLimit;
        }

        public void CheckDailyChallengeStars(int tryCount)
        {
            if (StarsProgress)
            {
                // With 4 tries the slider shows 11 of 15; Unity clamps values outside the range,
                // so 20 tries shows 0.
                StarsProgress.value = _maxTryLimit - tryCount;
            }

            // The third star is lost after the sixth try and the second after the sixteenth; for
            // example, tryCount 6 hides only the third.
            if (tryCount > 5)
            {
                ThirdStar.SetActive(false);
            }

            if (tryCount > _maxTryLimit)
            {
                SecondStar.SetActive(false);
            }
        }
    }
}
