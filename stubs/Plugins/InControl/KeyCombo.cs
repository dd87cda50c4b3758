// Stand-in for InControl: a combination of keys (held together) that a key binding reads.
using System;
using System.Collections.Generic;

namespace InControl
{
	/// <summary>
	/// Up to eight keys that make one binding when held together. A value type: a copy is
	/// independent of the combination it was copied from.
	/// </summary>
	public struct KeyCombo : IEquatable<KeyCombo>
	{
		private const int MaxKeys = 8;

		private int includeSize;
		private ulong includeData;

		public KeyCombo(params Key[] keys)
		{
			includeSize = 0;
			includeData = 0;
			if (keys != null)
			{
				foreach (Key key in keys)
				{
					Add(key);
				}
			}
		}

		/// <summary>How many keys the combination holds.</summary>
		public int Count
		{
			get { return includeSize; }
		}

		/// <summary>Whether every key of the combination is held (false when it is empty).</summary>
		public bool IsPressed
		{
			get
			{
				if (includeSize == 0)
				{
					return false;
				}

				for (int i = 0; i < includeSize; i++)
				{
					if (!KeyInfo.IsPressed(Get(i)))
					{
						return false;
					}
				}

				return true;
			}
		}

		/// <summary>Adds a key, unless it is in the combination already or the combination is full.</summary>
		public void Add(Key key)
		{
			for (int i = 0; i < includeSize; i++)
			{
				if (Get(i) == key)
				{
					return;
				}
			}

			if (includeSize == MaxKeys)
			{
				return;
			}

			includeData |= (ulong)((byte)key) << (includeSize * 8);
			includeSize++;
		}

		/// <summary>The key at <paramref name="index"/>.</summary>
		public Key Get(int index)
		{
			if (index < 0 || index >= includeSize)
			{
				throw new IndexOutOfRangeException("Index " + index + " is out of the range 0.." + (includeSize - 1) + ".");
			}

			return (Key)(byte)(includeData >> (index * 8));
		}

		public void Clear()
		{
			includeSize = 0;
			includeData = 0;
		}

		/// <summary>
		/// The keys held now. With <paramref name="modifiersAsFirstClassKeys"/>, every held key counts,
		/// a modifier by its side (Left Shift); otherwise held modifiers count (as Shift, Alt ...) only
		/// together with a held key that is not a modifier.
		/// </summary>
		public static KeyCombo Detect(bool modifiersAsFirstClassKeys)
		{
			KeyCombo combo = new KeyCombo();
			if (modifiersAsFirstClassKeys)
			{
				foreach (Key key in KeyInfo.AllKeys)
				{
					if (!KeyInfo.IsGenericModifier(key) && KeyInfo.IsPressed(key))
					{
						combo.Add(key);
					}
				}

				return combo;
			}

			List<Key> others = new List<Key>();
			foreach (Key key in KeyInfo.AllKeys)
			{
				if (KeyInfo.IsGenericModifier(key) || KeyInfo.IsSidedModifier(key))
				{
					continue;
				}

				if (KeyInfo.IsPressed(key))
				{
					others.Add(key);
				}
			}

			if (others.Count == 0)
			{
				return combo;
			}

			foreach (Key modifier in new[] { Key.Shift, Key.Alt, Key.Command, Key.Control })
			{
				if (KeyInfo.IsPressed(modifier))
				{
					combo.Add(modifier);
				}
			}

			foreach (Key key in others)
			{
				combo.Add(key);
			}

			return combo;
		}

		public bool Equals(KeyCombo other)
		{
			return includeSize == other.includeSize && includeData == other.includeData;
		}

		public override bool Equals(object obj)
		{
			return obj is KeyCombo && Equals((KeyCombo)obj);
		}

		public override int GetHashCode()
		{
			return includeData.GetHashCode() ^ includeSize;
		}

		public static bool operator ==(KeyCombo a, KeyCombo b)
		{
			return a.Equals(b);
		}

		public static bool operator !=(KeyCombo a, KeyCombo b)
		{
			return !a.Equals(b);
		}

		/// <summary>The keys' names joined by " + " ("Shift + E"); "None" when empty.</summary>
		public override string ToString()
		{
			if (includeSize == 0)
			{
				return "None";
			}

			string text = string.Empty;
			for (int i = 0; i < includeSize; i++)
			{
				if (i > 0)
				{
					text += " + ";
				}

				text += KeyInfo.Name(Get(i));
			}

			return text;
		}
	}
}
