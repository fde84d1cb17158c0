/*
 * Reads display and range settings that are attached to fields as attribute metadata, and holds
 * the command lists of a toolbar. GetMinMax finds a public field by name on a type and locates its
 * FRangeAttribute usage by the attribute's type name. It copies the named arguments into an FRange
 * value, translating Name through the resource manager and filling defaults for the optional ones.
 * FToolbar keeps command ids and shortcut texts in two lists that AddCommand extends in step.
 * Clone gives the copy its own lists, so editing the copy leaves the original unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiteZa.fsettings;

/// <summary>
/// The properties only store what the attribute usage sets, and GetMinMax reads those values back
/// from reflection metadata rather than from an attribute instance.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
internal class FRangeAttribute : Attribute
{
    private float min;

    private float max;

    private float delta;

    private bool editable;

    private string name;

    private bool nameVisible;

    private string unit;

    private int decimals;

    public float Min
    {
        get
        {
            return min;
        }
        set
        {
            min = value;
        }
    }

    public float Max
    {
        get
        {
            return max;
        }
        set
        {
            max = value;
        }
    }

    public float Delta
    {
        get
        {
            return delta;
        }
        set
        {
            delta = value;
        }
    }

    public bool Editable
    {
        get
        {
            return editable;
        }
        set
        {
            editable = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public bool NameVisible
    {
        get
        {
            return nameVisible;
        }
        set
        {
            nameVisible = value;
        }
    }

    public string Unit
    {
        get
        {
            return unit;
        }
        set
        {
            unit = value;
        }
    }

    public int Decimals
    {
        get
        {
            return decimals;
        }
        set
        {
            decimals = value;
        }
    }

    /// <summary>
    /// If the field or the attribute is missing, the result stays default: zeros, false, null and
    /// Decimals of -1, which lets callers tell that case from a found attribute.
    /// </summary>
    public static FRange GetMinMax(Type o, string property)
    {
        IList<CustomAttributeData> customAttributesData;
        CustomAttributeData customAttributeData;
        IList<CustomAttributeNamedArgument> namedArguments;
        CustomAttributeNamedArgument customAttributeNamedArgument;
        CustomAttributeTypedArgument typedValue;
        // GetFields() without binding flags returns only public fields, so a private field of that
        // name is not found and yields the default result.
        FieldInfo fieldInfo = o.GetFields().Where((FieldInfo a) => a.Name == property).FirstOrDefault();
        FRange result = default(FRange);
        result.Decimals = -1;
        if (fieldInfo != null)
        {
            customAttributesData = fieldInfo.GetCustomAttributesData();
            // The match is on the simple type name, not on the Type itself, so any attribute class
            // with this name in any namespace is accepted.
            customAttributeData = customAttributesData.Where((CustomAttributeData a) => a.Constructor.DeclaringType.Name == "FRangeAttribute").FirstOrDefault();
            if (customAttributeData != null)
            {
                namedArguments = customAttributeData.NamedArguments;
                // When a named argument was not set, FirstOrDefault gives a default entry whose
                // value is null, and unboxing null to float or bool throws. Min, Max, Delta,
                // Editable and Name must therefore be set on every annotated field.
                customAttributeNamedArgument = namedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Min").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                result.Min = (float)typedValue.Value;
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Max").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                result.Max = (float)typedValue.Value;
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Delta").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                result.Delta = (float)typedValue.Value;
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Editable").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                result.Editable = (bool)typedValue.Value;
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Name").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                // The attribute's Name acts as a resource key, so the result holds the looked-up
                // text and not the key itself.
                result.Name = ResourceStrings.GetResourceManager().GetString((string)typedValue.Value);
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "NameVisible").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                // NameVisible is optional and stays false when the attribute omits it.
                if (typedValue.Value != null)
                {
                    typedValue = customAttributeNamedArgument.TypedValue;
                    result.NameVisible = (bool)typedValue.Value;
                }
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Unit").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                result.Unit = (string)typedValue.Value;
                // Unit is optional and becomes an empty string rather than null when omitted.
                if (result.Unit == null)
                {
                    result.Unit = "";
                }
                customAttributeNamedArgument = customAttributeData.NamedArguments.Where((CustomAttributeNamedArgument a) => a.MemberInfo.Name == "Decimals").FirstOrDefault();
                typedValue = customAttributeNamedArgument.TypedValue;
                // Decimals is optional. For example, Decimals = 3 gives 3, while omitting it
                // leaves -1 and the next step turns that into 1.
                if (typedValue.Value != null)
                {
                    typedValue = customAttributeNamedArgument.TypedValue;
                    result.Decimals = (int)typedValue.Value;
                }
                // This also maps an explicit Decimals = -1 to 1, so a found attribute never
                // reports -1.
                if (result.Decimals == -1)
                {
                    result.Decimals = 1;
                }
            }
        }
        return result;
    }
}
/// <summary>
/// New toolbars can be deleted and are shown in both the menu and the toolbar unless these flags
/// are cleared.
/// </summary>
[Serializable]
public sealed class FToolbar
{
    private string nameKey;

    private List<string> commandsIds = new List<string>();

    private List<string> shortCuts = new List<string>();

    private bool deleteAble = true;

    private bool showInMenu = true;

    private bool showInToolbar = true;

    public FToolbar()
    {
    }

    public FToolbar(string nameKey)
    {
        NameKey = nameKey;
        // This replaces the list made by the field initializer with another empty one. FShortCuts
        // keeps its initializer list.
        CommandsIds = new List<string>();
    }

    public string NameKey
    {
        get
        {
            return nameKey;
        }
        set
        {
            nameKey = value;
        }
    }

    public List<string> CommandsIds
    {
        get
        {
            return commandsIds;
        }
        set
        {
            commandsIds = value;
        }
    }

    public List<string> FShortCuts
    {
        get
        {
            return shortCuts;
        }
        set
        {
            shortCuts = value;
        }
    }

    public bool DeleteAble
    {
        get
        {
            return deleteAble;
        }
        set
        {
            deleteAble = value;
        }
    }

    public bool ShowInMenu
    {
        get
        {
            return showInMenu;
        }
        set
        {
            showInMenu = value;
        }
    }

    public bool ShowInToolbar
    {
        get
        {
            return showInToolbar;
        }
        set
        {
            showInToolbar = value;
        }
    }

    /// <summary>
    /// Appending to both lists together keeps entry i of FShortCuts as the shortcut text of command
    /// i, as long as the lists are only extended here.
    /// </summary>
    public void AddCommand(CommandBase command)
    {
        CommandsIds.Add(command.GetCommandId());
        FShortCuts.Add(KeyShortcutExtensions.ToShortcutText(command.GetShortcut()));
    }

    public void AddCommands(List<CommandBase> commands)
    {
        foreach (CommandBase command in commands)
        {
            AddCommand(command);
        }
    }

    public FToolbar Clone()
    {
        // MemberwiseClone copies the flags and the name but shares the list objects, so the lists
        // are replaced below.
        FToolbar fToolbar = (FToolbar)MemberwiseClone();
        fToolbar.CommandsIds = new List<string>();
        foreach (string commandsId in CommandsIds)
        {
            // string.Copy creates a new string instance with the same text for each id.
            fToolbar.CommandsIds.Add(string.Copy(commandsId));
        }
        // The capacity comes from the id count, which matches the shortcut count when both lists
        // were filled through AddCommand.
        fToolbar.FShortCuts = new List<string>(fToolbar.CommandsIds.Count);
        foreach (string fShortCut in FShortCuts)
        {
            fToolbar.FShortCuts.Add(fShortCut);
        }
        return fToolbar;
    }
}
