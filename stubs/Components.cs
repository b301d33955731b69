// Stand-in for Unity's built-in components: rendering state is only kept, physics is plain
// (gravity and forces into velocity and position, no collisions), and the camera is orthographic
// over a fixed 1280x720 screen at 72 pixels a unit. Written from the scripts' calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        internal bool visible;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public float emissionRate = 10;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { Stop(); }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        Vector2 force;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 f) { force += f; }

        internal void Step(float dt)
        {
            Vector2 f = force;
            force = Vector2.zero;
            if (isKinematic) return;
            velocity += (Physics2D.gravity * gravityScale + f / mass) * dt;
            if (constraints == RigidbodyConstraints2D.FreezePositionX) velocity.x = 0;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The ray runs along the view, so it hits the enabled circle that holds its origin point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            CircleCollider2D hit = Engine.Running<CircleCollider2D>().FirstOrDefault(c =>
                c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 &&
                ((Vector2)c.transform.position - origin).sqrMagnitude <= c.radius * c.radius);
            return new RaycastHit2D { collider = hit };
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public class Camera : Behaviour
    {
        public const float Width = 1280, Height = 720, PixelsPerUnit = 72;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Width / 2) / PixelsPerUnit, c.y + (p.y - Height / 2) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Width / 2 + (p.x - c.x) * PixelsPerUnit, Height / 2 + (p.y - c.y) * PixelsPerUnit, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = new Vector3(0, 0, 1) };
        }

        internal bool Sees(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return s.x >= 0 && s.x <= Width && s.y >= 0 && s.y <= Height;
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    /// <summary>Text resources are files under Resources/ beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }
}
