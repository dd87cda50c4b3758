/*
 * Color helpers written as extension methods, plus a table of named colors. Alpha swaps only the
 * alpha channel, ToColor unpacks a packed 32-bit ARGB integer, and the two hex methods pack a
 * color back into a string in ARGB or RGBA order. HSVToRGB and RGBToHSV convert between RGB and
 * hue, saturation and value, all in 0..1 with hue as a fraction of the full circle. RGBToHSV
 * returns a Color whose r, g and b hold H, S and V, and hands the arithmetic to a private helper
 * once it has picked the dominant channel.
 */
using UnityEngine;

public static class Colors
{
    /// <summary>
    /// Returns a modified copy; Color is a struct, so the caller's value is unchanged.
    /// </summary>
    public static Color Alpha(this Color c, float alpha)
    {
        return new Color(c.r, c.g, c.b, alpha);
    }

    /// <summary>
    /// Alpha sits in the top byte, followed by red, green and blue, and each byte is divided by
    /// 255. Example: 0x80FF0000 gives r 1, g 0, b 0 and a 128/255, about 0.502.
    /// </summary>
    public static Color ToColor(this uint argb)
    {
        return new UnityEngine.Color(
                (byte)((argb & 0x00ff0000) >> 0x10) / 255f,
                (byte)((argb & 0x0000ff00) >> 0x8) / 255f,
                (byte)((argb & 0x000000ff) >> 0x0) / 255f,
                (byte)((argb & 0xff000000) >> 0x18) / 255f
               );
    }

    /// <summary>
    /// Each channel is scaled by 255 and truncated, not rounded, then padded to two hex digits,
    /// with alpha first. Example: (1, 0.5, 0, 1) gives R 255, G 127 (from 127.5) and B 0, so the
    /// string is #FFFF7F00. A channel outside 0..1 does not fit in two digits.
    /// </summary>
    public static string ToHexARGB(this Color color)
    {
        int R = (int)(color.r * 255);
        int G = (int)(color.g * 255);
        int B = (int)(color.b * 255);
        int A = (int)(color.a * 255);
        return string.Format("#{0}{1}{2}{3}",
            A.ToString("X").Length == 1 ? string.Format("0{0}", A.ToString("X")) : A.ToString("X"),
            R.ToString("X").Length == 1 ? string.Format("0{0}", R.ToString("X")) : R.ToString("X"),
            G.ToString("X").Length == 1 ? string.Format("0{0}", G.ToString("X")) : G.ToString("X"),
            B.ToString("X").Length == 1 ? string.Format("0{0}", B.ToString("X")) : B.ToString("X"));
    }

    /// <summary>
    /// Same conversion as ToHexARGB but with alpha last, so (1, 0.5, 0, 1) gives #FF7F00FF.
    /// </summary>
    public static string ToHexRGBA(this Color color)
    {
        int R = (int)(color.r * 255);
        int G = (int)(color.g * 255);
        int B = (int)(color.b * 255);
        int A = (int)(color.a * 255);
        return string.Format("#{0}{1}{2}{3}",
            R.ToString("X").Length == 1 ? string.Format("0{0}", R.ToString("X")) : R.ToString("X"),
            G.ToString("X").Length == 1 ? string.Format("0{0}", G.ToString("X")) : G.ToString("X"),
            B.ToString("X").Length == 1 ? string.Format("0{0}", B.ToString("X")) : B.ToString("X"),
            A.ToString("X").Length == 1 ? string.Format("0{0}", A.ToString("X")) : A.ToString("X"));
    }

