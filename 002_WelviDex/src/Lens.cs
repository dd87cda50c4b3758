/*
 * Holds a base value and a list of transformation functions that are applied in descending
 * priority each time Value is read. Adding a lens returns a token whose Remove detaches that same
 * lens.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace WelviDex
{
	public class Lens<T>
	{
		public Func<T, T> Transformation { get; }
		public int Priority { get; }

		public Lens(Func<T, T> transformation)
		{
			this.Priority = 0;
			this.Transformation = transformation;
		}

		public Lens(int priority, Func<T, T> transformation)
		{
			this.Priority = priority;
			this.Transformation = transformation;
		}
	}

	public struct LensToken
	{
		private readonly Action action;
		public LensToken(Action action)
		{
			this.action = action;
		}
		public void Remove()
		{
			// A default token has no action, so Remove does nothing.
			this.action?.Invoke();
		}
	}

	public class LensedValue<T>
	{
		private T value;
		private List<Lens<T>> lenses;

		public T Value
		{
			get
			{
				var v = this.value;
				// The result is recomputed on every read, and the base value itself never changes.
				foreach (var lens in this.lenses)
				{
					v = lens.Transformation(v);
				}
				return v;
			}
		}

		public LensedValue()
		{
			this.value = default;
			this.lenses = new List<Lens<T>>();
		}

		public LensedValue(T value)
		{
			this.value = value;
			this.lenses = new List<Lens<T>>();
		}

		public LensToken AddLens(Lens<T> lens)
		{
			this.lenses.Add(lens);
			// OrderByDescending is stable, so lenses with equal priority keep the order in which
			// they were added.
			this.lenses = this.lenses.OrderByDescending((l) => l.Priority).ToList();

			return new LensToken(() => this.lenses.Remove(lens));
		}
	}
}
