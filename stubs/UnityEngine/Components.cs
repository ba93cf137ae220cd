// Stand-in for the Unity engine (not Unity itself): plain 2D physics, the camera, sprites,
// animation records, particles, sound sources, the UI, the audio mixer and events. No renderer,
// no sound output, no real physics engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>Half width and height of the box this collider is taken as.</summary>
        internal abstract Vector2 HalfSize { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size / 2;
    }

    /// <summary>Taken as a box of the given size.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfSize => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(Collider2D other) { gameObject = other.gameObject; }
    }

    public class Rigidbody2D : Component
    {
        public static readonly Vector2 gravity = new Vector2(0, -9.81f);
        public Vector2 velocity;
        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
        public void AddRelativeForce(Vector2 f, ForceMode2D mode) => AddForce(transform.rotation * f, mode);
        public void AddTorque(float t, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += t / mass;
            else torque += t;
        }

        internal void Step(float dt)
        {
            velocity += (force / mass + gravity * gravityScale) * dt;
            angularVelocity += torque / mass * dt;
            force = new Vector2(0, 0);
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
        }
    }

    /// <summary>Bodies move each fixed step; overlapping colliders get their enter messages once.</summary>
    internal static class Physics2DWorld
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        internal static void Clear() => touching.Clear();

        static List<T> Live<T>() where T : Component =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        internal static void Step(float dt)
        {
            foreach (var body in Live<Rigidbody2D>()) body.Step(dt);
            var colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Overlap(a, b)) continue;
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    if (bodyA == null && bodyB == null) continue;
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                    if (a.isTrigger || b.isTrigger || (bodyA == null) == (bodyB == null)) continue;
                    if (bodyA != null) PushOut(bodyA, a, b);
                    else PushOut(bodyB, b, a);
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Contact(a, b);
                Contact(b, a);
            }
        }

        /// <summary>
        /// The plainest contact response: a solid body is moved out of a solid collider that has no
        /// body along the shallower axis, and loses the part of its velocity that points into it.
        /// </summary>
        static void PushOut(Rigidbody2D body, Collider2D self, Collider2D wall)
        {
            Vector2 at = self.transform.position, centre = wall.transform.position, reach = self.HalfSize + wall.HalfSize;
            float sideX = at.x < centre.x ? -1 : 1, sideY = at.y < centre.y ? -1 : 1;
            if (reach.x - Math.Abs(at.x - centre.x) < reach.y - Math.Abs(at.y - centre.y))
            {
                at.x = centre.x + sideX * reach.x;
                if (body.velocity.x * sideX < 0) body.velocity.x = 0;
            }
            else
            {
                at.y = centre.y + sideY * reach.y;
                if (body.velocity.y * sideY < 0) body.velocity.y = 0;
            }
            self.transform.position = new Vector3(at.x, at.y, self.transform.position.z);
        }

        static void Contact(Collider2D self, Collider2D other)
        {
            if (self.isTrigger || other.isTrigger) EngineHost.SendToObject(self.gameObject, "OnTriggerEnter2D", other);
            else EngineHost.SendToObject(self.gameObject, "OnCollisionEnter2D", new Collision2D(other));
        }

        /// <summary>
        /// Boxes are compared axis-aligned at the transform's position, ignoring rotation, scale
        /// and any collider offset; Unity's colliders take all three into account.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb) return Vector2.Distance(pa, pb) < ca.radius + cb.radius;
            if (b is CircleCollider2D circle) return Distance(a, pb) < circle.radius;
            if (a is CircleCollider2D circleA) return Distance(b, pa) < circleA.radius;
            Vector2 ha = a.HalfSize, hb = b.HalfSize;
            return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        /// <summary>From a point to the nearest point of a collider's box.</summary>
        static float Distance(Collider2D box, Vector2 point)
        {
            Vector2 centre = box.transform.position, half = box.HalfSize;
            var nearest = new Vector2(Math.Clamp(point.x, centre.x - half.x, centre.x + half.x), Math.Clamp(point.y, centre.y - half.y, centre.y + half.y));
            return Vector2.Distance(nearest, point);
        }

        static bool Contains(Collider2D c, Vector2 point) =>
            c is CircleCollider2D circle ? Vector2.Distance(c.transform.position, point) <= circle.radius : Distance(c, point) == 0;

        /// <summary>
        /// OnMouseDown goes to the newest object under the mouse that handles it: with no depth here,
        /// that stands for the object the engine's ray from the camera meets first.
        /// </summary>
        internal static void MouseDown()
        {
            var camera = Camera.main;
            if (camera == null) return;
            Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
            var hit = Live<Collider2D>().LastOrDefault(c => c.enabled && Contains(c, point) && EngineHost.Handles(c.gameObject, "OnMouseDown"));
            if (hit != null) EngineHost.SendToObject(hit.gameObject, "OnMouseDown", null);
        }
    }

    public class Camera : Behaviour
    {
        // The plain screen: 1920 x 1080 pixels, 100 pixels a world unit, centred on the camera.
        public const float ScreenWidth = 1920, ScreenHeight = 1080, PixelsPerUnit = 100;

        public static Camera main => EngineHost.objects
            .Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// The mapping is a fixed 100 pixels a unit on a 1920 x 1080 screen, and the point's z is
        /// added to the camera's z. In Unity, an orthographic camera maps by its size and the real
        /// screen, and z is a distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
            new Vector3((p.x - ScreenWidth / 2) / PixelsPerUnit, (p.y - ScreenHeight / 2) / PixelsPerUnit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var d = w - transform.position;
            return new Vector3(d.x * PixelsPerUnit + ScreenWidth / 2, d.y * PixelsPerUnit + ScreenHeight / 2, d.z);
        }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material("Sprites-Default");
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Records the clips it is asked to play.</summary>
    public class Animation : Behaviour
    {
        public List<string> played = new List<string>();
        internal override void OnAwake() => played = new List<string>();
        /// <summary>
        /// Returns true for any name; Unity's Play returns false when no such clip exists.
        /// </summary>
        public bool Play(string animation)
        {
            played.Add(animation);
            return true;
        }
    }

    /// <summary>Records the triggers it is given.</summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        internal override void OnAwake() => triggers = new List<string>();
        /// <summary>
        /// No controller runs, so a trigger changes no state and fires no animation events, unlike
        /// Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component
    {
        float rate = 10;
        Color startColor = Color.white;
        /// <summary>
        /// isPlaying stays false until Play is called, whereas Unity's particle systems play on
        /// awake by default.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }

    /// <summary>No sound is output: a source only knows whether it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        internal override void OnAwake()
        {
            if (playOnAwake && enabled) Play();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(l => l(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white };
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        /// <summary>Kept between minValue and maxValue.</summary>
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Toggle : Behaviour
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        /// <summary>A new value raises onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
        /// <summary>
        /// Accepts and stores any name and always returns true; Unity's returns false for a
        /// parameter that the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; }
        public AudioMixerGroup(AudioMixer mixer) { audioMixer = mixer; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; }
        public AudioMixerSnapshot(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }
        /// <summary>Makes this snapshot its mixer's current one.</summary>
        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
