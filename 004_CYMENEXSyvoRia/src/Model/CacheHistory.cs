/*
 * Counts calls per generation in a linked list with the newest generation first, keeping at most
 * five generations. `AddCall` bumps the newest count and the running sum under a lock.
 * `UpdateGeneration` pushes empty generations until the stored version reaches the one given. The
 * average covers only past generations.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model;
public class CacheHistory {
	public CacheHistory(int version) {
		this.version = version;
		this.callsCountGenerations = new LinkedList<int>();
		sum = 0;
		AddGeneration();
	}
	private const int generationsLimit = 5;
	readonly LinkedList<int> callsCountGenerations;
	int version;
	int sum;
	readonly object locker = new object();
	public int Version { get { return version; } }
	/// <summary>
	/// Excludes the current generation: counts [3, 4, 6] give sum 13, and (13 - 3) / 2 = 5. A
	/// single generation yields 0.
	/// </summary>
	public int AverageCalls { get { return callsCountGenerations.Count <= 1 ? 0 : (sum - callsCountGenerations.First.Value) / (callsCountGenerations.Count - 1); } }
	public int Calls { get { return callsCountGenerations.First.Value; } }
	public static int GenerationsLimit { get { return generationsLimit; } }
	public void AddCall() {
		lock (locker) {
			callsCountGenerations.First.Value++;
			sum++;
		}
	}
	public void UpdateGeneration(int version) {
		lock (locker) {
			while (this.version < version) {
				AddGeneration();
				this.version++;
			}
		}
	}
	void AddGeneration() {
		// When full, the oldest count leaves both the list and the sum before the new zero
		// generation goes at the front.
		if (callsCountGenerations.Count == generationsLimit) {
			sum -= callsCountGenerations.Last.Value;
			callsCountGenerations.RemoveLast();
		}
		callsCountGenerations.AddFirst(0);
	}
}
