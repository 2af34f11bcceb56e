// Stand-in for the Unity engine (no registry serves it): the camera on a fixed 600 x 1000 pixel
// screen, box colliders with rays cast against them, and 2D rigidbodies that the frame loop moves.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 600;
        public const float ScreenHeight = 1000;

        /// <summary>Half the height of the view in world units.</summary>
        public float orthographicSize = 5;

        public static Camera main => Engine._objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>An orthographic view: z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unitsPerPixel = 2 * orthographicSize / ScreenHeight;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (point.x - ScreenWidth / 2) * unitsPerPixel, eye.y + (point.y - ScreenHeight / 2) * unitsPerPixel, eye.z + point.z);
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider on the ray, if any.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            hitInfo.distance = float.PositiveInfinity;
            Vector3 unit = direction.normalized;
            foreach (GameObject go in Engine._objects.FindAll(o => o.activeInHierarchy))
            {
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (Distance(box, origin, unit, out float distance) && distance < hitInfo.distance)
                    {
                        hitInfo.collider = box;
                        hitInfo.distance = distance;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        // The slab test: the ray's entry into the box's three axis-aligned slabs.
        private static bool Distance(BoxCollider box, Vector3 origin, Vector3 direction, out float near)
        {
            Vector3 min = box.transform.position + box.center - box.size * 0.5f;
            Vector3 max = box.transform.position + box.center + box.size * 0.5f;
            near = 0;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-6f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                        return false;
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / direction[axis];
                float t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
