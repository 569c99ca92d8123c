// Stand-in for the SavWav script, which writes an AudioClip as a WAV file; NAudio does the writing.
using System.IO;
using NAudio.Wave;
using UnityEngine;

public static class SavWav
{
    /// <summary>
    /// Writes the clip as 16-bit PCM, adding ".wav" when the path lacks it.
    /// </summary>
    public static bool Save(string filename, AudioClip clip)
    {
        if (!filename.ToLower().EndsWith(".wav")) filename += ".wav";
        var samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        using var writer = new WaveFileWriter(filename, new WaveFormat(clip.frequency, 16, clip.channels));
        writer.WriteSamples(samples, 0, samples.Length);
        return true;
    }
}
