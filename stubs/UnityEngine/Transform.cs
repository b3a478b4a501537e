// Stand-in for the Unity engine: Transform, an object's place in the hierarchy and its position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // World = parent's world ∘ local: translation, rotation, then component-wise scale.
    public class Transform : Component
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        internal Transform() { }

        // Hangs this transform under parent as it is, with no messages (for building objects).
        internal void Link(Transform parent)
        {
            parentTransform = parent;
            parent.children.Add(this);
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if ((object)newParent == (object)parentTransform) return;
            for (Transform t = newParent; (object)t != null; t = t.parentTransform)
                if ((object)t == this) return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            else if (go.inScene) Engine.roots.Remove(go);
            // Unlike Unity, no OnTransformParentChanged or OnTransformChildrenChanged message goes
            // to the moved object's or the parents' scripts.
            parentTransform = newParent;
            if ((object)newParent != null) newParent.children.Add(this);
            else if (go.inScene) Engine.roots.Add(go);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = Divide(scale, (object)newParent == null ? Vector3.one : newParent.lossyScale);
            }
            if (go.inScene && wasActive != go.activeInHierarchy)
            {
                if (wasActive) Engine.Deactivate(go);
                else Engine.Activate(go);
            }
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.OrIdentity(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get => (object)parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set { localPos = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get => (object)parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set { localRot = (object)parentTransform == null ? value.OrIdentity() : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // A plain component-wise product of the local scales. Unity derives lossyScale from
            // the world matrix, so rotated parents skew it there but not here.
            get => (object)parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);
        }

        /// <summary>
        /// Read-only in this stub. In Unity, setting up, right or forward turns the transform to
        /// match.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return (object)parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (object)parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (v - localPos), localScl);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // Moves along the own rotation's axes (Space.Self, no scale) or the world's axes.
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) position += TransformDirection(translation);
            else position += translation;
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        // Moves along relativeTo's axes; null means the world's.
        public void Translate(Vector3 translation, Transform relativeTo)
        {
            if ((object)relativeTo != null) position += relativeTo.TransformDirection(translation);
            else position += translation;
        }

        public void Translate(float x, float y, float z, Transform relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        // Turns by Euler angles about the own axes.
        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public int childCount => children.Count;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        // The child (inactive ones too) at a name or an "a/b" path; null when missing.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string path) => Find(path);
    }
}
