// Stand-in for the Unity engine: Transform and RectTransform (position and rotation only, no scale). Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and hierarchy of a GameObject (no scale).</summary>
    public class Transform : Component
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get => parentRef; set => SetParent(value, true); }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>Reparents (null: root), keeping the world pose or else the local values.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            p = p ? p : null;
            for (Transform a = p; a is not null; a = a.parentRef)
            {
                if (ReferenceEquals(a, this))
                {
                    return;
                }
            }
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position;
            Quaternion wr = rotation;
            parentRef?.children.Remove(this);
            parentRef = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
            }
            gameObject.Refresh(was);
        }

        public Vector3 position
        {
            get => parentRef is null ? localPosition : parentRef.position + parentRef.rotation * localPosition;
            set => localPosition = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position);
        }

        public Quaternion rotation
        {
            get => parentRef is null ? localRotation : parentRef.rotation * localRotation;
            set => localRotation = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns about axis in own space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    /// <summary>A Transform with size and pivot for UI.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// This stub builds rect from sizeDelta and pivot only. In Unity its size also grows by the
        /// anchor spread times the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
