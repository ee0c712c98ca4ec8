// Stand-in for Oxide's weighted shuffle bag (Oxide.Collections.ShuffleBagCollection): the members the game calls.
using System.Collections.Generic;

namespace Oxide.Collections
{
	// A weighted shuffle bag: Add(item, quantity) puts quantity copies of item into the bag, Next() draws one copy at
	// random without putting it back. When the bag is empty it is refilled with every copy and drawn again, so over
	// each round every item comes out exactly as often as it was added.
	public class ShuffleBagCollection<T>
	{
		private MersenneTwister myRandom;
		private List<T> myItems;
		private int myCursor;

		// aInitialCapacity is the expected number of copies (a hint).
		public ShuffleBagCollection(int aInitialCapacity, MersenneTwister aRandom)
		{
			myRandom = aRandom;
			myItems = new List<T>(aInitialCapacity > 0 ? aInitialCapacity : 0);
			myCursor = -1;
		}

		public void Add(T aItem, int aQuantity)
		{
			for (int i = 0; i < aQuantity; i++)
			{
				myItems.Add(aItem);
			}
			// a new round starts with the new copies in it
			myCursor = myItems.Count - 1;
		}

		// The next item of the round; default(T) when the bag holds nothing.
		public T Next()
		{
			if (myItems.Count == 0)
			{
				return default(T);
			}

			if (myCursor < 0)
			{
				myCursor = myItems.Count - 1;
			}

			// swap a random undrawn copy to the cursor and move the cursor down past it
			int lIndex = myRandom.Next(myCursor + 1);
			T lItem = myItems[lIndex];
			myItems[lIndex] = myItems[myCursor];
			myItems[myCursor] = lItem;
			myCursor--;
			return lItem;
		}
	}
}
