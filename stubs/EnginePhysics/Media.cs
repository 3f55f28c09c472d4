// Stand-ins for UnityEngine.Animation, AudioSource, AudioClip, ParticleSystem, Renderer, MeshRenderer,
// Material, Texture, Texture2D and GUI. Nothing is drawn or played: Animation and AudioSource record
// what was asked (lastPlayed/playCount, AudioSource.PlayLog); GUI draws nothing and keeps
// what the latest frame drew (GUI.drawn: each texture with its screen rect, groups applied, and the
// behaviour whose OnGUI drew it).
using System.Collections.Generic;

namespace UnityEngine;

public class Animation : Behaviour
{
    public string lastPlayed;   // clip name of the last Play call
    public int playCount;       // number of Play calls

    public bool Play(string animation)
    {
        lastPlayed = animation;
        playCount++;
        return true;
    }
}

public class AudioClip : Object
{
    public float length { get; } = 1f;   // seconds; blank clips last one second
}

public class AudioSource : Behaviour
{
    // Last sounds started by any AudioSource ("clip name" or "(none)"), oldest first, at most 256.
    public static readonly List<string> PlayLog = new List<string>();

    public AudioClip clip;
    public float volume = 1f;
    public bool loop;
    public bool mute;
    public float minDistance = 1f;
    public float maxDistance = 500f;
    public int playCount;

    public void Play()
    {
        playCount++;
        PlayLog.Add(clip != null ? clip.name : "(none)");
        if (PlayLog.Count > 256) PlayLog.RemoveAt(0);
    }

    public void Stop() { }
}

public class ParticleSystem : Component
{
    internal float m_Duration = 5f;
    internal bool m_EmissionEnabled = true;

    public MainModule main => new MainModule(this);
    public EmissionModule emission => new EmissionModule(this);

    // Module structs point at their system, as in Unity: setting through a copy changes the system.
    public struct MainModule
    {
        readonly ParticleSystem m_System;
        internal MainModule(ParticleSystem ps) { m_System = ps; }
        public float duration => m_System.m_Duration;
    }

    public struct EmissionModule
    {
        readonly ParticleSystem m_System;
        internal EmissionModule(ParticleSystem ps) { m_System = ps; }
        public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
    }
}

public class Texture : Object
{
    public int width, height;
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Material : Object
{
    internal Renderer m_Owner;

    public Color color = Color.white;
    public Texture mainTexture;

    public Material() { }
    public Material(Material source)
    {
        name = source.name; color = source.color; mainTexture = source.mainTexture;
    }

    public void SetTextureOffset(string name, Vector2 value) { }
}

public class Renderer : Component
{
    Material m_Material;

    // As in Unity, reading material gives this renderer its own instance (a copy of the shared one).
    public Material material
    {
        get
        {
            if (m_Material == null || !ReferenceEquals(m_Material.m_Owner, this))
                m_Material = new Material(m_Material ?? new Material()) { m_Owner = this };
            return m_Material;
        }
    }
}

public class MeshRenderer : Renderer
{
}

public static class GUI
{
    // One texture drawn: where (screen pixels, top-left origin), what, and whose OnGUI drew it.
    public struct Drawing
    {
        public Rect position;
        public Texture image;
        public MonoBehaviour owner;
    }

    static readonly List<Drawing> s_Drawn = new List<Drawing>();
    static int s_Frame = -1;
    static Vector2 s_Group;
    internal static MonoBehaviour s_Owner;   // set by the engine's OnGUI pass

    // Empty when the latest frame drew nothing.
    public static List<Drawing> drawn
    {
        get { if (s_Frame != Time.s_FrameCount) s_Drawn.Clear(); return s_Drawn; }
    }

    public static void BeginGroup(Rect position) { s_Group = new Vector2(position.x, position.y); }
    public static void EndGroup() { s_Group = Vector2.zero; }

    public static void DrawTexture(Rect position, Texture image)
    {
        if (s_Frame != Time.s_FrameCount) { s_Drawn.Clear(); s_Frame = Time.s_FrameCount; }
        s_Drawn.Add(new Drawing { position = new Rect(position.x + s_Group.x, position.y + s_Group.y, position.width, position.height), image = image, owner = s_Owner });
    }
}
