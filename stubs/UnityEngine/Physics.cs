// Stand-in for the engine's physics: rays, hits and layer masks. There are no colliders, so a
// raycast hits nothing.
using System;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        Collide
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; }
    }

    public struct LayerMask
    {
        /// <summary>The engine's built-in layers (the project defines no others here).</summary>
        private static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string name in names)
            {
                int layer = Array.IndexOf(layerNames, name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            return false;
        }
    }
}