    /// <summary>
    /// Expects H, S and V in 0..1. The result always has alpha 1, including both early returns.
    /// </summary>
    public static Color HSVToRGB(float H, float S, float V)
    {
        // With no saturation the hue has no effect, and the result is a gray of brightness V.
        if (S == 0f)
        {
            return new Color(V, V, V);
        }

        if (V == 0f)
        {
            return Color.black;
        }

        Color c = Color.black;
        // Multiplying by 6 splits the hue circle into six 60-degree sectors; sector is the whole
        // part and fraction is the position inside it.
        float f = H * 6f;
        int sector = Mathf.FloorToInt(f);
        float fraction = f - sector;
        // low is the weakest channel, falling drops from V toward low across a sector, and rising
        // climbs from low toward V. Example: H 0.25, S 1, V 1 gives f 1.5, sector 1, fraction 0.5,
        // low 0, falling 0.5 and rising 0.5.
        float low = V * (1f - S);
        float falling = V * (1f - S * fraction);
        float rising = V * (1f - S * (1f - fraction));
        // The switch is offset by one, so sectors 0..5 map to cases 1..6. Case 0 repeats case 6
        // for a hue just below 0, and case 7 repeats case 1 for a hue from 1 up to just under 7/6,
        // which makes the hue wrap around. Any other hue matches no case, and the result stays
        // black.
        switch (sector + 1)
        {
            case 0:
                c.r = V;
                c.g = low;
                c.b = falling;
                break;
            case 1:
                c.r = V;
                c.g = rising;
                c.b = low;
                break;
            // Continuing the example, case 2 gives r 0.5, g 1 and b 0, a yellow-green at 90
            // degrees.
            case 2:
                c.r = falling;
                c.g = V;
                c.b = low;
                break;
            case 3:
                c.r = low;
                c.g = V;
                c.b = rising;
                break;
            case 4:
                c.r = low;
                c.g = falling;
                c.b = V;
                break;
            case 5:
                c.r = rising;
                c.g = low;
                c.b = V;
                break;
            case 6:
                c.r = V;
                c.g = low;
                c.b = falling;
                break;
            case 7:
                c.r = V;
                c.g = rising;
                c.b = low;
                break;
        }
        // Clamping keeps inputs with S or V above 1 in range, since those can push low below 0 or
        // V above 1.
        c.r = Mathf.Clamp(c.r, 0f, 1f);
        c.g = Mathf.Clamp(c.g, 0f, 1f);
        c.b = Mathf.Clamp(c.b, 0f, 1f);
        return c;
    }

    /// <summary>
    /// offset is 0, 2 or 4 when red, green or blue is dominant; colorone and colortwo are the other
    /// two channels in hue order, and V is the dominant channel itself.
    /// </summary>
    private static void RGBToHSVHelper(float offset, float dominantcolor, float colorone, float colortwo, out float H, out float S, out float V)
    {
        V = dominantcolor;
        if (V != 0f)
        {
            float smallest = 0f;
            if (colorone > colortwo)
            {
                smallest = colortwo;
            }
            else
            {
                smallest = colorone;
            }
            // chroma is the spread between the largest and smallest channels, and S is that spread
            // relative to V.
            float chroma = V - smallest;
            if (chroma != 0f)
            {
                S = chroma / V;
                // The signed difference of the two minor channels, divided by chroma, places the
                // hue within one sector either side of offset.
                H = offset + (colorone - colortwo) / chroma;
            }
            else
            {
                S = 0f;
                // Here both minor channels equal V, so H is just offset.
                H = offset + (colorone - colortwo);
            }
            // Dividing by 6 turns sectors into a 0..1 fraction, and a negative result wraps once
            // by adding 1. Example: RGB (1, 0, 0.5) takes the red path with chroma 1, so H = (0 -
            // 0.5) / 1 = -0.5, then -0.0833, then 0.9167, which is 330 degrees.
            H = H / 6f;
            if (H < 0f)
            {
                H += 1f;
            }
        }
        else
        {
            // Black has no defined hue or saturation, so both are set to 0.
            S = 0f;
            H = 0f;
        }
    }

