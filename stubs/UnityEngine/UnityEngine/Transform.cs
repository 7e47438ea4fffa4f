// Stand-in for Unity's Transform and RectTransform: the hierarchy (Find with paths, children, siblings) and
// plain local/world position, rotation and scale. Every GameObject carries a RectTransform here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public bool hasChanged { get; set; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this); else Host.RemoveRoot(go);
            parentT = p;
            if (p != null) p.children.Add(this); else Host.AddRoot(go);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Host.Refresh(go);
        }

        public Transform GetChild(int index)
        {
            if (go.isScene) while (children.Count <= index) Host.SceneChild(go, "Child" + children.Count);
            return children[index];
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => !c.destroyed && c.go.name == part);
                if (next == null && t.go.isScene) next = Host.SceneChild(t.go, part).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public int GetSiblingIndex() { return parentT != null ? parentT.children.IndexOf(this) : Host.RootIndex(go); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public void Translate(Vector3 t) { localPosition += t; }
        public void Translate(Vector3 t, Space space) { if (space == Space.World) position += t; else localPosition += localRotation * t; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(Vector3 euler, Space space) { if (space == Space.World) rotation = Quaternion.Euler(euler) * rotation; else Rotate(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { LookAt(worldPosition); }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 offsetMin { get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); } set { } }
        public Vector2 offsetMax { get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); } set { } }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
        public void ForceUpdateRectTransforms() { }
    }
}
