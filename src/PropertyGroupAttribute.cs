/*
 * Resolves property-grid category names by looking the category key up in the resource strings,
 * and returns the key itself when the lookup is empty or throws.
 */
using System;

internal sealed class PropertyGroupAttribute : System.ComponentModel.CategoryAttribute
{
	public PropertyGroupAttribute(string category)
		: base(category)
	{
	}

	protected override string GetLocalizedString(string value)
	{
		try
		{
			string text = ResourceStrings.GetResourceManager().GetString(value);
			string result;
			if (!string.IsNullOrEmpty(text))
			{
				result = text;
			}
			else
			{
				string text2 = value;
				result = text2;
			}
			return result;
		}
		catch (Exception)
		{
			string result2;
			string text3 = value;
			result2 = text3;
			return result2;
		}
	}
}
