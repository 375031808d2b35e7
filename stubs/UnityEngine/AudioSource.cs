// Stand-in for the Unity engine: no sound is made; a played clip's name is printed, with the pitch
// when it is not 1, unless the source is muted.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float pitch = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            if ((object)clip == null || mute) return;
            Console.WriteLine("sound: " + clip.name + (pitch != 1f ? " (pitch " + pitch.ToString("0.##", CultureInfo.InvariantCulture) + ")" : ""));
        }
    }
}
