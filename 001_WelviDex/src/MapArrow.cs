/*
 * Animates one map edge arrow: each Update eases a visibility factor toward 0 or 1 according to
 * its hide condition, fades the image toward that factor and pushes the arrow outward along its
 * direction as it hides. It also offers coroutine-based fades run on the image, tracked by a
 * transition flag.
 */
using System;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MapArrow
{
	const float TRANSITION_TIME = 1.25f;
    RectTransform rect;

    bool inTransition = false;
    /// <summary>
    /// Visibility factor, 0 hidden and 1 shown, eased every frame.
    /// </summary>
    float mod;
    Vector2 direction;

    Vector2 startpos;
		
	Func<bool> HideCondition { get; set; }
	Image Image { get; set; }

    public MapArrow(Image image, Func<bool> hideCondition,int dirx,int diry)
    {
        Image = image;
        HideCondition = hideCondition;
        direction = new Vector2(dirx,diry);
        rect = image.GetComponent<RectTransform>();
        startpos = rect.localPosition;
    }

	public void Update() {
        mod = Mathf.Lerp(mod, HideCondition() ? 0 : 1, 12f*Time.unscaledDeltaTime);
        
        Color c = Image.color;
        c.a = Mathf.Lerp(c.a, mod, 24f * Time.unscaledDeltaTime);
        Image.color = c;

        // A fully hidden arrow sits 20 units beyond its start along its direction; at mod 0.5 the
        // offset is 10.
        rect.localPosition = startpos + (direction * (1f - mod) * 20f);
    } 

	bool IsHidden(Image image) {
		return image.color.a == 0f;
	}

    public void HideImage(Image image)
    {
        RunOp(image, Extensions.LerpFadeGraphic(image, 1f, 0f, TRANSITION_TIME));
    }

    public void ShowImage(Image image)
    {
        RunOp(image, Extensions.LerpFadeGraphic(image, 0f, 1f, TRANSITION_TIME));
    }

    void RunOp(MonoBehaviour b, IEnumerator op)
    {
        b.StartCoroutine(DoRunOp(b, op));
    }

    /// <summary>
    /// The flag is set before the fade starts and cleared only once the fade coroutine finishes.
    /// </summary>
    IEnumerator DoRunOp(MonoBehaviour b, IEnumerator op)
    {
        inTransition = true;

        yield return b.StartCoroutine(op);

        inTransition = false;
    }	
}
