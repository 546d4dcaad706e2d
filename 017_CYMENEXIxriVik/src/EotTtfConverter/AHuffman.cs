/*
 * Adaptive Huffman coding over symbols 0..encodedCharacterCount-1, with the whole tree in one
 * array: the root is at index 1, internal nodes come below the count, and symbol j's leaf starts
 * at count+j. The constructor seeds the weights. WriteSymbol and ReadSymbol walk between root and
 * leaf, then call UpdateWeight. Encoder and decoder therefore stay in step only while they code
 * the same symbol sequence.
 */
using CYMENEX.Drawing.Internal.Fonts.Sfnt;
using System.Diagnostics;


namespace CYMENEX.IxriVik.EotTtfConverter
{
	class AHuffman
	{
		/// <summary>
		/// Positions keep nonincreasing weights by index. Index 0 keeps weight 0, which stops the
		/// equal-weight scan in UpdateWeight.
		/// </summary>
		private Node[] tree;
		/// <summary>
		/// Maps each symbol to its leaf's current position; ChangeChildren keeps it current after
		/// swaps.
		/// </summary>
		private int[] symbolIndex;
		readonly int encodedCharacterCount;
		const int ROOT = 1;
		const int maxByteValue = 256;
		public AHuffman(int encodedCharacterCount)
		{
			this.encodedCharacterCount = encodedCharacterCount;
			this.Initialize();
		}
		private void Initialize()
		{
			this.InitializeTree();

			// For counts 257 to 511, only symbols 256, 257, count-3 and count-2 get extra seed
			// weight; any other count gives every symbol two increments.
			if (this.encodedCharacterCount > maxByteValue && this.encodedCharacterCount < 512)
			{
				UpdateWeight(symbolIndex[maxByteValue]);
				UpdateWeight(symbolIndex[maxByteValue + 1]);
				Debug.Assert(258 < encodedCharacterCount);
				for (int i = 0; i < 12; i++)
					UpdateWeight(symbolIndex[encodedCharacterCount - 3]);
				for (int i = 0; i < 6; i++)
					UpdateWeight(symbolIndex[encodedCharacterCount - 2]);
			}
			else
			{
				for (int j = 0; j < 2; j++)
				{
					for (int i = 0; i < encodedCharacterCount; i++)
					{
						UpdateWeight(symbolIndex[i]);
					}
				}
			}
		}
		private void InitializeTree()
		{
			symbolIndex = new int[encodedCharacterCount];
			int allNodesCount = 2 * encodedCharacterCount;
			this.tree = new Node[allNodesCount];

			for (int j = 0; j < this.encodedCharacterCount; j++)
			{
				// Heap layout: node j has children 2j and 2j+1 and parent j/2. With a count of 4,
				// node 1 holds 2 and 3, and node 2 holds leaves 4 and 5.
				tree[j].Up = j / 2;
				tree[j].Left = 2 * j;
				tree[j].Right = 2 * j + 1;
				tree[j].Code = -1;

				tree[encodedCharacterCount + j].Code = j;
				tree[encodedCharacterCount + j].Left = -1;
				tree[encodedCharacterCount + j].Right = -1;

				symbolIndex[j] = encodedCharacterCount + j;
			}

			for (int i = encodedCharacterCount; i < allNodesCount; i++)
				tree[i].Up = i / 2;
			// Leaves start at weight 1 and internal nodes sum their children, so the root starts
			// equal to the count.
			this.InitWeight(1);
		}
		public void CheckTree()
		{
			int i, characterCount = encodedCharacterCount;
			//check dependencies
			for (i = 1; i < encodedCharacterCount; i++)
			{
				if (tree[i].Code < 0)
				{
					Debug.Assert(tree[tree[i].Left].Up == i);
					Debug.Assert(tree[tree[i].Right].Up == i);
				}
			}
			//check weight
			for (i = 1; i < encodedCharacterCount; i++)
			{
				if (tree[i].Code < 0)
				{
					Debug.Assert(tree[i].Weight == tree[tree[i].Left].Weight + tree[tree[i].Right].Weight);
				}
			}

			//check ordered
			characterCount = this.encodedCharacterCount * 2 - 1;
			for (i = 1; i < characterCount; i++)
			{
				Debug.Assert(tree[i].Weight >= tree[i + 1].Weight);
			}
			for (i = 2; i < characterCount; i++)
			{
				if (tree[i].Code < 0)
				{
					int left = tree[i].Left;
					int right = tree[i].Right;
					int diff = left >= right ? left - right : right - left;
					Debug.Assert(diff == 1); // for Huffman Tree
				}
			}
			//check "symbol"
			characterCount = encodedCharacterCount * 2;
			for (i = 2; i < characterCount; i++)
			{
				int parent = tree[i].Up;
				Debug.Assert(tree[parent].Left == i || tree[parent].Right == i);
			}
		}
		/// <summary>
		/// Swaps two positions' contents but keeps each position's Up, because the parents still
		/// name the positions. ChangeChildren then repoints the moved subtrees or leaf indexes.
		/// </summary>
		void SwapNodes(int a, int b)
		{
			Node t = this.tree[a];
			tree[a] = tree[b];
			int parent = tree[a].Up;
			tree[a].Up = t.Up;
			tree[b] = t;
			tree[b].Up = parent;
			this.ChangeChildren(a);
			ChangeChildren(b);
		}

