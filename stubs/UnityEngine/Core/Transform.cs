// Stand-in for UnityEngine.Transform and RectTransform (Unity can't be had here): the parent and
// child hierarchy, local and world position, rotation and scale; a RectTransform keeps its
// anchored position (its local x and y) and size.
namespace UnityEngine
{
    using System.Collections;
    using System.Collections.Generic;

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        internal Vector3 localPositionValue = Vector3.zero;
        internal Quaternion localRotationValue = Quaternion.identity;
        internal Vector3 localScaleValue = Vector3.one;

        internal List<Transform> Children
        {
            get { return this.children; }
        }

        public Transform parent
        {
            get { return this.parentTransform; }
            set { this.SetParent(value, true); }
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

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Vector3 localPosition
        {
            get { return this.localPositionValue; }
            set { this.localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return this.localRotationValue; }
            set { this.localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return this.localScaleValue; }
            set { this.localScaleValue = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                // This stub multiplies the scales axis by axis and ignores rotation. Unity's
                // lossyScale differs from this when a rotated child sits under a non-uniform
                // scale.
                return this.parentTransform == null
                    ? this.localScaleValue
                    : Vector3.Scale(this.parentTransform.lossyScale, this.localScaleValue);
            }
        }

        public Vector3 position
        {
            get
            {
                if (this.parentTransform == null)
                {
                    return this.localPositionValue;
                }

                Transform p = this.parentTransform;
                return p.position + p.rotation * Vector3.Scale(p.lossyScale, this.localPositionValue);
            }
            set
            {
                if (this.parentTransform == null)
                {
                    this.localPositionValue = value;
                    return;
                }

                Transform p = this.parentTransform;
                Vector3 local = Quaternion.Inverse(p.rotation) * (value - p.position);
                Vector3 scale = p.lossyScale;
                this.localPositionValue = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
            }
        }

        public Quaternion rotation
        {
            get
            {
                return this.parentTransform == null
                    ? this.localRotationValue
                    : this.parentTransform.rotation * this.localRotationValue;
            }
            set
            {
                this.localRotationValue = this.parentTransform == null
                    ? value
                    : Quaternion.Inverse(this.parentTransform.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return this.rotation.eulerAngles; }
            set { this.rotation = Quaternion.Euler(value); }
        }

        public Vector3 right
        {
            get { return this.rotation * new Vector3(1f, 0f, 0f); }
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }

        public void SetParent(Transform newParent)
        {
            this.SetParent(newParent, true);
        }

        /// <summary>
        /// Re-parents the object; with worldPositionStays its world position, rotation and scale
        /// are kept, otherwise its local ones. Activation messages follow any change of
        /// activeInHierarchy.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == this.parentTransform)
            {
                return;
            }

            bool wasActive = this.gameObject.activeInHierarchy;
            Vector3 worldPosition = this.position;
            Quaternion worldRotation = this.rotation;
            Vector3 worldScale = this.lossyScale;

            if (this.parentTransform != null)
            {
                this.gameObject.MoveToScene(this.gameObject.OwnScene);
                this.parentTransform.children.Remove(this);
            }

            this.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }

            if (worldPositionStays)
            {
                this.rotation = worldRotation;
                this.position = worldPosition;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                this.localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            bool isActive = this.gameObject.activeInHierarchy;
            if (wasActive != isActive && !this.gameObject.isAsset)
            {
                Engine.ActivationChanged(this.gameObject, isActive);
            }
        }

        /// <summary>Puts this transform where the other stands, with its children.</summary>
        internal void TakePlaceOf(Transform other)
        {
            this.parentTransform = other.parentTransform;
            if (this.parentTransform != null)
            {
                List<Transform> siblings = this.parentTransform.children;
                siblings[siblings.IndexOf(other)] = this;
            }

            foreach (Transform child in other.children)
            {
                child.parentTransform = this;
                this.children.Add(child);
            }

            other.children.Clear();
            other.parentTransform = null;
        }

        /// <summary>Detaches a destroyed child from its parent.</summary>
        internal void RemoveFromParent()
        {
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
                this.parentTransform = null;
            }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the List's ArgumentOutOfRangeException in this stub,
            // where Unity throws its own "child out of bounds" exception.
            return this.children[index];
        }

        public int GetSiblingIndex()
        {
            // A root object always gives 0 in this stub, where Unity gives its place among the
            // scene's root objects.
            return this.parentTransform == null ? 0 : this.parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root object is never reordered in this stub, where Unity moves it among the
            // scene's root objects.
            if (this.parentTransform == null)
            {
                return;
            }

            List<Transform> siblings = this.parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            this.SetSiblingIndex(0);
        }

        public IEnumerator GetEnumerator()
        {
            return this.children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // This stub treats the anchored position as the local x and y. Unity measures it from
            // the anchors to the pivot, so the two agree only when the anchors and pivot are
            // centred.
            get { return new Vector2(this.localPositionValue.x, this.localPositionValue.y); }
            set { this.localPositionValue = new Vector3(value.x, value.y, this.localPositionValue.z); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>The rectangle in local space around a centred pivot.</summary>
        public Rect rect
        {
            get
            {
                // This stub always takes a centred pivot and treats sizeDelta as the full size.
                // Unity works the rect out from the anchors and pivot, so the result differs for
                // stretched anchors or any other pivot.
                Vector2 size = this.sizeDelta;
                return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y);
            }
        }
    }
}
