using System.Collections.Generic;
using WelviDex;
using Xunit;

namespace Game.Tests
{
	public class ListPoolTests
	{
		/// <summary>
		/// Each test uses its own element type, so the two tests share no static pool.
		/// </summary>
		private struct Claimed { }
		private struct Sized { }

		[Fact]
		public void ReleasedListsComeBackClearedLastFirst()
		{
			List<Claimed> first = ListPool<Claimed>.Claim();
			List<Claimed> second = ListPool<Claimed>.Claim();
			first.Add(new Claimed());
			ListPool<Claimed>.Release(first);
			ListPool<Claimed>.Release(second);

			// Release and Claim work last in, first out.
			Assert.Same(second, ListPool<Claimed>.Claim());
			List<Claimed> again = ListPool<Claimed>.Claim();
			Assert.Same(first, again);
			// The list that held an item comes back empty.
			Assert.Empty(again);
			Assert.Equal(0, ListPool<Claimed>.Count);
		}

		[Fact]
		public void SizedClaimTakesAFittingListOrGrowsTheLargest()
		{
			var small = new List<Sized>(2);
			var large = new List<Sized>(8);
			ListPool<Sized>.Release(small);
			ListPool<Sized>.Release(large);

			// Claim(4) takes a list of capacity at least 4: the 8, not the 2.
			Assert.Same(large, ListPool<Sized>.Claim(4));

			// Only the 2-capacity list remains. No list fits 16, so it is grown to 16.
			List<Sized> grown = ListPool<Sized>.Claim(16);
			Assert.Same(small, grown);
			Assert.Equal(16, grown.Capacity);
			Assert.Equal(0, ListPool<Sized>.Count);
		}
	}
}
