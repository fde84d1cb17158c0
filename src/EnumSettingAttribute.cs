/*
 * A list item that also stores an optional value type, null by default, and a list of string tags,
 * each kept in a plain field behind a property.
 */
using System;
using System.Collections.Generic;

[FlagAttribute2(0)]
[Flag(1)]
internal sealed class EnumSettingAttribute : ListItemBase {
	private Type valueType;

	private List<string> tags;

	public EnumSettingAttribute(string name, string description, SettingTier tier, ModelMesh mesh, Type type = null)
		: base(name, description, tier, mesh) {
		ValueType2 = type;
	}

	public Type ValueType2 {
		get {
			return valueType;
		}
		set {
			valueType = value;
		}
	}

	public List<string> Tags {
		get {
			return tags;
		}
		set {
			tags = value;
		}
	}
}