    /// <summary>
    /// Blue is chosen only when it is strictly greater than both other channels, and green only
    /// when it is strictly greater than red, so ties fall through toward red. Example: (0, 1, 1)
    /// takes the green path and gives H = (2 + 1) / 6 = 0.5, cyan. The result's alpha is 1, not the
    /// input's.
    /// </summary>
    public static Color RGBToHSV(this Color rgbColor)
    {
        Color result = Color.black;
        if (rgbColor.b > rgbColor.g && rgbColor.b > rgbColor.r)
        {
            RGBToHSVHelper(4f, rgbColor.b, rgbColor.r, rgbColor.g, out result.r, out result.g, out result.b);
        }
        else
        {
            if (rgbColor.g > rgbColor.r)
            {
                RGBToHSVHelper(2f, rgbColor.g, rgbColor.b, rgbColor.r, out result.r, out result.g, out result.b);
            }
            else
            {
                RGBToHSVHelper(0f, rgbColor.r, rgbColor.g, rgbColor.b, out result.r, out result.g, out result.b);
            }
        }
        return result;
    }

    /// <summary>
    /// Every named color uses the three-argument constructor, so each has alpha 1. They are static
    /// readonly because a Color struct cannot be const.
    /// </summary>
    public static readonly Color Amaranth = new Color(0.8980392f, 0.1686275f, 0.3137255f);

    public static readonly Color Amber = new Color(1f, 0.7490196f, 0f);

    public static readonly Color Amethyst = new Color(0.6f, 0.4f, 0.8f);

    public static readonly Color Apricot = new Color(0.9843137f, 0.8078431f, 0.6941177f);

    public static readonly Color Aquamarine = new Color(0.4980392f, 1f, 0.8313726f);

    public static readonly Color Azure = new Color(0f, 0.4980392f, 1f);

    public static readonly Color BabyBlue = new Color(0.5372549f, 0.8117647f, 0.9411765f);

    public static readonly Color Beige = new Color(0.9607843f, 0.9607843f, 0.8627451f);

    public static readonly Color BlueGreen = new Color(0f, 0.5843138f, 0.7137255f);

    public static readonly Color BlueViolet = new Color(0.5411765f, 0.1686275f, 0.8862745f);

    public static readonly Color Blush = new Color(0.8705882f, 0.3647059f, 0.5137255f);

    public static readonly Color Bronze = new Color(0.8039216f, 0.4980392f, 0.1960784f);

    public static readonly Color Brown = new Color(0.5882353f, 0.2941177f, 0f);

    public static readonly Color Burgundy = new Color(0.5019608f, 0f, 0.1254902f);

    public static readonly Color Byzantium = new Color(0.4392157f, 0.1607843f, 0.3882353f);

    public static readonly Color Carmine = new Color(0.5882353f, 0f, 0.09411765f);

    public static readonly Color Cerise = new Color(0.8705882f, 0.1921569f, 0.3882353f);

    public static readonly Color Cerulean = new Color(0f, 0.4823529f, 0.654902f);

    public static readonly Color Champagne = new Color(0.9686275f, 0.9176471f, 0.8078431f);

    public static readonly Color Chartreuse = new Color(0.4980392f, 1f, 0f);

    public static readonly Color Chocolate = new Color(0.4823529f, 0.2470588f, 0f);

    public static readonly Color Cobalt = new Color(0f, 0.2784314f, 0.6705883f);

    public static readonly Color Coffee = new Color(0.4352941f, 0.3058824f, 0.2156863f);

    public static readonly Color Copper = new Color(0.7215686f, 0.4509804f, 0.2f);

    public static readonly Color Coral = new Color(0.972549f, 0.5137255f, 0.4745098f);

    public static readonly Color Crimson = new Color(0.8627451f, 0.07843138f, 0.2352941f);

    public static readonly Color DesertSand = new Color(0.9294118f, 0.7882353f, 0.6862745f);

    public static readonly Color ElectricBlue = new Color(0.4901961f, 0.9764706f, 1f);

    public static readonly Color Emerald = new Color(0.3137255f, 0.7843137f, 0.4705882f);

    public static readonly Color Erin = new Color(0f, 1f, 0.2470588f);

    public static readonly Color Gold = new Color(1f, 0.8431373f, 0f);

    public static readonly Color Harlequin = new Color(0.2470588f, 1f, 0f);

