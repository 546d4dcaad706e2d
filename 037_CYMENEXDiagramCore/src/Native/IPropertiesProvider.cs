/*
 * Exposes property descriptors and a sequence of Values, runs an action inside an ITransaction,
 * and offers an UpdateProperties refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.Diagram.Core.Native {
	public interface IPropertiesProvider {
		PropertyDescriptorCollection Properties { get; }
		IEnumerable<object> Values { get; }
		void ExecuteTransactionAction(Action<ITransaction> action);
		void UpdateProperties();
	}
}