		void ChangeChildren(int num)
		{
			int code = tree[num].Code;
			if (code < 0)
			{
				tree[tree[num].Left].Up = num;
				tree[tree[num].Right].Up = num;
			}
			else
				symbolIndex[code] = num;
		}

		void UpdateWeight(int num)
		{
			while (num != ROOT)
			{
				int weight = tree[num].Weight;
				int upOrder = num - 1;
				//find uppder node with the same weight, exclude special nodes
				if (tree[upOrder].Weight == weight)
				{

					do
						upOrder--;
					while (tree[upOrder].Weight == weight);

					upOrder++;

					//maybe changed in a while statement
					if (upOrder > ROOT)
					{
						this.SwapNodes(num, upOrder);
						num = upOrder;
					}
				}

				tree[num].Weight = ++weight;
				num = tree[num].Up;
			}
			tree[num].Weight++;
		}
		int InitWeight(int a)
		{
			if (tree[a].Code < 0)
				tree[a].Weight = this.InitWeight(tree[a].Left) +
								InitWeight(tree[a].Right);
			else
				tree[a].Weight = 1;
			return tree[a].Weight;
		}
		public static int GetBitsUsed(int x)
		{
			Debug.Assert(x >= 0);
			// Gives the 1-based position of the highest set bit, so 5 gives 3 and 0 gives 1.
			uint y = (uint)1 << (32 - 1);
			for (int j = 32; j > 0; j--)
			{
				if ((x & y) != 0)
					return j;
				y >>= 1;
			}
			return 1;
		}
		public int WriteSymbol(BitWriter bitWriter, int symbol, bool write)
		{
			int bitCount = 0;
			// Bits are gathered from leaf to root and written root first. With write false,
			// nothing is written and the weights stay unchanged.
			bool[] stack = new bool[50];
			int i = symbolIndex[symbol];
			do
			{
				int parent = tree[i].Up;
				bool bit = tree[parent].Right == i;
				stack[bitCount++] = bit;
				i = parent;
			} while (i != ROOT);
			if (write)
				this.WriteSymbol(bitWriter, stack, bitCount, symbol);
			return bitCount << 16;
		}
		void WriteSymbol(BitWriter bitWriter, bool[] stack, int bitCount, int symbol)
		{
			do
				bitWriter.WriteBit(stack[--bitCount]);
			while (bitCount != 0);
			UpdateWeight(symbolIndex[symbol]);
		}
		public int ReadSymbol(BitReader bitReader)
		{
			int i = ROOT;
			int code;
			do
			{
				// A set bit goes right and a clear bit goes left, until a node with Code >= 0 (a
				// leaf) is reached.
				i = bitReader.ReadBit() ? tree[i].Right : tree[i].Left;
				code = tree[i].Code;
			}
			while (code < 0);

			UpdateWeight(i);

			return code;

		}


	}
}
