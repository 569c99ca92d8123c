/*
 * Checks the Extras menu through user commands: which windows are shown, how the art viewer pages
 * and exports a PNG, how music tracks play, pause and export as WAV, and how localized labels
 * show. Exported files land in the documents folder, are found by a name pattern and are deleted
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;
using TimeManagerEngine.Example;
using UnityEngine.UI;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class ExtrasTests : GameTest
    {
        /// <summary>
        /// Single throws on no match or several, so a file left behind by an earlier run fails the
        /// check.
        /// </summary>
        static string Saved(string pattern)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // GetFolderPath gives an empty string when the documents folder does not exist, and
            // the search then uses the current directory.
            return Directory.GetFiles(folder == "" ? "." : folder, pattern).Single();
        }

        /// <summary>
        /// Runs once for each scene with the Extras button.
        /// </summary>
        [Theory]
        [InlineData("MainMenu")]
        [InlineData("MetaMap")]
        public void ExtrasButtonsReplaceTheWindowCancelClosesAndCreditsShowsTheCredits(string scene)
        {
            StartWith("Alice");
            Do("scene " + scene);
            foreach (string panel in new[] { "Art", "Music", "Guides" })
            {
                Do("click ExtrasButton", "click " + panel + "Button");
                // Opening a panel replaces the Extras window, so the panel is the only window
                // shown.
                Assert.Equal(panel + "Panel", Windows());
                // The art panel closes with OkButton, the music and guides panels with
                // CloseButton.
                Do("click " + panel + "Panel/" + (panel == "Art" ? "OkButton" : "CloseButton"));
            }
            Do("click ExtrasButton", "click ExtrasPanel/CancelButton");
            Assert.Equal("", Windows());
            Do("click ExtrasButton", "click ExtrasPanel/CreditsButton");
            // Credits opens over Extras instead of replacing it, so both are listed.
            Assert.Equal("ExtrasPanel, CreditsPanel", Windows());
        }

        [Fact]
        public void ArtViewerStopsAtBothEndsAndSavesOnlyTheShownSprite()
        {
            StartWith("Alice");
            // Left from the first picture stays on art1, so paging stops at the start.
            Do("click ExtrasButton", "click ArtButton", "click LeftButton");
            Assert.Equal("art1", SpriteOf("ArtPanel/Image"));
            // Three steps right from art1 end on art3, so paging stops at the end.
            Do("click RightButton", "click RightButton", "click RightButton");
            Assert.Equal("art3", SpriteOf("ArtPanel/Image"));

            Texture2D picture = GameObject.Find("ArtPanel/Image").GetComponent<UnityEngine.UI.Image>().sprite.texture;
            // Pixel i gets red i % 16 and green i / 16 in 0–255 units, so on a texture 16 wide red
            // is the column and green the row counted from the bottom.
            picture.SetPixels(Enumerable.Range(0, 256).Select(i => new UnityEngine.Color(i % 16 / 255f, i / 16 / 255f, 0, 1)).ToArray());
            Do("click ArtPanel/SaveButton");
            string file = Saved("art3_*.png");
            using (var png = SixLabors.ImageSharp.Image.Load<Rgba32>(file))
            {
                Assert.Equal((8, 8), (png.Width, png.Height));
                // The corners (4, 11) and (11, 4) mean the export is the 8×8 block from column 4
                // and bottom row 4, flipped so its top row comes first.
                Assert.Equal(new Rgba32(4, 11, 0, 255), png[0, 0]);
                Assert.Equal(new Rgba32(11, 4, 0, 255), png[7, 7]);
            }
            File.Delete(file);

            Do("click ArtPanel/OkButton");
            Assert.Equal("", Windows());
        }

        [Fact]
        public void MusicButtonPlaysAndStopsAndAnotherTrackResetsIt()
        {
            StartWith("Alice");
            Do("click ExtrasButton", "click MusicButton", "click music_level_01/PlayPause");
            Assert.Contains("music: music_level_01", Game.Screen());
            Assert.Equal("pause", SpriteOf("music_level_01/PlayPause"));

            // Starting a second track switches the music and turns the first track's button back
            // to play.
            Do("click music_level_02/PlayPause");
            Assert.Contains("music: music_level_02", Game.Screen());
            Assert.Equal("play", SpriteOf("music_level_01/PlayPause"));

            Do("click music_level_02/PlayPause");
            // Pausing the playing track returns the music to the main menu track; the newline
            // makes this an exact match rather than a prefix.
            Assert.Contains("music: music_main_menu" + Environment.NewLine, Game.Screen());
            Assert.Equal("play", SpriteOf("music_level_02/PlayPause"));
        }

        [Fact]
        public void MusicButtonSavesItsTrackAsWav()
        {
            StartWith("Alice");
            AudioClip clip = AudioManager.I.GetMusicClip(AudioClipId.music_level_03);
            // Gives the first two samples known values so their 16-bit forms can be checked in the
            // file.
            clip.SetData(new[] { 0.5f, -0.25f }, 0);
            Do("click ExtrasButton", "click MusicButton", "click music_level_03/SaveButton");

            string file = Saved("music_level_03*.wav");
            using (var wav = new WaveFileReader(file))
            {
                // SampleCount counts frames, so it equals clip.samples whatever the channel count.
                Assert.Equal((16, 8000, clip.samples), (wav.WaveFormat.BitsPerSample, wav.WaveFormat.SampleRate, (int) wav.SampleCount));
                var first = new byte[4];
                wav.ReadExactly(first);
                // NAudio scales by 32767 and truncates: 0.5 gives 16383.5, stored as 16383, and
                // -0.25 gives -8191.75, stored as -8191; each takes two little-endian bytes.
                Assert.Equal(new[] { 16383, -8191 }, new[] { BitConverter.ToInt16(first, 0), BitConverter.ToInt16(first, 2) }.Select(s => (int) s));
            }
            File.Delete(file);
        }

        [Fact]
        public void LocalizedItemShowsItsTextAndANewIdAtOnce()
        {
            StartWith("Alice");
            Assert.Equal("Time Manager", Text("GameName"));
            // A new StringId shows at once, with no other call.
            GameObject.Find("GameName").GetComponent<LocalizationItem>().StringId = "music_level_02";
            Assert.Equal("Forest", Text("GameName"));

            var label = new GameObject("Label").AddComponent<Text>();
            // On an object with a UI Text, the item fills that Text as soon as its id is set.
            label.gameObject.AddComponent<LocalizationItem>().StringId = "profiles_txt_header_error";
            Assert.Equal("Error", label.text);
        }
    }
}
