// Stand-in for the MersenneTwister class that Oxide's shuffle bags draw from: the MT19937 pseudo-random generator
// (Matsumoto and Nishimura, 1998), seeded with a uint.
// The shuffle bags draw from it.
public class MersenneTwister
{
	private const int N = 624;
	private const int M = 397;
	private const uint MATRIX_A = 0x9908b0dfU;
	private const uint UPPER_MASK = 0x80000000U;
	private const uint LOWER_MASK = 0x7fffffffU;

	private uint[] myState;
	private int myIndex;

	public MersenneTwister(uint aSeed)
	{
		myState = new uint[N];
		myState[0] = aSeed;
		for (int i = 1; i < N; i++)
		{
			myState[i] = 1812433253U * (myState[i - 1] ^ (myState[i - 1] >> 30)) + (uint)i;
		}
		myIndex = N;
	}

	// The next 32 random bits.
	private uint NextUInt()
	{
		if (myIndex >= N)
		{
			Twist();
		}

		uint lValue = myState[myIndex++];
		lValue ^= lValue >> 11;
		lValue ^= (lValue << 7) & 0x9d2c5680U;
		lValue ^= (lValue << 15) & 0xefc60000U;
		lValue ^= lValue >> 18;
		return lValue;
	}

	// A number in [0, aMaxValue); 0 when aMaxValue is 0 or less.
	public int Next(int aMaxValue)
	{
		if (aMaxValue <= 0)
		{
			return 0;
		}
		return (int)(NextUInt() * (1.0 / 4294967296.0) * aMaxValue);
	}

	private void Twist()
	{
		for (int i = 0; i < N; i++)
		{
			uint lBits = (myState[i] & UPPER_MASK) | (myState[(i + 1) % N] & LOWER_MASK);
			uint lNext = lBits >> 1;
			if ((lBits & 1U) != 0)
			{
				lNext ^= MATRIX_A;
			}
			myState[i] = myState[(i + M) % N] ^ lNext;
		}
		myIndex = 0;
	}
}
