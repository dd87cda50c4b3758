// Part of the engine stand-in (UnityEngine): the RectTransform values a layout component drives.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The values of a <see cref="RectTransform"/> that a layout component drives.
	/// </summary>
	[Flags]
	public enum DrivenTransformProperties
	{
		None = 0,
		All = -1,
		AnchoredPositionX = 2,
		AnchoredPositionY = 4,
		AnchoredPositionZ = 8,
		Rotation = 16,
		ScaleX = 32,
		ScaleY = 64,
		ScaleZ = 128,
		AnchorMinX = 256,
		AnchorMinY = 512,
		AnchorMaxX = 1024,
		AnchorMaxY = 2048,
		SizeDeltaX = 4096,
		SizeDeltaY = 8192,
		PivotX = 16384,
		PivotY = 32768,
		AnchoredPosition = AnchoredPositionX | AnchoredPositionY,
		AnchoredPosition3D = AnchoredPosition | AnchoredPositionZ,
		Scale = ScaleX | ScaleY | ScaleZ,
		AnchorMin = AnchorMinX | AnchorMinY,
		AnchorMax = AnchorMaxX | AnchorMaxY,
		Anchors = AnchorMin | AnchorMax,
		SizeDelta = SizeDeltaX | SizeDeltaY,
		Pivot = PivotX | PivotY
	}
}
