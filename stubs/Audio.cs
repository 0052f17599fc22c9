// Stand-in for Unity's audio: AudioClip, AudioSource and UnityEngine.Audio.AudioMixer. No sound is made; a
// source keeps what it played, so the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        internal static readonly List<string> playedAtPoint = new List<string>();
        internal List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            played.Add(clip ? clip.name : "(none)");
        }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { played.Add(clip ? clip.name : "(none)"); }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { playedAtPoint.Add(clip ? clip.name : "(none)"); }

        internal override void Cloned()
        {
            base.Cloned();
            played = new List<string>();
        }
    }

    namespace Audio
    {
        public class AudioMixer : Object
        {
            internal readonly SortedDictionary<string, float> values = new SortedDictionary<string, float>();
            public bool SetFloat(string name, float value) { values[name] = value; return true; }
            public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
        }
    }
}
