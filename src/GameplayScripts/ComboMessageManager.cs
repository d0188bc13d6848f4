/*
 * Plays a combo banner animation and a matching sound whenever a combo of two or more happens. The
 * five banner keys are shuffled and pushed onto a stack, and each call pops one key. Every banner
 * therefore shows once, in random order, before the stack is refilled with a new shuffle. Each
 * popped key picks one serialized Animator, which gets the "ShowCombo" trigger. It also picks one
 * combo clip, which is loaded asynchronously and handed to the shared sound manager when it
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure;
using UnityEngine;
using Utilities;
using static Utilities.OblanixResource;
// ReSharper disable UnusedMember.Local

namespace GameplayScripts
{
    public class ComboMessageManager : MonoBehaviour
    {
        /// <summary>
        /// Keys 2 to 6 select the five banners in the switch of ShowComboMessage; they are banner
        /// ids, not combo counts.
        /// </summary>
        private readonly List<int> _bannerKeys = new List<int> { 2, 3, 4, 5, 6 };
        /// <summary>
        /// Holds the keys still to be shown in the current round. Pops empty it and it is refilled
        /// only when empty, so no key repeats within a round of five.
        /// </summary>
        private readonly Stack<int> _animatorsOrder = new Stack<int>(5);

        #region Properties

        [SerializeField]
        private Animator _firstCombo;

        [SerializeField]
        private Animator _secondCombo;

        [SerializeField]
        private Animator _thirdCombo;

        [SerializeField]
        private Animator _forthCombo;

        [SerializeField]
        private Animator _fifthCombo;

        public Animator FirstCombo
        {
            get => _firstCombo;
            set => _firstCombo = value;
        }

        public Animator SecondCombo
        {
            get => _secondCombo;
            set => _secondCombo = value;
        }

        public Animator ThirdCombo
        {
            get => _thirdCombo;
            set => _thirdCombo = value;
        }

        public Animator ForthCombo
        {
            get => _forthCombo;
            set => _forthCombo = value;
        }

        public Animator FifthCombo
        {
            get => _fifthCombo;
            set => _fifthCombo = value;
        }

        #endregion

        #region Stack

        /// <summary>
        /// Ordering by a fresh Guid per element yields a random permutation of the five keys, which
        /// is pushed so the last shuffled key pops first.
        /// </summary>
        private void PopulateStack()
        {
            var shuffledKeys = _bannerKeys.OrderBy(x => Guid.NewGuid());

            foreach (var key in shuffledKeys)
            {
                _animatorsOrder.Push(key);
            }
        }

        #endregion

        /// <summary>
        /// comboCount only gates the call. The banner shown comes from the stack, not the count, so
        /// a combo of 2 can show any of the five banners.
        /// </summary>
        public void ShowComboMessage(int comboCount)
        {
            if (comboCount < 2)
            {
                return;
            }

            // Refills lazily, so the first qualifying call and every sixth one after it start a
            // new shuffle.
            if (_animatorsOrder.Count <= 0)
            {
                PopulateStack();
            }

            var animatorIndex = _animatorsOrder.Pop();

            switch (animatorIndex)
            {
                case 2:
                    // A missing banner animator is skipped, but the sound below still plays.
                    if (FirstCombo != null)
                    {
                        FirstCombo.SetTrigger("ShowCombo");
                    }

                    AudioClips.combo1_async(
                        combo => { Singleton<OblanixSoundManager>.Instance.StartPlay(combo); });
                    break;

                case 3:
                    if (SecondCombo != null)
                    {
                        SecondCombo.SetTrigger("ShowCombo");
                    }

                    AudioClips.combo2_async(
                        combo => { Singleton<OblanixSoundManager>.Instance.StartPlay(combo); });
                    break;

                case 4:
                    if (ThirdCombo != null)
                    {
                        ThirdCombo.SetTrigger("ShowCombo");
                    }

                    AudioClips.combo3_async(
                        combo => { Singleton<OblanixSoundManager>.Instance.StartPlay(combo); });
                    break;

                case 5:
                    if (ForthCombo != null)
                    {
                        ForthCombo.SetTrigger("ShowCombo");
                    }

                    AudioClips.combo4_async(
                        combo => { Singleton<OblanixSoundManager>.Instance.StartPlay(combo); });
                    break;

                // Only key 6 reaches this branch from the stack; the >= 6 check makes any other
                // value do nothing.
                default:
                    if (animatorIndex >= 6)
                    {
                        if (FifthCombo != null)
                        {
                            FifthCombo.SetTrigger("ShowCombo");
                        }

                        AudioClips.combo5_async(
                            combo => { Singleton<OblanixSoundManager>.Instance.StartPlay(combo); });
                    }

                    break;
            }
        }
    }
}
