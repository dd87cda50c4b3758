/*
 * Keeps a position and rotation relative to an optional parent anchor, so anchors chain like
 * transforms. World Position and Rotation are recomputed up the parent chain on every read, and
 * their setters turn a world value back into the local fields.
 */
using UnityEngine;

[System.Serializable]
public class CameraAnchor
{
	[SerializeField]
	private CameraAnchor parent;
	[SerializeField]
	private Vector3 localPosition = Vector3.zero;
	[SerializeField]
	private Quaternion localRotation = Quaternion.identity;

	public Vector3 Position
	{
		get
		{
			if(parent != null)
			{
				// Example: a parent at (0,0,5) turned 90° about Y maps local (1,0,0) to (0,0,-1),
				// giving (0,0,4).
				return parent.Position + (parent.Rotation * localPosition);
			}
			else
				return localPosition;
		}
		set
		{
			if(parent != null)
			{
				// Undoes the getter (subtract the parent position, then unrotate), so reading
				// Position afterwards returns value.
				localPosition = Quaternion.Inverse(parent.Rotation) * (value - parent.Position);
			}
			else
				localPosition = value;
		}
	}

	public Vector3 LocalPosition
	{
		get { return localPosition; }
		set
		{
			// Values that Vector3x.IsNan reports are dropped, leaving the old offset.
			if(!Vector3x.IsNan(value))
				localPosition = value;
		}
	}

	public Quaternion Rotation
	{
		get
		{
			if(parent != null)
			{
				return parent.Rotation * localRotation;
			}
			else
				return localRotation;
		}
		set 
		{ 
			if(parent != null)
			{
				// Stores the rotation relative to the parent, so parent rotation times local gives
				// value back.
				localRotation = Quaternion.Inverse(parent.Rotation) * value;
			}
			else
				localRotation = value; 
		}
	}

	public Quaternion LocalRotation
	{
		get { return localRotation; }
		set { localRotation = value; }
	}

	public CameraAnchor Parent
	{
		get { return parent; }
		set { parent = value; }
	}

	public Vector3 Forward
	{
		get
		{
			return Rotation * Vector3.forward;
		}
	}

	public Vector3 Back
	{
		get 
		{
			return Rotation * Vector3.back;
		}
	}

	public Vector3 Right
	{
		get
		{
			return Rotation * Vector3.right;
		}
	}

	public Vector3 Left
	{
		get 
		{
			return Rotation * Vector3.left;
		}
	}

	public Vector3 Up
	{
		get
		{
			return Rotation * Vector3.up;
		}
	}

	public Vector3 Down
	{
		get
		{
			return Rotation * Vector3.down;
		}
	}
}
