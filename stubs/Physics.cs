// A stand-in for Unity's physics: plain axis-aligned boxes, gravity, drag, ground contact and trigger messages; not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse,
        VelocityChange
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float scale = mode == ForceMode.Force ? StandIn.FrameTime * Time.timeScale / mass : mode == ForceMode.Impulse ? 1f / mass : 1f;
            velocity += force * scale;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal Vector3 Min => transform.position + center - size / 2f;

        internal Vector3 Max => transform.position + center + size / 2f;
    }

    public static class Physics
    {
        private static readonly Dictionary<(int, int), (BoxCollider, BoxCollider)> _touching = new Dictionary<(int, int), (BoxCollider, BoxCollider)>();

        internal static void Clear()
        {
            _touching.Clear();
        }

        private static BoxCollider[] Colliders()
        {
            return StandIn.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<BoxCollider>()).Where(c => c.enabled && !c.Destroyed).ToArray();
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            return a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                Vector3 min = c.Min, max = c.Max;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
                float[] min = { box.Min.x, box.Min.y, box.Min.z }, max = { box.Max.x, box.Max.y, box.Max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (v[i] == 0)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / v[i], t2 = (max[i] - o[i]) / v[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// One physics step: bodies move, agents walk, bodies stand on solid boxes, then trigger messages.
        /// </summary>
        internal static void Step(float dt)
        {
            BoxCollider[] colliders = Colliders();
            foreach (Rigidbody body in StandIn.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<Rigidbody>()).ToArray())
            {
                if (body.constraints == RigidbodyConstraints.FreezeAll)
                {
                    body.velocity = Vector3.zero;
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += new Vector3(0, -9.81f * dt, 0);
                }
                body.velocity *= System.Math.Max(0, 1 - dt * body.drag);
                body.transform.position += body.velocity * dt;
                BoxCollider own = body.GetComponent<BoxCollider>();
                if (own == null || own.isTrigger)
                {
                    continue;
                }
                foreach (BoxCollider ground in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null && Overlap(own, c)))
                {
                    float sink = ground.Max.y - own.Min.y;
                    if (sink <= -body.velocity.y * dt + 0.05f)
                    {
                        body.transform.position += new Vector3(0, sink, 0);
                        body.velocity.y = System.Math.Max(0, body.velocity.y);
                    }
                }
            }
            foreach (NavMeshAgent agent in StandIn.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<NavMeshAgent>()).Where(a => a.enabled).ToArray())
            {
                agent.Move(dt);
            }
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        var key = (a.Id, b.Id);
                        now.Add(key);
                        string message = _touching.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter";
                        _touching[key] = (a, b);
                        StandIn.Send(a.gameObject, message, b);
                        StandIn.Send(b.gameObject, message, a);
                    }
                }
            }
            foreach (var key in _touching.Keys.Where(k => !now.Contains(k)).ToArray())
            {
                _touching.Remove(key);
            }
        }
    }
}
