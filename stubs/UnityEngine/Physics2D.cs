// Stands in for the Unity engine: 2D colliders, LayerMask and Physics2D.OverlapPoint.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public abstract class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => OverlapPoint(point, -1);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (var c in Engine.comps)
                if (c is BoxCollider2D b && !b.dead && b.enabled && b.gameObject.activeInHierarchy && (layerMask & 1 << b.gameObject.layer) != 0)
                {
                    Vector3 p = b.transform.position, s = b.transform.lossyScale;
                    // The box is tested unrotated around its transform position here; Unity
                    // accounts for the collider's rotation.
                    if (Math.Abs(point.x - p.x) <= Math.Abs(b.size.x * s.x) / 2f && Math.Abs(point.y - p.y) <= Math.Abs(b.size.y * s.y) / 2f) return b;
                }
            return null;
        }
    }
}
