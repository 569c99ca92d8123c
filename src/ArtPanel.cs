/*
 * Shows one sprite at a time from an inspector-filled list, steps through it with left and right
 * buttons, and can export the sprite on screen as a PNG in the user's Documents folder. Start
 * wires both buttons and shows the first image. Each step clamps the shared index and then
 * refreshes the Image through ChangeCurrentIndex. The save handler copies only the sprite's
 * rectangle from its source texture into a new texture, encodes it and writes the bytes. The two
 * OK handlers close the panel through either the map scene's window manager or the main menu's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class ArtPanel : wqWindowCustomClip
    {
        public List<Sprite> images;

        public Image currentImage;

        public Button LeftButton;
        public Button RightButton;

        /// <summary>
        /// Index into images for the sprite on screen. The step handlers clamp it to
        /// 0..images.Count - 1, so stepping past either end stays on the end image instead of
        /// wrapping around.
        /// </summary>
        private int _currentIndex;

        private void Start()
        {
            LeftButton.onClick.AddListener(OnLeftButtonClick);
            RightButton.onClick.AddListener(OnRightButtonClick);
            _currentIndex = 0;
            ChangeCurrentIndex();
        }

        private void ChangeCurrentIndex()
        {
            Debug.Log(_currentIndex);
            currentImage.sprite = images[_currentIndex];
        }

        public void OnButtonClick_Ok()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
        }

        public void OnButtonClick_Ok_InMainMenu()
        {
            MainMenuManager.Instance.windowManager.HideWnd(this);
        }

        private void OnLeftButtonClick()
        {
            _currentIndex--;

            if (_currentIndex < 0)
            {
                _currentIndex = 0;
            }

            ChangeCurrentIndex();
        }

        private void OnRightButtonClick()
        {
            _currentIndex++;

            if (_currentIndex >= images.Count)
            {
                _currentIndex = images.Count - 1;
            }

            ChangeCurrentIndex();
        }


        public void OnBtnSaveClick()
        {
            Texture2D texture = new Texture2D((int) images[_currentIndex].textureRect.width, (int) images[_currentIndex].textureRect.height);
            // Unity can only read pixels from a texture marked readable. Only the sprite's
            // textureRect is read, so a sprite packed into an atlas exports just its own area.
            Color[] pixels = images[_currentIndex].texture.GetPixels(
                (int) images[_currentIndex].textureRect.x,
                (int) images[_currentIndex].textureRect.y,
                (int) images[_currentIndex].textureRect.width,
                (int) images[_currentIndex].textureRect.height);

            texture.SetPixels(pixels);
            texture.Apply();

            string filename = ScreenShotName(images[_currentIndex].name);
            var bytes = texture.EncodeToPNG();
            // The temporary texture is destroyed as soon as its PNG bytes exist, before the file
            // is written.
            Destroy(texture);
            File.WriteAllBytes(filename, bytes);

            Debug.Log($"Took screenshot to: {filename}");
        }

        /// <summary>
        /// Example: name "art1" gives "&lt;Documents&gt;/art1_2024-01-31_14-05-09.png".
        /// </summary>
        public static string ScreenShotName(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), string.Format("{0}_{1}.png",
                name,
                System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")));
        }
    }
}
