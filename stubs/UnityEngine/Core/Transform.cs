// Part of the engine stand-in (UnityEngine): position, rotation and scale in a hierarchy, in local
// and world space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A game object's place in the world and in the hierarchy.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] private Transform parentTransform;
		[NonSerialized] private readonly List<Transform> children = new List<Transform>();
		[NonSerialized] private Vector3 m_LocalPosition = Vector3.zero;
		[NonSerialized] private Quaternion m_LocalRotation = Quaternion.identity;
		[NonSerialized] private Vector3 m_LocalScale = Vector3.one;

		protected internal Transform()
		{
		}

		public bool hasChanged { get; set; }

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set
			{
				m_LocalPosition = value;
				hasChanged = true;
			}
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set
			{
				m_LocalRotation = value;
				hasChanged = true;
			}
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set
			{
				m_LocalScale = value;
				hasChanged = true;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? m_LocalPosition : parentTransform.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotation = m_LocalRotation * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(direction, worldUp);
			}
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public Vector3 TransformVector(Vector3 vector)
		{
			return localToWorldMatrix.MultiplyVector(vector);
		}

		public Vector3 InverseTransformVector(Vector3 vector)
		{
			return worldToLocalMatrix.MultiplyVector(vector);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return localToWorldMatrix.MultiplyPoint3x4(position);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return worldToLocalMatrix.MultiplyPoint3x4(position);
		}

		// ----- Hierarchy -----

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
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
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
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

				current = next;
			}

			return current;
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == parent)
				{
					return true;
				}
			}

			return false;
		}

		public int GetSiblingIndex()
		{
			if (parentTransform != null)
			{
				return parentTransform.children.IndexOf(this);
			}

			return gameObject.sceneData == null ? 0 : gameObject.sceneData.roots.IndexOf(gameObject);
		}

		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place in this stub, unlike Unity, which reorders it among
			// its scene's root objects.
			if (parentTransform == null)
			{
				return;
			}

			List<Transform> siblings = parentTransform.children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentTransform)
			{
				return;
			}

			if (parent != null && parent.IsChildOf(this))
			{
				Debug.LogError("Cannot make a transform a child of itself or of its children.");
				return;
			}

			GameObject go = gameObject;
			List<Behaviour> before = Activation.CollectActive(go);
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;

			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else if (go.sceneData != null)
			{
				go.sceneData.roots.Remove(go);
			}

			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
				go.SetSceneRecursive(parent.gameObject.sceneData);
			}
			else if (go.sceneData != null)
			{
				go.sceneData.roots.Add(go);
			}

			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				if (parent != null)
				{
					Vector3 parentScale = parent.lossyScale;
					localScale = new Vector3(
						parentScale.x == 0f ? 0f : worldScale.x / parentScale.x,
						parentScale.y == 0f ? 0f : worldScale.y / parentScale.y,
						parentScale.z == 0f ? 0f : worldScale.z / parentScale.z);
				}
				else
				{
					localScale = worldScale;
				}
			}

			hasChanged = true;
			Activation.Refresh(go, before);
		}

		/// <summary>Takes this transform out of its parent's children, as its object goes away.</summary>
		internal void Detach()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		/// <summary>Takes over another transform's place and values (a transform replaced by a subtype).</summary>
		internal void CopyHierarchyFrom(Transform other)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalRotation = other.m_LocalRotation;
			m_LocalScale = other.m_LocalScale;
			parentTransform = other.parentTransform;
			if (parentTransform != null)
			{
				parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			}

			children.AddRange(other.children);
			foreach (Transform child in children)
			{
				child.parentTransform = this;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}
}
