// Stand-in for Unity's audio (the Unity engine): AudioSource and AudioClip hold their values; nothing is played.
// A placeholder clip is `new AudioClip { name = "..." }`.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
