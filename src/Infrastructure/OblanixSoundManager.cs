using System;
using System.Collections.Generic;
using Hellmade.Sound;
using UnityEngine;
using Utilities;

namespace Infrastructure
{
    /// <summary>
    /// Plays the game's music and sounds. Nothing is heard here, so it keeps what plays: looping
    /// clips until they are stopped, one-shot clips until the reader clears them.
    /// </summary>
    public class OblanixSoundManager : Singleton<OblanixSoundManager>
    {
        #region properties

        public List<(string Clip, Audio.AudioType Type, bool Loop)> Playing { get; } =
            new List<(string Clip, Audio.AudioType Type, bool Loop)>();

        /// <summary>
        /// The settings' music switch, kept across starts; turning it off stops the music.
        /// </summary>
        public bool MusicOn
        {
            get => !ES3.KeyExists("MusicOn") || ES3.Load<bool>("MusicOn");
            set
            {
                ES3.Save("MusicOn", value);
                if (!value)
                {
                    StopAllMusic(0f);
                }
            }
        }

        public bool SoundOn
        {
            get => !ES3.KeyExists("SoundOn") || ES3.Load<bool>("SoundOn");
            set => ES3.Save("SoundOn", value);
        }

        #endregion

        #region methods

        /// <summary>
        /// Music plays only while MusicOn, every other kind only while SoundOn. Volume, source and
        /// end callback mean nothing where nothing is heard.
        /// </summary>
        public void StartPlay(AudioClip clip, Audio.AudioType audioType = Audio.AudioType.Sound, bool loop = false,
            float volume = 1f, Transform sourceTransform = null, Action onFinished = null)
        {
            if (audioType == Audio.AudioType.Music ? !MusicOn : !SoundOn)
            {
                return;
            }

            Playing.Add((clip.name, audioType, loop));
        }

        /// <summary>
        /// Stops the music at once; there is no fade to wait for.
        /// </summary>
        public void StopAllMusic(float fadeOutSeconds)
        {
            Playing.RemoveAll(p => p.Type == Audio.AudioType.Music);
        }

        #endregion
    }
}