    public static readonly Color Indigo = new Color(0.3058824f, 0f, 0.509804f);

    public static readonly Color Ivory = new Color(1f, 1f, 0.509804f);

    public static readonly Color Jade = new Color(0f, 0.6588235f, 0.4196078f);

    public static readonly Color JungleGreen = new Color(0.1607843f, 0.6705883f, 0.5294118f);

    public static readonly Color Lavender = new Color(0.7098039f, 0.4941176f, 0.8627451f);

    public static readonly Color Lemon = new Color(1f, 0.9686275f, 0f);

    public static readonly Color Lilac = new Color(0.7843137f, 0.6352941f, 0.7843137f);

    public static readonly Color MagentaRose = new Color(1f, 0f, 0.6862745f);

    public static readonly Color Maroon = new Color(0.5019608f, 0f, 0f);

    public static readonly Color Mauve = new Color(0.8784314f, 0.6901961f, 1f);

    public static readonly Color Navy = new Color(0f, 0f, 0.5019608f);

    public static readonly Color Ocher = new Color(0.8f, 0.4666667f, 0.1333333f);

    public static readonly Color Olive = new Color(0.5019608f, 0.5019608f, 0f);

    public static readonly Color Orange = new Color(1f, 0.6470588f, 0f);

    public static readonly Color OrangeRed = new Color(1f, 0.2705882f, 0f);

    public static readonly Color Orchid = new Color(0.854902f, 0.4392157f, 0.8392157f);

    public static readonly Color Peach = new Color(1f, 0.8980392f, 0.7058824f);

    public static readonly Color Pear = new Color(0.8196079f, 0.8862745f, 0.1921569f);

    public static readonly Color Periwinkle = new Color(0.8f, 0.8f, 1f);

    public static readonly Color PersianBlue = new Color(0.1098039f, 0.2235294f, 0.7333333f);

    public static readonly Color Plum = new Color(0.5568628f, 0.2705882f, 0.5215687f);

    public static readonly Color PrussianBlue = new Color(0f, 0.1921569f, 0.3254902f);

    public static readonly Color Puce = new Color(0.8f, 0.5333334f, 0.6f);

    public static readonly Color Purple = new Color(0.5019608f, 0f, 0.5019608f);

    public static readonly Color Raspberry = new Color(0.8901961f, 0.04313726f, 0.3607843f);

    public static readonly Color RedViolet = new Color(0.7803922f, 0.08235294f, 0.5215687f);

    public static readonly Color Rose = new Color(1f, 0f, 0.4980392f);

    public static readonly Color Ruby = new Color(0.8784314f, 0.06666667f, 0.372549f);

    public static readonly Color Salmon = new Color(0.9803922f, 0.5019608f, 0.4470588f);

    public static readonly Color Sangria = new Color(0.572549f, 0f, 0.03921569f);

    public static readonly Color Sapphire = new Color(0.05882353f, 0.3215686f, 0.7294118f);

    public static readonly Color Scarlet = new Color(1f, 0.1411765f, 0f);

    public static readonly Color Silver = new Color(0.7529412f, 0.7529412f, 0.7529412f);

    public static readonly Color SlateGray = new Color(0.4392157f, 0.5019608f, 0.5647059f);

    public static readonly Color SpringBud = new Color(0.654902f, 0.9882353f, 0f);

    public static readonly Color SpringGreen = new Color(0f, 1f, 0.4980392f);

    public static readonly Color Tan = new Color(0.8235294f, 0.7490196f, 0.5490196f);

    public static readonly Color Taupe = new Color(0.282353f, 0.2352941f, 0.1960784f);

    public static readonly Color Teal = new Color(0f, 0.5019608f, 0.5019608f);

    public static readonly Color Turquoise = new Color(0.2509804f, 0.8784314f, 0.8156863f);

    public static readonly Color Violet = new Color(0.9333333f, 0.509804f, 0.9333333f);

    public static readonly Color Viridian = new Color(0.2509804f, 0.509804f, 0.427451f);
}
