// Unity engine stand-in: Transform, the parent and children of an object, with positions and scales kept as values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentValue;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Here position is simply localPosition and ignores the parents' positions and scales,
            // whereas Unity's position is the world position.
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Transform parent
        {
            get { return parentValue; }
            // Reparenting here leaves localPosition unchanged, whereas Unity's parent setter keeps
            // the world position and adjusts the local one.
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        private void SetParent(Transform newParent)
        {
            if (parentValue == newParent)
            {
                return;
            }
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.isAsset && !gameObject.destroyed)
            {
                Engine.roots.Add(gameObject);
            }
            if (!gameObject.isAsset && gameObject.activeInHierarchy)
            {
                Engine.AwakeTree(gameObject);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Goes down by child names, one "/" separated name a level; inactive children count.</summary>
        public Transform Find(string path)
        {
            Transform node = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in node.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                node = next;
            }
            return node;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        internal void SetSiblingIndex(int index)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Insert(index, this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
