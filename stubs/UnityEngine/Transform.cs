// Stand-in for Unity's Transform and RectTransform (not Unity's code): the hierarchy and positions, rotations
// and scales composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Transform stores local position, rotation and scale and derives world values by walking the
    /// parent chain; SetParent recomputes the locals so that world values stay put unless told
    /// otherwise.
    /// </summary>
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue);
            set => localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue;
            set => localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotationValue.eulerAngles; set => localRotationValue = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue);

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            var q = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(Divide(q.x, localScaleValue.x), Divide(q.y, localScaleValue.y), Divide(q.z, localScaleValue.z));
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

        void Turn(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotationValue = localRotationValue * q;
            else rotation = q * rotation;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            bool was = gameObject.activeInHierarchy;
            var pos = position; var rot = rotation; var scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScaleValue = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
            }
            PlayerLoop.ActiveChanged(gameObject, was);
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root always gives 0 here, whereas Unity gives a root its order among the scene's
        /// roots.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        /// <summary>
        /// Always sizeDelta centred on the pivot here, as if the anchors met and the pivot sat in
        /// the middle; in Unity, rect depends on the anchors and the pivot.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
