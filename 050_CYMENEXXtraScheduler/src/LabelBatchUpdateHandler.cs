/*
 * Batch-update handler for an AppointmentLabel that ignores every phase except the last EndUpdate.
 * There it tells the label's storage, if one is attached, that a label changed.
 */
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler;

internal class LabelBatchUpdateHandler : IBatchUpdateHandler
{
	public AppointmentLabel OwnerLabel { get; set; }

	public LabelBatchUpdateHandler(AppointmentLabel ownerLabel)
	{
		OwnerLabel = ownerLabel;
	}

	public void OnBeginUpdate()
	{
	}

	public void OnCancelUpdate()
	{
	}

	public void OnEndUpdate()
	{
	}

	public void OnFirstBeginUpdate()
	{
	}

	public void OnLastCancelUpdate()
	{
	}

	public void OnLastEndUpdate()
	{
		if (OwnerLabel.AppointmentLabelStorage != null)
		{
			OwnerLabel.AppointmentLabelStorage.Storage.OnLabelChanged();
		}
	}
}
