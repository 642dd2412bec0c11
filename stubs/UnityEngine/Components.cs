// Stand-in for Unity's small engine components (Canvas, CanvasGroup, Animator, AudioSource, Camera,
// renderers, mesh and colliders): plain holders of their settings. Nothing is drawn, animated,
// heard or collided; an AudioSource's position moves with the clock while it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        bool m_Interactable = true;
        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        /// <summary>Off makes every Selectable under it not interactable.</summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    /// <summary>Keeps the bool parameters that the scripts set; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        /// <summary>Back to the default state: the parameters return to their defaults.</summary>
        public void Rebind() { m_Bools.Clear(); }
        public void StartPlayback() { }
        public void StopPlayback() { }
    }

    /// <summary>
    /// Plays its clip on the unscaled clock: isPlaying from Play until Stop or the clip's length has
    /// passed, and time is the position in the clip meanwhile (0 when not playing).
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        float Elapsed { get { return Time.unscaledTime - m_StartedAt; } }
        public bool isPlaying { get { return m_Playing && isActiveAndEnabled && m_Clip != null && Elapsed < m_Clip.length; } }
        public float time { get { return isPlaying ? Elapsed : 0f; } }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogError("Can not play a disabled audio source"); return; }
            m_Playing = true;
            m_StartedAt = Time.unscaledTime;
        }
        public void Stop() { m_Playing = false; }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.FirstOrDefault(c => c.gameObject.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>A renderer always has a material: one is made when none was given.</summary>
        public Material material
        {
            get { if (m_Material == null) m_Material = new Material { name = name + " (Instance)" }; return m_Material; }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        /// <summary>Made empty on first use when none was given.</summary>
        public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh { name = name }; return m_Mesh; } set { m_Mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }
}
