// Stand-in for the Unity engine's physics and camera: 2D box triggers that send
// OnTriggerEnter2D/OnTriggerExit2D, and 3D boxes hit by an orthographic camera's ray along +z.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = (Vector2)transform.position + offset, b = (Vector2)other.transform.position + other.offset;
            // The boxes ignore rotation and transform scale here, unlike Unity, which sizes 2D
            // colliders by the transform's lossy scale.
            return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void UpdateTriggers()
        {
            // Disabled colliders still count here, and no Rigidbody2D is needed. In Unity a
            // disabled collider never triggers, and trigger messages need a Rigidbody2D on one
            // side.
            var live = Scene.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add(live[i].id < live[j].id ? (live[i], live[j]) : (live[j], live[i]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Notify(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 != null && pair.Item2 != null)
                    Notify(pair, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Notify((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Scene.Send(m, message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Scene.Send(m, message, pair.a);
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The ray runs along +z; the nearest box whose x-y extent holds the ray is hit.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (BoxCollider box in Scene.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>()))
            {
                Vector3 c = box.transform.position + box.center;
                float front = c.z - box.size.z / 2 - ray.origin.z;
                if (System.Math.Abs(ray.origin.x - c.x) <= box.size.x / 2 && System.Math.Abs(ray.origin.y - c.y) <= box.size.y / 2
                    && c.z + box.size.z / 2 >= ray.origin.z && (hit.collider == null || front < hit.distance))
                {
                    hit.collider = box;
                    hit.distance = front;
                }
            }
            return hit.collider != null;
        }
    }

    // An orthographic camera looking along +z; orthographicSize is half the view's height in units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        private float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(
            transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel,
            transform.position.z), new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f,
            p.z - transform.position.z);
    }
}
