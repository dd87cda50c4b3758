/*
 * Keeps this RectTransform's width and/or height equal to another RectTransform's, every frame and
 * also in edit mode. It resizes through SetSizeWithCurrentAnchors, so the current anchors are
 * kept.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class MatchRectTransform : MonoBehaviour {

	[SerializeField]
	private RectTransform matchAgainst;
	[SerializeField]
	private bool matchWidth;
	[SerializeField]
	private bool matchHeight;

	private RectTransform rectTransform;

	private void OnEnable() {
		// Cached in OnEnable, which also runs in the editor because of ExecuteInEditMode.
		this.rectTransform = GetComponent<RectTransform>();
	}

	private void Update() {
		// With no target assigned, the size is left as it is.
		if(matchAgainst == null) {
			return;
		}

		if(matchWidth) {
			float width = matchAgainst.rect.width;
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		}

		if(matchHeight) {
			float height = matchAgainst.rect.height;
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		}
	}

}
