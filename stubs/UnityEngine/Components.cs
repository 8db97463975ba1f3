// Stand-in for the Unity engine: components that draw, play or sense (renderers, camera, animation, audio,
// colliders, particles). Nothing is drawn, played or simulated: each keeps the values set on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public Material sharedMaterial { get => mat; set => mat = value; }
        // A per-renderer copy, made on first use, as in Unity.
        public Material material
        {
            get { if (mat != null && !copied) { mat = new Material(mat); copied = true; } return mat ??= new Material((Shader)null); }
            set { mat = value; copied = true; }
        }
        bool copied;
        /// <summary>
        /// Only one material slot is kept: the getter gives a one-element array holding the
        /// per-renderer copy, and the setter keeps element 0 (null for an empty array). Unity's
        /// materials covers every material slot of the renderer.
        /// </summary>
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, depth;
        public int cullingMask = -1;

        // The first enabled camera tagged MainCamera.
        public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float Aspect => (float)Screen.width / Screen.height;
        // Viewport (0..1 across the screen, z the distance in front of the camera) from a world point.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            Vector3 s = transform.lossyScale; v = new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
            float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0) h = 1e-6f;
            return new Vector3(0.5f + v.x / (h * Aspect) * 0.5f, 0.5f + v.y / h * 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h * Aspect, (v.y - 0.5f) * 2 * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            // A perspective ray here starts at the camera position and passes through the
            // near-plane point, whereas Unity starts the ray on the near plane.
            return orthographic ? new Ray(near, transform.forward) : new Ray(transform.position, near - transform.position);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Any parameter name is stored and nothing here reads it back, whereas Unity warns when
        /// the controller has no such parameter.
        /// </summary>
        public void SetInteger(string name, int value) => ints[name] = value;
    }

    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

    public struct AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public float length;
        public AnimationEvent[] events => eventList.ToArray();
        public void AddEvent(AnimationEvent e) => eventList.Add(e);
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1, time;
        public bool enabled;
        public float length => clip != null ? clip.length : 0;
    }

    // Keeps its clips' states; Play marks the state playing and restarts its time, nothing moves. On a
    // placeholder model a clip it lacks is made blank (length 0) when asked for, as a missing child is.
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationCullingType cullingType;
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                if (s == null && go.placeholder) states.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name } });
                return s;
            }
        }
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, clip = clip });
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) o.enabled = false;
            // The time is rewound even when this state is already playing, whereas Unity's Play
            // leaves an animation that is already playing unrewound.
            s.enabled = true; s.time = 0;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
        public bool IsPlaying(string name) => this[name]?.enabled == true;
        public AnimationClip GetClip(string name) => this[name]?.clip;
    }

    // Keys come from the editor, which is not here; a curve without keys evaluates to 0, as in Unity.
    public class AnimationCurve
    {
        public float Evaluate(float time) => 0;
    }

    public class AudioListener : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1, startSpeed = 5;
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear(bool withChildren = true) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    /// <summary>
    /// The min and max arguments are dropped, unlike Unity, which keeps them in the attribute's min
    /// and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
