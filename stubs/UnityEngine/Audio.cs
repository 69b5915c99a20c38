// Stand-in for the Unity engine: sound. Each source prints a line for what the speakers would play.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        static void Say(string what, AudioClip c, float v, bool looping = false) =>
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} {1} {2:0.##}{3}", what, c?.name, v, looping ? " loop" : ""));

        public void Play()
        {
            playing = true;
            Say("play", clip, volume, loop);
        }

        public void Stop()
        {
            if (playing) Say("stop", clip, volume);
            playing = false;
        }

        /// <summary>
        /// Unlike Unity, nothing is heard: it only prints the clip and the source volume times
        /// volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => Say("play", c, volume * volumeScale);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}
