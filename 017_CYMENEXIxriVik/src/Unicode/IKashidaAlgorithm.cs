/*
 * Declares a kashida algorithm that exposes its priorities and optimizes using a stream.
 */
using System.IO;

namespace CYMENEX.IxriVik.Unicode
{
	internal interface IKashidaAlgorithm
	{
		KashidaPriorities Priorities { get; }

		void Optimize(Stream stream);
	}
}
