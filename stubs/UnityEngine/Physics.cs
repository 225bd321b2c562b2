// Stand-in for the Unity engine's physics and camera: every collider is a sphere around its object's
// position, the CharacterController moves over a ground plane at y = 0, and the camera has a fixed
// field of view.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        internal virtual float Radius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override float Radius => radius;

        public bool isGrounded { get; private set; }

        /// <summary> The controller's lowest point stops on the ground plane, and is then grounded. </summary>
        public void Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            isGrounded = position.y <= height / 2;
            if (isGrounded) position.y = height / 2;
            transform.position = position;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary> The nearest collider hit, skipping one that holds the ray's origin. </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var collider in Engine.Live<Collider>().Where(c => c.enabled)) {
                Vector3 offset = ray.origin - collider.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float c = Vector3.Dot(offset, offset) - collider.Radius * collider.Radius;
                if (c <= 0 || b * b - c < 0) continue;
                float distance = -b - MathF.Sqrt(b * b - c);
                if (distance >= 0 && distance <= nearest) {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary> The colliders overlapping the sphere whose object's layer is in the mask. </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.transform.position - position).magnitude <= radius + c.Radius).ToArray();
    }

    public class Camera : Behaviour
    {
        private const float FieldOfView = 60f;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float scale = MathF.Tan(FieldOfView * MathF.PI / 360f) / (Screen.height / 2f);
            var local = new Vector3((pos.x - Screen.width / 2f) * scale, (pos.y - Screen.height / 2f) * scale, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
