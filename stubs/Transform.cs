// Stand-in for the Unity engine's Transform and RectTransform: a 2D hierarchy where a child follows
// its parent's position, z rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return Wrap(parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles); }
            set { localEulerAngles = Wrap(parent == null ? value : value - parent.eulerAngles); }
        }

        /// <summary>
        /// Keeps the world position, rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, parentTransform))
            {
                return;
            }
            Vector3 worldPosition = position;
            Vector3 worldAngles = eulerAngles;
            Vector3 worldScale = lossyScale;
            Attach(newParent);
            position = worldPosition;
            eulerAngles = worldAngles;
            localScale = newParent == null ? worldScale : Vector3.Scale(worldScale, Vector3.Inverse(newParent.lossyScale));
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Host.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.isPrefab)
            {
                Host.roots.Add(gameObject);
            }
        }

        public Transform Find(string name)
        {
            // Unity's Transform.Find also follows slash-separated paths; this stub only compares
            // each direct child's whole name.
            return children.Find(child => child.gameObject.name == name);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            // Only the z angle turns points here, while Unity applies the full rotation.
            return position + Rotate(Vector3.Scale(point, lossyScale), eulerAngles.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            return Vector3.Scale(Rotate(point - position, -eulerAngles.z), Vector3.Inverse(lossyScale));
        }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double a = degrees * System.Math.PI / 180;
            float cos = (float)System.Math.Cos(a);
            float sin = (float)System.Math.Sin(a);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        static Vector3 Wrap(Vector3 angles)
        {
            return new Vector3((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Here this is just localPosition; Unity measures it from anchors and pivot, which
            // this stub lacks.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
