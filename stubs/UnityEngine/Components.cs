// Stand-ins for Unity's built-in components that the scripts use: AudioSource (it plays
// nothing aloud, it only says whether it plays), Animator (its bool parameters), Collider and
// BoxCollider (whether contacts count), and Texture.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool loop;
        public float pitch = 1f;
        public bool bypassEffects;
        public bool bypassListenerEffects;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Texture : Object
    {
    }
}
