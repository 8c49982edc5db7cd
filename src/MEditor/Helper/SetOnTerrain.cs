/*
 * Snaps a transform's height onto the closest surface below it, keeping its x and z.
 */
using UnityEngine;

namespace MEditor.Helper
{
    public static class SetOnTerrain
    {
        private const float DISTANCE = 1000f;

        /// <summary>
        /// Puts the target on the nearest collider below it (from one unit above); no hit leaves it where it is.
        /// </summary>
        public static void Set(Transform target, bool ignoreSelf)
        {
            // Starting one unit up also catches ground slightly above the pivot. RaycastAll
            // returns hits in no set order, so the loop searches for the smallest distance.
            RaycastHit[] hits = Physics.RaycastAll(target.position + Vector3.up, Vector3.down, DISTANCE);
            bool found = false;
            RaycastHit nearest = default(RaycastHit);
            foreach (var hit in hits)
            {
                // With ignoreSelf, colliders on the target or on any of its children are skipped,
                // so it does not land on itself.
                if (ignoreSelf && IsInHierarchy(hit.transform, target))
                {
                    continue;
                }
                // The found flag takes the first hit, because the default nearest has distance 0
                // and no real hit could beat it.
                if (!found || hit.distance < nearest.distance)
                {
                    nearest = hit;
                    found = true;
                }
            }

            if (found)
            {
                Vector3 position = target.position;
                position.y = nearest.point.y;
                target.position = position;
            }
        }

        private static bool IsInHierarchy(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
