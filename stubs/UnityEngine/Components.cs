// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): assets and data-only components, the
// camera, and the 2D physics of boxes that the game's scripts use. Art and sound are named blanks.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component { }

    public class Rigidbody2D : Component { }

    // One pixel is one world unit.
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    // Its box is centred at the object's position plus offset; offset and size scale with the object.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        Vector2 Centre => transform.position + Transform.Scale(transform.lossyScale, offset);

        // Half the width and the height.
        Vector2 Half
        {
            get
            {
                Vector2 box = Transform.Scale(transform.lossyScale, size);
                return new Vector2(Math.Abs(box.x) / 2, Math.Abs(box.y) / 2);
            }
        }

        internal bool Holds(Vector2 point, Vector2 margin = default)
        {
            Vector2 centre = Centre, half = Half;
            return Math.Abs(point.x - centre.x) < half.x + margin.x && Math.Abs(point.y - centre.y) < half.y + margin.y;
        }

        internal bool Overlaps(BoxCollider2D other) => Holds(other.Centre, other.Half);
    }

    // collider is the other object's; otherCollider is the receiving object's own.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Colliders().FirstOrDefault(c => c.Holds(point));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text;
    }
}
