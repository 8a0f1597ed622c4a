// Stand-in for Unity: audio, animator, line renderer, canvas and GUI text. Nothing is heard or drawn:
// sounds and animator triggers print a line.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Play prints "[sound] NAME VOLUME" at the source's volume, PlayOneShot at the level it is given;
    /// isPlaying stays true for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        float end = float.MinValue;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;

        public bool isPlaying
        {
            get { return Time.unscaledTime < end; }
        }

        public void Play()
        {
            Sound(clip, volume);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Sound(clip, volumeScale);
        }

        void Sound(AudioClip played, float level)
        {
            Console.WriteLine("[sound] " + played.name + " " + level.ToString(CultureInfo.InvariantCulture));
            end = Time.unscaledTime + played.length;
        }
    }

    /// <summary>A store of parameters and a current state that only the host sets; it fires no events itself.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = string.Empty;

        public bool isInitialized
        {
            get { return true; }
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine("[animator] " + gameObject.name + " " + name);
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public void Rebind()
        {
            parameters.Clear();
            state = string.Empty;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        /// <summary>Nothing is drawn, so width and colours are not kept.</summary>
        public void SetWidth(float start, float end)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class GUIText : Behaviour
    {
    }
}
