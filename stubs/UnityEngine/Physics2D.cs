// Stand-in for Unity's 2D physics (not the engine): polygon colliders in world space, and the step that
// tells a moving body's object when one of its colliders begins to overlap another.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public Vector2 velocity { get; set; }

        /// Moves at once.
        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        internal List<Vector2[]> m_paths = new List<Vector2[]>();

        public bool isTrigger { get; set; }

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector2[][] WorldPaths()
        {
            return m_paths.Select(path => path.Select(p => (Vector2)transform.TransformPoint(p)).ToArray()).ToArray();
        }

        public bool OverlapPoint(Vector2 point)
        {
            return WorldPaths().Any(path => Physics2D.Inside(path, point));
        }

        internal override Component CopyState()
        {
            var copy = (Collider2D)base.CopyState();
            copy.m_paths = new List<Vector2[]>(m_paths);
            return copy;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public int pathCount
        {
            get { return m_paths.Count; }
            set { m_paths = Enumerable.Range(0, value).Select(i => i < m_paths.Count ? m_paths[i] : new Vector2[0]).ToList(); }
        }

        public void SetPath(int index, Vector2[] points)
        {
            m_paths[index] = points;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }

        public Rigidbody2D rigidbody { get; internal set; }

        public ContactPoint2D[] contacts { get; internal set; }
    }

    internal static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>();

        /// Each non-kinematic body's colliders against all others; a message where an overlap begins.
        internal static void Step()
        {
            Collider2D[] colliders = Runtime.Components(false).OfType<Collider2D>().ToArray();
            var paths = colliders.ToDictionary(c => c, c => c.WorldPaths());
            var bodies = colliders.ToDictionary(c => c, c => c.Body);
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Rigidbody2D, Collider2D, Collider2D, Vector2)>();
            foreach (Collider2D own in colliders.Where(c => bodies[c] != null && !bodies[c].isKinematic))
            {
                foreach (Collider2D other in colliders.Where(c => bodies[c] != bodies[own]))
                {
                    if (Overlap(paths[own], paths[other], out Vector2 point))
                    {
                        touching.Add((own, other));
                        if (!s_touching.Contains((own, other)))
                        {
                            begun.Add((bodies[own], own, other, point));
                        }
                    }
                }
            }
            s_touching = touching;
            foreach (var (body, own, other, point) in begun)
            {
                if (own.isTrigger || other.isTrigger)
                {
                    Runtime.SendToObject(body.gameObject, "OnTriggerEnter2D", other);
                }
                else
                {
                    Runtime.SendToObject(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, rigidbody = bodies[other], contacts = new[] { new ContactPoint2D { point = point } } });
                }
            }
        }

        private static bool Overlap(Vector2[][] a, Vector2[][] b, out Vector2 point)
        {
            foreach (Vector2[] pa in a)
            {
                foreach (Vector2[] pb in b)
                {
                    for (int i = 0; i < pa.Length; i++)
                    {
                        for (int j = 0; j < pb.Length; j++)
                        {
                            if (Cross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length], out point))
                            {
                                return true;
                            }
                        }
                    }
                    if (pa.Length > 0 && pb.Length > 0 && (Inside(pb, pa[0]) || Inside(pa, pb[0])))
                    {
                        point = Inside(pb, pa[0]) ? pa[0] : pb[0];
                        return true;
                    }
                }
            }
            point = Vector2.zero;
            return false;
        }

        private static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 point)
        {
            Vector2 r = b - a, s = d - c, ac = c - a;
            float den = r.x * s.y - r.y * s.x;
            float t = (ac.x * s.y - ac.y * s.x) / den, u = (ac.x * r.y - ac.y * r.x) / den;
            point = a + r * t;
            return den != 0f && t >= 0f && t <= 1f && u >= 0f && u <= 1f;
        }

        /// Even-odd rule, so concave outlines such as arcs count right.
        internal static bool Inside(Vector2[] polygon, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                Vector2 a = polygon[i], b = polygon[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
