// Stand-in for the engine's rendering, sound and animation components: Animator, AudioSource,
// ParticleSystem, Renderer, Material, TrailRenderer, LineRenderer, Projector, Camera, Mesh,
// MeshFilter, TextMesh and Texture2D. Nothing is drawn or heard: what would be is logged.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed = 1;

        public void Play(string stateName) { Player.Log("anim " + name + " " + stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName); }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class AudioSource : Behaviour
    {
        float sourceVolume = 1;

        public int priority = 128;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return sourceVolume; }
            set
            {
                if (isPlaying && value != sourceVolume)
                    Player.Log("volume " + name + " " + value.ToString(CultureInfo.InvariantCulture));
                sourceVolume = value;
            }
        }

        public void Play()
        {
            isPlaying = true;
            Player.Log("sound " + name + (sourceVolume == 0 ? " (muted)" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Player.Log("stop " + name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;

        public void Emit(int count) { Player.Log("emit " + name + " " + count); }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled = true;
        /// <summary>
        /// Unity's isVisible means some camera sees the renderer; here it only checks enabled and
        /// active in hierarchy.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Material material
        {
            // On first access this makes a new white Material, whereas Unity hands out an instance
            // of the shared material.
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Projector : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera. This returns the first
                // enabled Camera on any active object, whatever its tag.
                foreach (GameObject go in Scene.Objects)
                    if (go.activeInHierarchy && !go.pendingDestroy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                            return c;
                    }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Screen.width, h = Screen.height;
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((2 * position.x / w - 1) * tan * w / h, (2 * position.y / h - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local.normalized);
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture2D : Object
    {
    }
}
