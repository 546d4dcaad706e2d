/*
 * Bundles four services used for mail merge, set once in the constructor and exposed read-only, so
 * they travel together as one argument.
 */
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model {
	#region MailMergeDependencies
	public class MailMergeDependencies {
		/// <summary>
		/// Fields are readonly, so the set cannot change after construction.
		/// </summary>
		readonly IMailMergeDataService mailMergeDataService;
		readonly IFieldCalculatorService fieldCalculatorService;
		readonly IUriStreamService uriStreamService;
		readonly IHtmlFilePathConverterService htmlFilePathConverterService;
		/// <summary>
		/// Stores each argument as given; null is accepted and returned unchanged by the matching
		/// property.
		/// </summary>
		public MailMergeDependencies(IMailMergeDataService mailMergeDataService, IFieldCalculatorService fieldCalculatorService, IUriStreamService uriStreamService, IHtmlFilePathConverterService htmlFilePathConverterService) {
			this.mailMergeDataService = mailMergeDataService;
			this.fieldCalculatorService = fieldCalculatorService;
			this.uriStreamService = uriStreamService;
			this.htmlFilePathConverterService = htmlFilePathConverterService;
		}
		/// <summary>
		/// Each property returns the service passed to the constructor.
		/// </summary>
		public IMailMergeDataService MailMergeDataService { get { return mailMergeDataService; } }
		public IFieldCalculatorService FieldCalculatorService { get { return fieldCalculatorService; } }
		public IUriStreamService UriStreamService { get { return uriStreamService; } }
		public IHtmlFilePathConverterService HtmlFilePathConverterService { get { return htmlFilePathConverterService; } }
	}
	#endregion
}
