/*
 * Signature for handlers that receive a sender and filter-expression customization arguments.
 */
using CYMENEX.Xpo.Filtering;
namespace CYMENEX.DataAccess.Sql {
	public delegate void CustomizeFilterExpressionEventHandler(object sender, CustomizeFilterExpressionEventArgs e);
}
