// Stand-in for the Unity engine's physics, rendering, animation, sound and video (not Unity itself):
// nothing is drawn or heard; each device prints one short line when told to play or trigger.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box at the object's world position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own;
        /// <summary>
        /// Reading material gives a new empty Material when none was set, unlike Unity, which gives
        /// a copy of the renderer's shared material.
        /// </summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Mesh : Object
    {
        Vector3[] normalArray = new Vector3[0];
        readonly List<int[]> subMeshes = new List<int[]>();

        public Vector3[] normals { get => (Vector3[])normalArray.Clone(); set => normalArray = (Vector3[])value.Clone(); }
        public int subMeshCount => subMeshes.Count;
        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();

        public void SetTriangles(int[] triangles, int submesh)
        {
            while (subMeshes.Count <= submesh) subMeshes.Add(new int[0]);
            subMeshes[submesh] = (int[])triangles.Clone();
        }

        internal Mesh Copy()
        {
            var m = new Mesh { name = name, normals = normalArray };
            for (int i = 0; i < subMeshCount; i++) m.SetTriangles(subMeshes[i], i);
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool own;

        /// <summary>An own copy of sharedMesh at first read, which then stands as sharedMesh too.</summary>
        public Mesh mesh
        {
            get
            {
                if (!own && sharedMesh != null) sharedMesh = sharedMesh.Copy();
                own = true;
                return sharedMesh;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("(particles) " + name + ": play");
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log("(animator) " + this.name + ": " + name);
        public void Play(string stateName) => Debug.Log("(animator) " + name + ": " + stateName);
        /// <summary>
        /// Always false, unlike Unity, which gives true while the layer is in a transition.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public bool mute;
        /// <summary>
        /// Stays true after Play until Pause or Stop, unlike Unity, where it turns false once the
        /// clip has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        public float volume { get => level; set => level = System.Math.Clamp(value, 0, 1); }

        public void Play()
        {
            isPlaying = true;
            Sound(clip);
        }

        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("(audio) " + name + ": stop");
        }

        public void PlayOneShot(AudioClip clip) => Sound(clip);

        void Sound(AudioClip c)
        {
            if (!mute) Debug.Log("(audio) " + name + ": " + (c?.name ?? "no clip"));
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public void Play() => Debug.Log("(video) " + name + ": " + (clip?.name ?? "no clip"));
    }
}
