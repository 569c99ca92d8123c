// Stand-in for the Unity engine's rendering, animation, texture and audio types, so the game's
// scripts run here without the engine. Nothing is drawn or heard; each keeps what it is given.
using System;
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Every animation played, in order.
        /// </summary>
        public readonly List<string> played = new List<string>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            Play("default");
        }

        public void Play(string animation)
        {
            played.Add(animation);
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
        private float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return (float) samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                data = new float[lengthSamples * channels]
            };
        }

        public bool GetData(float[] target, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, target, 0, Math.Min(target.Length, data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] source, int offsetSamples)
        {
            Array.Copy(source, 0, data, offsetSamples * channels, Math.Min(source.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    /// <summary>
    /// Plays a clip on the frame clock: it stops playing once the clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float startTime;
        private bool playing;

        public AudioClip clip;
        public bool loop;

        public bool isPlaying
        {
            get { return playing && clip && (loop || Time.time - startTime < clip.length); }
        }

        public void Play()
        {
            startTime = Time.time;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>
    /// Pixels kept bottom row first, as the engine has them.
    /// </summary>
    public class Texture2D : Object
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; }
        public int height { get; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// The engine uploads the pixels here; there is nothing to upload to.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// A PNG of the pixels, top row first.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            using var image = new Image<Rgba32>(width, height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    image[x, y] = new Rgba32(c.r, c.g, c.b, c.a);
                }
            }
            using var stream = new MemoryStream();
            image.SaveAsPng(stream);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, textureRect = rect };
        }
    }
}
