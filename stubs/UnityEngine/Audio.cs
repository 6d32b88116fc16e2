// Stands in for the Unity engine: AudioClip and AudioSource (prints what it plays).
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play here only sets isPlaying and prints a line, whereas Unity plays the clip.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Engine.Out.WriteLine((loop ? "bgm " : "se ") + clip.name + " vol " + volume.ToString(CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Out.WriteLine("bgm stop");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Out.WriteLine("se " + clip.name + " vol " + volumeScale.ToString(CultureInfo.InvariantCulture));
    }
}
