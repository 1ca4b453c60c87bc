// Stand-in for Unity's built-in components (Camera, 2D physics, SpriteRenderer, Animator,
// ParticleSystem), not Unity itself: nothing is drawn, and 2D physics only moves bodies and
// reports trigger overlaps (no solid collisions).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public float aspect => (float)Screen.width / Screen.height;

        // For an orthographic camera: the screen spans 2 * orthographicSize in height; z is the
        // distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        public float mass = 1;
        public Vector2 velocity;
        public bool simulated = true;

        public float rotation { get => transform.angle; set => transform.angle = value; }

        // A force acts over one physics step.
        public void AddForce(Vector2 force) => this.force += force;

        public Vector2 GetRelativeVector(Vector2 relativeVector) => transform.rotation * relativeVector;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // The box, scaled and turned with its transform, as an axis-aligned box.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                float cos = MathF.Abs(MathF.Cos(transform.angle * MathF.PI / 180)), sin = MathF.Abs(MathF.Sin(transform.angle * MathF.PI / 180));
                return new Bounds(transform.position, new Vector3(s.x * cos + s.y * sin, s.x * sin + s.y * cos, 0));
            }
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Moves the simulated bodies, then sends OnTriggerEnter2D to both objects when a body's
        // collider begins to overlap a trigger.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Component> scene = Host.ActiveComponents().ToList();
            foreach (Rigidbody2D rb in scene.OfType<Rigidbody2D>().Where(r => r.simulated))
            {
                // Velocity changes only through AddForce here: there is no gravity, drag or solid
                // collision, whereas a Unity Rigidbody2D falls under gravity at its default
                // gravity scale of 1.
                rb.velocity += rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            List<Collider2D> colliders = scene.OfType<Collider2D>().Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => !p.Item1 || !p.Item2);
            foreach (Collider2D body in colliders)
            {
                Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
                if (rb == null || !rb.simulated) continue;
                // Unlike Unity, no OnTriggerExit2D or OnTriggerStay2D is sent here; a pair that
                // stops overlapping only becomes able to send OnTriggerEnter2D again.
                foreach (Collider2D trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (!body.bounds.Intersects(trigger.bounds))
                    {
                        touching.Remove((body, trigger));
                    }
                    else if (touching.Add((body, trigger)))
                    {
                        foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnTriggerEnter2D", trigger);
                        foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnTriggerEnter2D", body);
                    }
                }
            }
        }
    }

    public class Sprite : Object { }

    public enum SpriteMaskInteraction
    {
        None,
        VisibleInsideMask,
        VisibleOutsideMask
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public SpriteMaskInteraction maskInteraction;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }
}
