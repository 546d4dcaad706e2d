/*
 * A contract for filling from source parameters asynchronously. It returns a Task and accepts a
 * CancellationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace CYMENEX.DataAccess.Native {
	public interface ISupportFillAsync {
		Task FillAsync(IEnumerable<CYMENEX.Data.IParameter> sourceParameters, CancellationToken cancellationToken);
	}
}
