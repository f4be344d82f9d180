// Stand-in for Unity's Transform: position, rotation and scale of an object and its place in
// the hierarchy. Positions are kept in world space; a child does not follow its parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// This scale is never combined with the parent's, so it acts as the world scale, while
        /// Unity's localScale is relative to the parent.
        /// </summary>
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            double flat = Math.Sqrt(direction.x * direction.x + direction.z * direction.z);
            rotation = Quaternion.Euler((float)(-Math.Atan2(direction.y, flat) * 180 / Math.PI), (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI), 0f);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
