using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Plays the music, and the extras tracks in its place. The scene gives the clips.
    /// </summary>
    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        public List<AudioClip> musicClips = new List<AudioClip>();

        /// <summary>
        /// Raised when an extras track stops: at its end, on request, or when another takes its
        /// place.
        /// </summary>
        public event Action OnExtrasMusicStopPlaying;

        private AudioSource musicSource;
        private AudioSource extrasSource;

        protected override void Awake()
        {
            base.Awake();

            if (Instance == this)
            {
                musicSource = gameObject.AddComponent<AudioSource>();
                musicSource.loop = true;
                extrasSource = gameObject.AddComponent<AudioSource>();
            }
        }

        private void Update()
        {
            if (extrasSource.clip && !extrasSource.isPlaying)
            {
                StopPlayExtrasMusic();
            }
        }

        public AudioClip GetMusicClip(AudioClipId id)
        {
            return musicClips.Find(clip => clip.name == id.ToString());
        }

        public void PlayMusic(AudioClipId id)
        {
            musicSource.clip = GetMusicClip(id);
            musicSource.Play();
        }

        /// <summary>
        /// The level tracks in turn: level 1 the first, and after the last the first again.
        /// </summary>
        public void PlayMusic(int level)
        {
            int levelTracks = Enum.GetValues(typeof(AudioClipId)).Length - 1;
            PlayMusic((AudioClipId) (1 + (level - 1) % levelTracks));
        }

        public void StopAllTasks()
        {
            musicSource.Stop();
            extrasSource.Stop();
            extrasSource.clip = null;
        }

        public void StartPlayExtrasMusic(AudioClipId id)
        {
            if (extrasSource.clip)
            {
                StopPlayExtrasMusic();
            }

            musicSource.Stop();
            extrasSource.clip = GetMusicClip(id);
            extrasSource.Play();
        }

        /// <summary>
        /// Stops the extras track; the music comes back.
        /// </summary>
        public void StopPlayExtrasMusic()
        {
            extrasSource.Stop();
            extrasSource.clip = null;
            musicSource.Play();
            OnExtrasMusicStopPlaying?.Invoke();
        }
    }
}
