/*
 * Toggles playback of one extras music track and swaps the button sprite between play and pause.
 * Awake hooks the child Button, and each click starts or stops the track through AudioManager and
 * then flips isPlaing. While the track plays, the button listens for AudioManager's stop event so
 * it can reset itself when playback ends on its own. A separate handler writes the track's clip to
 * the Documents folder through SavWav.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class ExtrasMusicButton : MonoBehaviour
    {
        public AudioClipId id;
        public Sprite playSprite;
        public Sprite pauseSprite;

        public AudioClip aud;

        public LocalizationItem localizationItem
        {
            get
            {
                if(_localisationItem == null)
                {
                    _localisationItem = GetComponentInChildren<LocalizationItem>();
                }
                return _localisationItem;
            }
        }


        private bool isPlaing;

        private Button _button;

        private LocalizationItem _localisationItem;

        private void Awake()
        {
            _button = GetComponentInChildren<Button>();
            _button.onClick.AddListener(OnMusicButtonClick);
        }

        private void OnMusicButtonClick()
        {
            if(isPlaing)
            {
                _button.image.sprite = playSprite;
                // The stop listener is removed before stopping, so a stop event raised by this
                // call would not reach this button.
                AudioManager.Instance.OnExtrasMusicStopPlaying -= OnCurrentMusicStopPlaing;
                AudioManager.Instance.StopPlayExtrasMusic();
            }
            else
            {
                _button.image.sprite = pauseSprite;
                AudioManager.Instance.StartPlayExtrasMusic(id);
                AudioManager.Instance.OnExtrasMusicStopPlaying += OnCurrentMusicStopPlaing;
            }
            
            isPlaing = !isPlaing;
        }

        private void OnCurrentMusicStopPlaing()
        {
            _button.image.sprite = playSprite;
            isPlaing = false;
        }

        public void OnBtnSaveClick()
        {
            AudioClip clip = AudioManager.Instance.GetMusicClip(id);
            // The file goes to Documents, named with the clip name followed directly by the
            // yyyy-MM-dd_HH-mm-ss timestamp. SavWav receives that path together with the clip.
            SavWav.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), clip.name + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")), clip);
        }
    }
}
