using System;
using System.ComponentModel;

/// <summary>
/// Shown name of an enum value: a key of the localized texts, read back through DescriptionAttribute.
/// Falls back to the key itself when no text holds it.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
internal sealed class DisplayLabelAttribute : DescriptionAttribute
{
	public DisplayLabelAttribute(string key)
		: base(key)
	{
	}

	public override string Description
	{
		get
		{
			try
			{
				string text = ResourceStrings.GetResourceManager().GetString(DescriptionValue);
				return string.IsNullOrEmpty(text) ? DescriptionValue : text;
			}
			catch (Exception)
			{
				return DescriptionValue;
			}
		}
	}
}
