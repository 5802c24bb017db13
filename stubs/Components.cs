// Stand-in for the engine (Unity): cameras, 2D physics as plain boxes with no rotation, and the
// look and sound components, which are data here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect = 1.6f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Screen units are world units; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x, position.y, transform.position.z + position.z);
    }

    /// <summary>A box: its centre is the object's position plus the offset, its size is scaled by
    /// the object's own scale.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 center => (Vector2)transform.position + offset;
        internal Vector2 half => new Vector2(Mathf.Abs(size.x * transform.localScale.x) / 2, Mathf.Abs(size.y * transform.localScale.y) / 2);

        internal bool Contains(Vector2 p) => Mathf.Abs(p.x - center.x) <= half.x && Mathf.Abs(p.y - center.y) <= half.y;

        internal bool Overlaps(Collider2D other) =>
            Mathf.Abs(center.x - other.center.x) < half.x + other.half.x && Mathf.Abs(center.y - other.center.y) < half.y + other.half.y;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Colliders() =>
            PlayerLoop.objects.Where(o => o.live && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).OrderBy(c => c.id);

        /// <summary>
        /// With a zero direction, a point test: the box that holds the point, a solid one before a
        /// trigger, the older first. Otherwise the nearest solid box along the ray that does not
        /// hold the origin, with the normal of the face that the ray enters.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var hit = new RaycastHit2D { point = origin };
            if (direction == Vector2.zero)
            {
                hit.collider = Colliders().Where(c => c.Contains(origin)).OrderBy(c => c.isTrigger).FirstOrDefault();
                return hit;
            }
            Vector2 d = direction.normalized;
            hit.distance = distance;
            foreach (Collider2D c in Colliders().Where(c => !c.isTrigger && !c.Contains(origin)))
            {
                float enterX = Enter(origin.x, d.x, c.center.x, c.half.x, out float exitX);
                float enterY = Enter(origin.y, d.y, c.center.y, c.half.y, out float exitY);
                float enter = System.Math.Max(enterX, enterY);
                if (enter < 0 || enter > System.Math.Min(exitX, exitY) || enter >= hit.distance) continue;
                hit.collider = c;
                hit.distance = enter;
                hit.point = origin + d * enter;
                hit.normal = enterX > enterY ? new Vector2(-System.Math.Sign(d.x), 0) : new Vector2(0, -System.Math.Sign(d.y));
            }
            if (hit.collider == null) hit.distance = 0;
            return hit;
        }

        // Where a ray along one axis enters and leaves a slab.
        static float Enter(float origin, float d, float center, float half, out float exit)
        {
            if (d == 0)
            {
                bool inside = Mathf.Abs(origin - center) <= half;
                exit = inside ? float.PositiveInfinity : float.NegativeInfinity;
                return inside ? float.NegativeInfinity : float.PositiveInfinity;
            }
            float t1 = (center - half - origin) / d, t2 = (center + half - origin) / d;
            exit = System.Math.Max(t1, t2);
            return System.Math.Min(t1, t2);
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] points = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1, startSpeed = 1, startLifetime = 1;
        public bool isPlaying { get; private set; }
        public void Clear() { }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    // Play makes it play until Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool raycastTarget = true;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public readonly SliderEvent onValueChanged = new SliderEvent();

        // A new value calls the listeners that the scene gave the slider.
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public class SliderEvent
        {
            readonly List<System.Action<float>> listeners = new List<System.Action<float>>();
            public void AddListener(System.Action<float> call) => listeners.Add(call);
            public void Invoke(float value) => listeners.ForEach(l => l(value));
        }
    }
}
