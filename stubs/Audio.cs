// Stand-in for Unity's audio: AudioClip is a blank placeholder with a name, and a played sound is logged
// with the volume it would be heard at. Also Gizmos, which draw nothing outside the editor.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool ignoreListenerVolume, loop;
        public AudioClip clip;

        public float heardVolume => volume * (ignoreListenerVolume ? 1f : AudioListener.volume);

        public void PlayOneShot(AudioClip clip)
        {
            if (isActiveAndEnabled) Engine.Log("[sound] " + clip.name + " at " + heardVolume.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
