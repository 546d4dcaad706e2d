/*
 * Produces pseudo-random doubles with the MT19937 Mersenne Twister. Seed fills the 624-word state.
 * NextUint tempers one word per call, and it calls Twist to regenerate all words once state_index
 * reaches N. RandomSource owns one generator seeded from Environment.TickCount and locks around
 * each call, because NextUint mutates the shared state array and index.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	class MersenneTwisterRandom {
		#region Constants
		const int N = 624;
		const int M = 397;
		const uint A = 0x9908B0DF;
		const uint B = 0x9d2c5680;
		const uint C = 0xefc60000;
		const uint MaskLower = 0x7fffffff;
		const uint MaskUpper = 0x80000000;
		#endregion

		/// <summary>
		/// Indexing by the low bit of x adds A only when that bit is 1, so no branch is needed.
		/// </summary>
		private readonly uint[] mag01 = { 0x0, A };
		private readonly uint[] state = new uint[N];
		private uint state_index = 0;

		public MersenneTwisterRandom() {
			Seed(System.Environment.TickCount);
		}
		public MersenneTwisterRandom(int seed) {
			Seed(seed);
		}

		public void Seed(int seed) {
			state[0] = (uint)seed;
			state_index = 1;
			// The loop leaves state_index at N, so the first NextUint call triggers Twist before
			// any word is read.
			for(; state_index < N; state_index++) {
				uint temp = state[state_index - 1];
				// The uint arithmetic wraps modulo 2^32, as the recurrence expects.
				state[state_index] = 1812433253 * (temp ^ (temp >> 30)) + state_index;
			}
		}
		/// <summary>
		/// The result is divided by 2^32, so it lies in [0, 1). The largest uint, 4294967295, maps
		/// just below 1.
		/// </summary>
		public double NextDouble() => NextUint() * 1.0 / 4294967296.0;

		uint NextUint() {
			if (state_index >= N)
				Twist();

			uint y = state[state_index++];
			y ^= y >> 11;
			y ^= (y << 7) & B;
			y ^= (y << 15) & C;
			y ^= y >> 18;
			return y;
		}
		void Twist() {
			int i = 0;
			uint x;
			// For i < 227 the partner word state[i + M] has not yet been regenerated. The second
			// loop wraps to i - 227 and uses words already updated in this pass.
			for (; i < N - M; i++) {
				x = MixBits(state[i], state[i + 1]);
				state[i] = state[i + M] ^ (x >> 1) ^ mag01[x & 0x1];
			}

			for (; i < N - 1; i++) {
				x = MixBits(state[i], state[i + 1]);
				state[i] = state[i + (M - N)] ^ (x >> 1) ^ mag01[x & 0x1];
			}

			x = MixBits(state[N - 1], state[0]);
			state[N - 1] = state[M - 1] ^ (x >> 1) ^ mag01[x & 0x1];
			state_index = 0;
		}
		/// <summary>
		/// Combines the top bit of x with the low 31 bits of y.
		/// </summary>
		uint MixBits(uint x, uint y) => (x & MaskUpper) | (y & MaskLower);
	}
	class RandomSource {
		readonly MersenneTwisterRandom random = new MersenneTwisterRandom();
		readonly object sync = new object();

		public double NextDouble() {
			lock (sync) {
				return random.NextDouble();	
			}
		}
	}
}
