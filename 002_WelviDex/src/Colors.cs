using UnityEngine;

namespace WelviDex
{
	/// <summary>
	/// Each channel is a byte value from 0 to 255 divided by 255, so every colour is in the 0–1
	/// range Color expects; alpha is always 1. For example, 229/255 ≈ 0.898.
	/// </summary>
	public static class Colors
	{
		/// <summary>
		/// (229, 43, 80).
		/// </summary>
		public static readonly Color Amaranth = new Color(229/255f, 43/255f, 80/255f, 1.0f);

		/// <summary>
		/// (255, 191, 0).
		/// </summary>
		public static readonly Color Amber = new Color(255/255f, 191/255f, 0/255f, 1.0f);

		/// <summary>
		/// (153, 102, 204) is a gem tone.
		/// </summary>
		public static readonly Color Amethyst = new Color(153/255f, 102/255f, 204/255f, 1.0f);

		/// <summary>
		/// (251, 206, 177) is a color that is inspired by a wide range of darker orange fruit, such as peaches, oranges, and mangoes.
		/// </summary>
		public static readonly Color Apricot = new Color(251/255f, 206/255f, 177/255f, 1.0f);

		/// <summary>
		/// (127, 255, 212).
		/// </summary>
		public static readonly Color Aquamarine = new Color(127/255f, 255/255f, 212/255f, 1.0f);

		/// <summary>
		/// (0, 127, 255) is a color like the sky.
		/// </summary>
		public static readonly Color Azure = new Color(0/255f, 127/255f, 255/255f, 1.0f);

		/// <summary>
		/// (137, 207, 240) is a toy paint color.
		/// </summary>
		public static readonly Color BabyBlue = new Color(137/255f, 207/255f, 240/255f, 1.0f);

		/// <summary>
		/// (245, 245, 220) is a pale sandy color.
		/// </summary>
		public static readonly Color Beige = new Color(245/255f, 245/255f, 220/255f, 1.0f);

		/// <summary>
		/// (0, 149, 182) is a duller tone toward the aqua tint of aqua - combining a tint of both blue and green.
		/// </summary>
		public static readonly Color BlueGreen = new Color(0/255f, 149/255f, 182/255f, 1.0f);

		/// <summary>
		/// (138, 43, 226) is a term coined by Crayola, describing a color between blue and purple.
		/// </summary>
		public static readonly Color BlueViolet = new Color(138/255f, 43/255f, 226/255f, 1.0f);

		/// <summary>
		/// (222, 93, 131) is a reddish pink.
		/// </summary>
		public static readonly Color Blush = new Color(222/255f, 93/255f, 131/255f, 1.0f);

		/// <summary>
		/// (205, 127, 50).
		/// </summary>
		public static readonly Color Bronze = new Color(205/255f, 127/255f, 50/255f, 1.0f);

		/// <summary>
		/// (150, 75, 0) is a darker orange.
		/// </summary>
		public static readonly Color Brown = new Color(150/255f, 75/255f, 0/255f, 1.0f);

		/// <summary>
		/// (128, 0, 32) is a deep red.
		/// </summary>
		public static readonly Color Burgundy = new Color(128/255f, 0/255f, 32/255f, 1.0f);

		/// <summary>
		/// (112, 41, 99) is a dark purple-red.
		/// </summary>
		public static readonly Color Byzantium = new Color(112/255f, 41/255f, 99/255f, 1.0f);

		/// <summary>
		/// (150, 0, 24) is a deep red.
		/// </summary>
		public static readonly Color Carmine = new Color(150/255f, 0/255f, 24/255f, 1.0f);

		/// <summary>
		/// (222, 49, 99) is a deep pink-red.
		/// </summary>
		public static readonly Color Cerise = new Color(222/255f, 49/255f, 99/255f, 1.0f);

		/// <summary>
		/// (0, 123, 167) is a greenish blue.
		/// </summary>
		public static readonly Color Cerulean = new Color(0/255f, 123/255f, 167/255f, 1.0f);

		/// <summary>
		/// (247, 234, 206) is a pale creamy yellow.
		/// </summary>
		public static readonly Color Champagne = new Color(247/255f, 234/255f, 206/255f, 1.0f);
		
		/// <summary>
		/// (127, 255, 0) is a pale spring green.
		/// </summary>
		public static readonly Color Chartreuse = new Color(127/255f, 255/255f, 0/255f, 1.0f);
		
		/// <summary>
		/// (123, 63, 0) is a dark reddish brown.
		/// </summary>
		public static readonly Color Chocolate = new Color(123/255f, 63/255f, 0/255f, 1.0f);

		/// <summary>
		/// (0, 71, 171) is a king's blue.
		/// </summary>
		public static readonly Color Cobalt = new Color(0/255f, 71/255f, 171/255f, 1.0f);

		/// <summary>
		/// (111, 78, 55) is a medium brown.
		/// </summary>
		public static readonly Color Coffee = new Color(111/255f, 78/255f, 55/255f, 1.0f);

