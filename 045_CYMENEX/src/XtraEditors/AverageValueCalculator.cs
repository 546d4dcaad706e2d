/*
 * Keeps up to a fixed number of float samples and averages them; once full, each new sample
 * overwrites the oldest, so GetValue averages only the latest Capacity values.
 */
using System;

namespace CYMENEX.XtraEditors {
    class AverageValueCalculator {
        public AverageValueCalculator(int capacity) {
            Values = new float[capacity];
            Index = 0;
        }
        public float[] Values { get; private set; }
        public int Count { get; set; }
        public int Index { get; private set; }
        public int Capacity { get { return Values.Length; } }
        public void Clear() {
            Count = 0;
            Index = 0;
        }
        /// <summary>
        /// Fills slots in order until full. After that, Index marks the oldest slot to overwrite
        /// and wraps to 0, so capacity 3 writes slots 0,1,2,0,1.
        /// </summary>
        public void AddValue(float value) {
            if(Count < Capacity) {
                Values[Count] = value;
                Count++;
            } else {
                Values[Index] = value;
                Index++;
                if(Index == Count)
                    Index = 0;
            }
        }
        public float GetValue() {
            if(Count == 0) return 0;
            float sum = 0;
            for(int i = 0; i < Count; i++) {
                sum += Values[i];
            }
            return sum / Count;
        }
        /// <summary>
        /// Steps back from Index, wrapping by Count: with Count 5, Index 1 and delta 2 it reads
        /// slot 4. Returns NaN if the index is still negative.
        /// </summary>
        public float GetLastValue(int deltaFromEnd) {
            int index = Index - deltaFromEnd < 0 ? Count + Index - deltaFromEnd : Index - deltaFromEnd;
            if(index < 0) return float.NaN;
            return Values[index];
        }
    }
}
