/*
 * SQL text view part exposing editable Text, an Enabled flag and a Changed event;
 * SetAliasFormatter supplies the formatter for aliases.
 */
using System;
using System.ComponentModel;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface ISqlTextViewPart : IViewPart, ISupportInitialize {
		bool Enabled { get; set; }
		void SetAliasFormatter(CYMENEX.DataAccess.Native.Sql.ConnectionProviders.IAliasFormatter formatter);
		string Text { get; set; }
		event EventHandler Changed;
	}
}
