using System;
using System.Collections.Generic;

namespace CYMENEX.XtraCharts.Native
{
/// <summary>
/// Maps element types to control types. The constructor calls the virtual Initialize, so a subclass
/// registers its pairs there before any lookup. Register uses Dictionary.Add, so registering the
/// same type twice throws.
/// </summary>
class WizardControlBaseFactory<BaseType, ControlType>
	{
	readonly Dictionary<Type, Type> hashTable = new Dictionary<Type, Type>();

	protected System.Type this[System.Type index]
		{
		get {
			Type res = this.GetControlType(index);
			// When neither the type nor any of its ancestors is registered, the indexer yields
			// typeof(BaseType).
			return res != null ? res : typeof(BaseType); } }

	public WizardControlBaseFactory()
		{
		this.Initialize();
		}

	protected void Register(Type baseType, Type controlType)
		{
		this.hashTable.Add(baseType, controlType);
		}

	public virtual ControlType CreateInstance(BaseType type)
		{
		return (ControlType)Activator.CreateInstance(this[type.GetType()]);
		}

	protected virtual void Initialize()
		{
		}

	Type GetControlType(Type type)
		{
		if(this.hashTable.ContainsKey(type))
			return this.hashTable[type];
		Type curType = type;
		// Climbs from the direct base type toward object, so the closest registered ancestor wins
		// over more distant ones.
		do {
			curType = curType.BaseType;
			if(curType != null && this.hashTable.ContainsKey(curType))
				return this.hashTable[curType];
			}
		while(curType != null);
		return null;
		}
	}
}
