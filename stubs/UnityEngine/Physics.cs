// Stand-in for the Unity engine's physics, plain: rigid bodies under gravity, a sphere that bounces
// off axis-aligned boxes, box triggers, and Physics.Linecast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        /// <summary>
        /// Only Impulse exists in this stub, unlike Unity's ForceMode, which also has Force,
        /// Acceleration and VelocityChange.
        /// </summary>
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored and the change is torque divided by mass, unlike Unity, where an
            // impulse torque changes angular velocity through the body's inertia tensor.
            angularVelocity += torque / mass;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        /// <summary>Where along from + t·d the segment enters the shape: t in [0, 1], or -1 when it misses.</summary>
        internal abstract float Enter(Vector3 from, Vector3 d);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Enter(Vector3 from, Vector3 d)
        {
            Vector3 m = from - transform.position;
            float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
            if (c <= 0)
            {
                return 0;
            }
            float disc = b * b - a * c;
            return disc < 0 || b > 0 ? -1 : (-b - (float)Math.Sqrt(disc)) / a;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Closest(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Clamp(p.x, c.x, size.x), Clamp(p.y, c.y, size.y), Clamp(p.z, c.z, size.z));
        }

        private static float Clamp(float p, float center, float size)
        {
            return Math.Max(center - size / 2, Math.Min(center + size / 2, p));
        }

        internal override float Enter(Vector3 from, Vector3 d)
        {
            float tMin = 0, tMax = 1;
            for (int i = 0; i < 3; i++)
            {
                float min = transform.position[i] - size[i] / 2, max = min + size[i];
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (from[i] < min || from[i] > max)
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (min - from[i]) / d[i], t2 = (max - from[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                {
                    return -1;
                }
            }
            return tMin;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 impactForceSum;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private const float Restitution = 0.5f;
        private const float BounceThreshold = 1f;
        private const float ContactSlop = 0.01f;

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = 2;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // Triggers are always skipped and a segment that starts inside a shape hits it at
                // t = 0, unlike Unity, where Linecast by default also hits triggers and does not
                // report a collider that the start point lies inside.
                float t = c.isTrigger ? -1 : c.Enter(start, end - start);
                if (t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            }
            return nearest <= 1;
        }

        /// <summary>
        /// Moves each body with a sphere, pushes it out of the boxes it sinks into and bounces it
        /// (slow hits stop instead, so a ball comes to rest), sending OnCollisionEnter, or
        /// OnTriggerEnter for a trigger, to the body's scripts once per new contact.
        /// </summary>
        internal static void Step(float dt)
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                float radius = body.GetComponent<SphereCollider>().radius;
                Transform t = body.transform;
                body.velocity += gravity * dt;
                t.position += body.velocity * dt;
                foreach (BoxCollider box in boxes)
                {
                    Vector3 point = box.Closest(t.position), d = t.position - point;
                    float distance = d.magnitude;
                    bool wasTouching = body.touching.Contains(box);
                    if (distance > radius + ContactSlop)
                    {
                        body.touching.Remove(box);
                        continue;
                    }
                    body.touching.Add(box);
                    if (box.isTrigger)
                    {
                        if (!wasTouching)
                        {
                            Engine.Send(body.gameObject, "OnTriggerEnter", box);
                        }
                        continue;
                    }
                    if (distance >= radius)
                    {
                        continue;
                    }
                    Vector3 normal = distance > 0 ? d / distance : Vector3.up, before = body.velocity;
                    t.position = point + normal * radius;
                    float towards = Vector3.Dot(body.velocity, normal);
                    if (towards < 0)
                    {
                        body.velocity -= normal * (towards * (towards < -BounceThreshold ? 1 + Restitution : 1));
                    }
                    if (!wasTouching)
                    {
                        Collision collision = new Collision { gameObject = box.gameObject, impactForceSum = (body.velocity - before) * body.mass };
                        collision.contacts = new[] { new ContactPoint { point = point } };
                        Engine.Send(body.gameObject, "OnCollisionEnter", collision);
                    }
                }
            }
        }
    }
}
