/*
 * Draws stacked debug labels in immediate-mode GUI, each with a dark outline. Static state keeps
 * the last label's rect and the frame it was drawn in. The first call in a new frame resets the
 * stack to the top-left corner, and each further label from the one-argument PrintLabel goes 20
 * pixels lower. Drawing happens only during Repaint events and while Draw is true.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour
{
    #region Fields
    private static bool draw = true;
    private static GUIStyle style;
    private static Rect lastRect;
    private static int lastFrameDrawn;
    #endregion

    #region Properties
    public static GUIStyle Style
    {
        get
        {
            // The style is built on first use by copying the skin's label style, so it must first
            // be read inside a GUI call, where GUI.skin is available.
            if (style == null)
            {
                style = new GUIStyle( GUI.skin.label );

                style.fontStyle = FontStyle.Bold;
            }

            return style;
        }
    }

    public static bool Draw
    {
        get { return draw; }
        set { draw = value; }
    }
    #endregion

    #region Methods
    public static void PrintLabel( string label )
    {   
        if ( !Draw )
        {
            return;
        }

        if ( Event.current.type != EventType.Repaint )
        {
            return;
        }

        ResetRectIfNeeded();

        GUIContent content = new GUIContent( label );
        Vector2 size = Style.CalcSize( content );
        // Each label sits 20 pixels below the previous one: the first in a frame starts from the
        // reset y of 5 and lands at 25, and the next lands at 45.
        Rect position = new Rect( new Vector2( lastRect.position.x, lastRect.position.y + 20.0f ), new Vector2( size.x, 20.0f ) );
        PrintLabel( position, content );

        lastRect = position;
        lastFrameDrawn = Time.frameCount;
    }

    public static void PrintLabel( Rect position, GUIContent content )
    {
        if ( !Draw )
        {
            return;
        }

        if ( Event.current.type != EventType.Repaint )
        {
            return;
        }

        ResetRectIfNeeded();

        PrintShadow( position, content, Style, 0.35f );
        Style.Draw( position, content, false, false, false, false );

        lastFrameDrawn = Time.frameCount;
    }

    public static void PrintLabel(Rect position, GUIContent content, Color color)
    {
        if (!Draw)
        {
            return;
        }

        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        ResetRectIfNeeded();

        // The copy is tinted so the shared bold style keeps its own colour for other labels.
        GUIStyle style = new GUIStyle(Style);

        style.normal.textColor = color;

        PrintShadow(position, content, style, 0.35f);
        style.Draw( position, content, false, false, false, false );

        lastFrameDrawn = Time.frameCount;
    }

    public static void Space( float size )
    {
        if ( !Draw )
        {
            return;
        }

        // Vector2.up raises y, which moves down on screen in GUI coordinates. An offset added
        // before the first label of a new frame is wiped by that label's reset.
        lastRect.position += Vector2.up * size;
    }

    private static void ResetRectIfNeeded()
    {
        if ( Time.frameCount != lastFrameDrawn )
        {
            lastRect = new Rect( 5.0f, 5.0f, 0.0f, 0.0f );
        }
    }

    private static void PrintShadow( Rect position, GUIContent content, GUIStyle style, float opacity)
    {
        Color originalColor = GUI.color;
        Color originalContentColor = GUI.contentColor;
        Color originalBackgroundColor = GUI.backgroundColor;

        // This first pass draws with fully transparent text, so only the style's background shows;
        // the outline passes then run with a clear background.
        GUI.contentColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
        style.Draw( position, content, false, false, false, false );
        position.y += 1.0f;

        GUI.backgroundColor = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
        GUI.contentColor = originalContentColor;

        // Two outline rings are drawn: one pixel out at 0.35 of the current GUI alpha, and two
        // pixels out at 0.42 of that. At full alpha that gives 0.35 and 0.147.
        Draw4(position, content, 1.0f, GUI.color.a * opacity, style);
        Draw4(position, content, 2.0f, (GUI.color.a * opacity) * 0.42f, style);

        GUI.color = originalColor;
        GUI.backgroundColor = originalBackgroundColor;
    }

    /// <summary>
    /// Draws the text four times in black, at the four diagonal corners shifted by the offset.
    /// </summary>
    private static void Draw4( Rect position, GUIContent content, float offset, float alpha, GUIStyle style )
    {
        GUI.color = new Color( 0.0f, 0.0f, 0.0f, alpha );

        position.y -= offset;
        position.x -= offset;
        style.Draw( position, content, false, false, false, false );
        position.x += offset*2;
        style.Draw( position, content, false, false, false, false );
        position.y += offset*2;
        style.Draw( position, content, false, false, false, false );
        position.x -= offset*2;
        style.Draw( position, content, false, false, false, false );
    }
    #endregion
}
