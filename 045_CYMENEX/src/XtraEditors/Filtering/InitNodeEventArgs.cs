/*
 * Event data used when a filter node is initialised. A handler can rename the property, but only
 * for a new node. The handler can also choose the node's operation as a clause type, as a function
 * operator or as a custom function name. Whichever SetOperation call comes last wins, and
 * OperationType stays null if none is called.
 */
using System;

using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;

namespace CYMENEX.XtraEditors.Filtering
{
    public class InitNodeEventArgs : BaseNodeEventArgs
    {
        string propertyName;
        readonly bool isNewNode;
        object operationType;

        public InitNodeEventArgs(string propertyName, Type propertyType, bool isNewNode) : base(propertyName, propertyType) {
            this.propertyName = propertyName;
            this.isNewNode = isNewNode;
        }

        public string PropertyName
        {
            get => this.propertyName;
            // The setter is silently ignored for existing nodes.
            set
            {
                if (IsNewNode)
                    this.propertyName = value;
            }
        }
        public bool IsNewNode => this.isNewNode;

        public void SetOperation(ClauseType clauseType)
        {
            this.operationType = clauseType;
        }
        /// <summary>
        /// Stores the function operator, but replaces it with the equivalent ClauseType when
        /// FilterControlHelpers knows a mapping. Readers of OperationType must therefore handle
        /// either type.
        /// </summary>
        public void SetOperation(FunctionOperatorType functionOperatorType) {
            this.operationType = functionOperatorType;
            ClauseType clauseType;
            if (FilterControlHelpers.TryGetClauseTypeByFunctionOperatorType(functionOperatorType, out clauseType))
                this.operationType = clauseType;
        }

        public void SetOperation(string customFunctionName) => this.operationType = customFunctionName;

        internal object OperationType => operationType;
    }
}