		/// <summary>
		/// (184, 115, 51) is a reference to copper "pennies".
		/// </summary>
		public static readonly Color Copper = new Color(184/255f, 115/255f, 51/255f, 1.0f);

		/// <summary>
		/// (248, 131, 121).
		/// </summary>
		public static readonly Color Coral = new Color(248/255f, 131/255f, 121/255f, 1.0f);

		/// <summary>
		/// (220, 20, 60) is a red, and a form of an orange color.
		/// </summary>
		public static readonly Color Crimson = new Color(220/255f, 20/255f, 60/255f, 1.0f);
		
		/// <summary>
		/// (237, 201, 175)  is a light orangey pink.
		/// </summary>
		public static readonly Color DesertSand = new Color(237/255f, 201/255f, 175/255f, 1.0f);

		/// <summary>
		/// (125, 249, 255) is the brightest blue.
		/// </summary>
		public static readonly Color ElectricBlue = new Color(125/255f, 249/255f, 255/255f, 1.0f);

		/// <summary>
		/// (80, 200, 120).
		/// </summary>
		public static readonly Color Emerald = new Color(80/255f, 200/255f, 120/255f, 1.0f);

		/// <summary>
		/// (0, 255, 63) is close to pure light green.
		/// </summary>
		public static readonly Color Erin = new Color(0/255f, 255/255f, 63/255f, 1.0f);

		/// <summary>
		/// (255, 215, 0) is a rich yellow color.
		/// </summary>
		public static readonly Color Gold = new Color(255/255f, 215/255f, 0/255f, 1.0f);

		/// <summary>
		/// (63, 255, 0) is a dark pastel kelly green appearing between spring green and chartreuse.
		/// </summary>
		public static readonly Color Harlequin = new Color(63/255f, 255/255f, 0/255f, 1.0f);

		/// <summary>
		/// (78, 0, 130) is a deep blue purple.
		/// </summary>
		public static readonly Color Indigo = new Color(78/255f, 0/255f, 130/255f, 1.0f);

		/// <summary>
		/// (255, 255, 130) is a cream yellow.
		/// </summary>
		public static readonly Color Ivory = new Color(255/255f, 255/255f, 130/255f, 1.0f);

		/// <summary>
		/// (0, 168, 107).
		/// </summary>
		public static readonly Color Jade = new Color(0/255f, 168/255f, 107/255f, 1.0f);

		/// <summary>
		/// (41, 171, 135) is a blue green.
		/// </summary>
		public static readonly Color JungleGreen = new Color(41/255f, 171/255f, 135/255f, 1.0f);

		/// <summary>
		/// (181, 126, 220) is a pale purple.
		/// </summary>
		public static readonly Color Lavender = new Color(181/255f, 126/255f, 220/255f, 1.0f);

		/// <summary>
		/// (255, 247, 0) is bright yellow.
		/// </summary>
		public static readonly Color Lemon = new Color(255/255f, 247/255f, 0/255f, 1.0f);

		/// <summary>
		/// (200, 162, 200) is a blue-purple.
		/// </summary>
		public static readonly Color Lilac = new Color(200/255f, 162/255f, 200/255f, 1.0f);

		/// <summary>
		/// (255, 0, 175)  is a purple pink.
		/// </summary>
		public static readonly Color MagentaRose = new Color(255/255f, 0/255f, 175/255f, 1.0f);

		/// <summary>
		/// (128, 0, 0) is a dark shade of red.
		/// </summary>
		public static readonly Color Maroon = new Color(128/255f, 0/255f, 0/255f, 1.0f);

		/// <summary>
		/// (224, 176, 255) is a pale lavender.
		/// </summary>
		public static readonly Color Mauve = new Color(224/255f, 176/255f, 255/255f, 1.0f);
		
		/// <summary>
		/// (0, 0, 128).
		/// </summary>
		public static readonly Color Navy = new Color(0/255f, 0/255f, 128/255f, 1.0f);

		/// <summary>
		/// (204, 119, 34) is a medium orange.
		/// </summary>
		public static readonly Color Ocher = new Color(204/255f, 119/255f, 34/255f, 1.0f);
		
		/// <summary>
		/// (128, 128, 0) is a greenish brown.
		/// </summary>
		public static readonly Color Olive = new Color(128/255f, 128/255f, 0/255f, 1.0f);

		/// <summary>
		/// (255, 165, 0).
		/// </summary>
		public static readonly Color Orange = new Color(255/255f, 165/255f, 0/255f, 1.0f);

		/// <summary>
		/// (255, 69, 0) is an orange coral.
		/// </summary>
		public static readonly Color OrangeRed = new Color(255/255f, 69/255f, 0/255f, 1.0f);

		/// <summary>
		/// (218, 112, 214) is a pale purple.
		/// </summary>
		public static readonly Color Orchid = new Color(218/255f, 112/255f, 214/255f, 1.0f);

		/// <summary>
		/// (255, 229, 180) is a yellow-orange.
		/// </summary>
		public static readonly Color Peach = new Color(255/255f, 229/255f, 180/255f, 1.0f);

