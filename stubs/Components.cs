// A stand-in for Unity's animator, audio, navigation, UI, TextMeshPro and post-processing components; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Set by the host: the methods that each trigger's clip calls as animation events.
        /// </summary>
        public Dictionary<string, string[]> Events = new Dictionary<string, string[]>();
        [NonSerialized] private readonly Dictionary<string, int> _triggers = new Dictionary<string, int>();
        [NonSerialized] private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            _triggers.TryAdd(name, StandIn.Frame);
        }

        public void ResetTrigger(string name)
        {
            _triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        /// <summary>
        /// A trigger set on an earlier frame plays its clip: its events reach this object, then it clears.
        /// </summary>
        internal void FireEvents()
        {
            foreach (var trigger in _triggers.Where(t => t.Value < StandIn.Frame && Events.ContainsKey(t.Key)).ToArray())
            {
                _triggers.Remove(trigger.Key);
                foreach (string method in Events[trigger.Key])
                {
                    if (!Destroyed)
                    {
                        StandIn.Send(gameObject, method);
                    }
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>
    /// No speaker: each sound played prints its clip and volume.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                StandIn.Out.WriteLine($"sound {clip.name} volume {volume}{(loop ? " looping" : "")}");
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight toward its destination; no navigation mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float baseOffset;
        public bool isStopped;
        public bool updatePosition = true;
        public Vector3 velocity;
        [NonSerialized] private Vector3? _next, _destination;

        public Vector3 nextPosition
        {
            get => _next ?? transform.position - new Vector3(0, baseOffset, 0);
            set => _next = value;
        }

        public float remainingDistance
        {
            get
            {
                Vector3 left = (_destination ?? nextPosition) - nextPosition;
                return new Vector3(left.x, 0, left.z).magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            _next = newPosition;
            Follow();
            return true;
        }

        private void Follow()
        {
            if (updatePosition)
            {
                transform.position = nextPosition + new Vector3(0, baseOffset, 0);
            }
        }

        internal void Move(float dt)
        {
            Vector3 left = (_destination ?? nextPosition) - nextPosition;
            left.y = 0;
            float distance = left.magnitude;
            velocity = Vector3.zero;
            if (!isStopped && distance > stoppingDistance)
            {
                velocity = left.normalized * speed;
                nextPosition += left.normalized * System.Math.Min(speed * dt, distance - stoppingDistance);
            }
            Follow();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        private float _value;

        public float value
        {
            get => _value;
            set => _value = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile = new VolumeProfile();
    }

    public class ClampedFloatParameter
    {
        public float value;
    }
}

namespace UnityEngine.Rendering.HighDefinition
{
    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter opacity = new ClampedFloatParameter();
    }
}
