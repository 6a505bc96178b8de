// Stand-in for the engine's Transform (a real parent/child hierarchy, no scale) and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get => localPos;
            set => localPos = value;
        }

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = value.Normalized();
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos;
            set => localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;


        // A child by name, or by a path of names such as "U/LU/LL".
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        // Turns +z toward the point, keeping +y up; no change if the point is here.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(d, Vector3.up);
            }
        }

        // Euler degrees applied in local space.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    // Here only a holder of the anchored position, added to a UI object on first use; it is not
    // a Transform as in the engine.
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