		/// <summary>
		/// (209, 226, 49) is pale yellow-green.
		/// </summary>
		public static readonly Color Pear = new Color(209/255f, 226/255f, 49/255f, 1.0f);

		/// <summary>
		/// (204, 204, 255) is a light lavender blue.
		/// </summary>
		public static readonly Color Periwinkle = new Color(204/255f, 204/255f, 255/255f, 1.0f);

		/// <summary>
		/// (28, 57, 187) is an intense, deep blue.
		/// </summary>
		public static readonly Color PersianBlue = new Color(28/255f, 57/255f, 187/255f, 1.0f);

		/// <summary>
		/// (142, 69, 133) is a dark rose color.
		/// </summary>
		public static readonly Color Plum = new Color(142/255f, 69/255f, 133/255f, 1.0f);

		/// <summary>
		/// (0, 49, 83) is a medium dark blue.
		/// </summary>
		public static readonly Color PrussianBlue = new Color(0/255f, 49/255f, 83/255f, 1.0f);

		/// <summary>
		/// (204, 136, 153) is a reddish brown.
		/// </summary>
		public static readonly Color Puce = new Color(204/255f, 136/255f, 153/255f, 1.0f);

		/// <summary>
		/// (128, 0, 128).
		/// </summary>
		public static readonly Color Purple = new Color(128/255f, 0/255f, 128/255f, 1.0f);

		/// <summary>
		/// (227, 11, 92) is a purple red color.
		/// </summary>
		public static readonly Color Raspberry = new Color(227/255f, 11/255f, 92/255f, 1.0f);

		/// <summary>
		/// (199, 21, 133).
		/// </summary>
		public static readonly Color RedViolet = new Color(199/255f, 21/255f, 133/255f, 1.0f);

		/// <summary>
		/// (255, 0, 127) is a rose pink.
		/// </summary>
		public static readonly Color Rose = new Color(255/255f, 0/255f, 127/255f, 1.0f);

		/// <summary>
		/// (224, 17, 95) is a medium red.
		/// </summary>
		public static readonly Color Ruby = new Color(224/255f, 17/255f, 95/255f, 1.0f);

		/// <summary>
		/// (250, 128, 114) is a light Red Orange.
		/// </summary>
		public static readonly Color Salmon = new Color(250/255f, 128/255f, 114/255f, 1.0f);

		/// <summary>
		/// (146, 0, 10) is a blackish reddish purple.
		/// </summary>
		public static readonly Color Sangria = new Color(146/255f, 0/255f, 10/255f, 1.0f);

		/// <summary>
		/// (15, 82, 186) is a violet blue.
		/// </summary>
		public static readonly Color Sapphire = new Color(15/255f, 82/255f, 186/255f, 1.0f);

		/// <summary>
		/// (255, 36, 0) is a vivid reddish orange.
		/// </summary>
		public static readonly Color Scarlet = new Color(255/255f, 36/255f, 0/255f, 1.0f);

		/// <summary>
		/// (192, 192, 192) is a metallic gray.
		/// </summary>
		public static readonly Color Silver = new Color(192/255f, 192/255f, 192/255f, 1.0f);

		/// <summary>
		/// (112, 128, 144) is a gray with a bluish tint.
		/// </summary>
		public static readonly Color SlateGray = new Color(112/255f, 128/255f, 144/255f, 1.0f);

		/// <summary>
		/// (167, 252, 0) is a slightly spring spring green.
		/// </summary>
		public static readonly Color SpringBud = new Color(167/255f, 252/255f, 0/255f, 1.0f);

		/// <summary>
		/// (0, 255, 127) is an intense blue green.
		/// </summary>
		public static readonly Color SpringGreen = new Color(0/255f, 255/255f, 127/255f, 1.0f);

		/// <summary>
		/// (210, 191, 140) is a browner shade of dark yellow.
		/// </summary>
		public static readonly Color Tan = new Color(210/255f, 191/255f, 140/255f, 1.0f);

		/// <summary>
		/// (72, 60, 50) is a brown gray color.
		/// </summary>
		public static readonly Color Taupe = new Color(72/255f, 60/255f, 50/255f, 1.0f);

		/// <summary>
		/// (0, 128, 128).
		/// </summary>
		public static readonly Color Teal = new Color(0/255f, 128/255f, 128/255f, 1.0f);

		/// <summary>
		/// (64, 224, 208) is a greenish blue color.
		/// </summary>
		public static readonly Color Turquoise = new Color(64/255f, 224/255f, 208/255f, 1.0f);

		/// <summary>
		/// (238, 130, 238) is a color between magenta and heliotrope.
		/// </summary>
		public static readonly Color Violet = new Color(238/255f, 130/255f, 238/255f, 1.0f);

		/// <summary>
		/// (64, 130, 109).
		/// </summary>
		public static readonly Color Viridian = new Color(64/255f, 130/255f, 109/255f, 1.0f);
	}
}
