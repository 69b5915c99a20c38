// Stand-in for the Unity engine: plain physics. A collider is the box of its transform; walls do not
// stop a CharacterController, and a Rigidbody keeps its force but moves nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 min => transform.position - transform.localScale * 0.5f;
        internal Vector3 max => transform.position + transform.localScale * 0.5f;

        internal bool Overlaps(Collider o)
        {
            Vector3 lo = min, hi = max, oLo = o.min, oHi = o.max;
            for (int i = 0; i < 3; i++)
                if (hi[i] < oLo[i] || oHi[i] < lo[i]) return false;
            return true;
        }
    }

    public class CharacterController : Collider
    {
        HashSet<Collider> inside;

        // Moves the transform, then tells each trigger that it has just entered.
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            inside ??= new HashSet<Collider>();
            foreach (Collider t in Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger))
            {
                if (!Overlaps(t)) inside.Remove(t);
                else if (inside.Add(t))
                    foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>()) Engine.Send(b, "OnTriggerEnter", this);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force;
        public void AddForce(Vector3 f) => force = force + f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest non-trigger collider in front of the origin; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger))
            {
                float near = float.MinValue, far = float.MaxValue;
                Vector3 lo = c.min, hi = c.max;
                for (int i = 0; i < 3; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
                        continue;
                    }
                    float a = (lo[i] - origin[i]) / direction[i], b = (hi[i] - origin[i]) / direction[i];
                    near = Mathf.Max(near, Mathf.Min(a, b));
                    far = Mathf.Min(far, Mathf.Max(a, b));
                }
                if (near > 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
