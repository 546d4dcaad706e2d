namespace CYMENEX.XtraTab.Registrator {
	/// <summary>
	/// Page appearance
	/// </summary>
	public enum TabPageAppearance {
		/// <summary>TabDrawManager</summary>
		TabControl = 0,
		/// <summary>PagePaintStyle</summary>
		PageClient,
		/// <summary>
		/// PageHeaderDefault
		/// </summary>
		PageHeader,
		/// <summary>
		/// PageHeaderActive
		/// </summary>
		PageHeaderActive,
		/// <summary>
		/// PageHeaderPressed
		/// </summary>
		PageHeaderPressed,
		/// <summary>
		/// PageHeaderHotTracked
		/// </summary>
		PageHeaderHotTracked,
		/// <summary>
		/// PageHeaderDisabled
		/// </summary>
		PageHeaderDisabled,
		/// <summary>
		/// PageHeader if and only if page header is not active
		/// </summary>
        PageHeaderTabInactive,
		/// <summary>
		/// Results TabHeaderButtonButton
		/// </summary>
		TabHeaderButton,
		/// <summary>
		/// Results TabHeaderButtonButtonHot
		/// </summary>
		TabHeaderButtonHot,
		/// <summary>
		/// Results TabHeaderButtonButtonPressed
		/// </summary>
		TabHeaderButtonPressed,
		/// <summary>
		/// Results TabHeaderButtonButtonDisabled
		/// </summary>
		TabHeaderButtonDisabled
	}
}
