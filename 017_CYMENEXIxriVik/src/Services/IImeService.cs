/*
 * Input method editor control: activity check, close, cancel, and the current string's range.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Services {
	#region IImeService
	public interface IImeService {
		bool IsActive { get; }
		void Close();
		void Cancel();
		RunInfo GetImeStringRange();
	}
	#endregion
}
