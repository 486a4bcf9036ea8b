// A stand-in for the Unity engine: objects, behaviours and assets, with only the members the
// game's scripts and the host call.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // As in Unity, an object reference tests true when it is set.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null);
        }
    }

    public class MonoBehaviour : Object
    {
        private bool bEnabled = true;

        public GameObject gameObject = new GameObject();

        // Switching a behaviour on calls its OnEnable, as Unity does.
        public bool enabled
        {
            get { return bEnabled; }
            set
            {
                bool bSwitchedOn = value && !bEnabled;
                bEnabled = value;
                if (bSwitchedOn)
                {
                    MethodInfo onEnable = GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (onEnable != null)
                    {
                        onEnable.Invoke(this, null);
                    }
                }
            }
        }

        public AudioSource audio
        {
            get { return gameObject.audio; }
        }
    }

    public class GameObject : Object
    {
        public AudioSource audio;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Object
    {
        public bool enabled = true;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }
    }

    public class GUIText : Object
    {
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
