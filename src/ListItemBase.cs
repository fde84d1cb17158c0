/*
 * Settings metadata attribute: it sits on properties of the settings classes and carries a key,
 * label, scope tier and group. GetAttributesFor collects the matching attributes by reflection and
 * fills in which property and class each one sits on. ReadValue, WriteValue and HasChanged then
 * use those names to reach the live value inside an FSettings object, either on FSettings itself
 * or on the sub-settings object that one of its properties returns. GetAttributesFor must have
 * filled an attribute before its accessors are used, since they depend on PropertyName and
 * SettingsType.
 */
using MiteZa.code;
using MiteZa.fui.io2;
using System;
using System.Collections.Generic;
using System.Reflection;

public abstract class ListItemBase : Attribute
{
    private string propertyName;
    private Type settingsType;
    private Type valueType;
    private string key;
    private SettingTier scope;
    private ModelMesh group;
    private string label;
    private bool isReadOnly;
    private bool hasDefaultValue;
    private Func<object> defaultValueFactory;
    /// <summary>
    /// Default sort position for any attribute that never sets Order.
    /// </summary>
    private int order = 30;

    /// <summary>
    /// Only key, label, scope and group come from the constructor; the reflection fields stay null
    /// until GetAttributesFor fills them.
    /// </summary>
    public ListItemBase(string key, string label, SettingTier scope, ModelMesh group)
    {
        this.key = key;
        this.scope = scope;
        this.group = group;
        this.label = label;
    }

    public string PropertyName
    {
        get { return propertyName; }
        set { propertyName = value; }
    }

    public Type SettingsType
    {
        get { return settingsType; }
        set { settingsType = value; }
    }

    public Type ValueType
    {
        get { return valueType; }
        set { valueType = value; }
    }

    public string Key
    {
        get { return key; }
        set { key = value; }
    }

    public SettingTier Scope
    {
        get { return scope; }
        set { scope = value; }
    }

    public ModelMesh Group
    {
        get { return group; }
        set { group = value; }
    }

    public string Label
    {
        get { return label; }
        set { label = value; }
    }

    public bool IsReadOnly
    {
        get { return isReadOnly; }
        set { isReadOnly = value; }
    }

    public int Order
    {
        get { return order; }
        set { order = value; }
    }

    /// <summary>
    /// A setting whose change needs a restart: only such settings count as changed (HasChanged).
    /// </summary>
    public bool RequiresRestart
    {
        get { return hasDefaultValue; }
        set { hasDefaultValue = value; }
    }

    public bool Indented { get; set; }

    /// <summary>
    /// Shares the hasDefaultValue field with RequiresRestart, so setting either property sets both.
    /// </summary>
    public bool HasDefaultValue
    {
        get { return hasDefaultValue; }
        set { hasDefaultValue = value; }
    }

    /// <summary>
    /// Scans the public properties of a fixed list of nine settings classes and keeps the first
    /// ListItemBase found on each, inherited ones included, when its Scope equals fileType and its
    /// Group is in serializationTypes. A property with several such attributes contributes only the
    /// first, and one with none is skipped. For example, an attribute whose tier matches but whose
    /// group is absent from serializationTypes is dropped.
    /// </summary>
    public static List<ListItemBase> GetAttributesFor(SettingTier fileType, List<ModelMesh> serializationTypes)
    {
        Type type;
        List<ListItemBase> list = new List<ListItemBase>();

        List<Type> types = new List<Type>()
        {
            typeof(FSettings),
            typeof(FExportStlSettings),
            typeof(FImportSupportSettings),
            typeof(FExportPlySettings),
            typeof(FImportPlySettings),
            typeof(FExportSlcSettings),
            typeof(FImportSlcSettings),
            typeof(FImportSvgSettings),
            typeof(FExportSvgSettings)
        };

        PropertyInfo[] properties;

        foreach (Type t in types)
        {
            type = t;
            properties = type.GetProperties();

            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo p = properties[i];

                object[] attributes;
                attributes = p.GetCustomAttributes(typeof(ListItemBase), true);
                if (attributes == null || attributes.Length == 0)
                    continue;
                ListItemBase attr = attributes[0] as ListItemBase;
                if (attr.Scope.Equals(fileType) && serializationTypes.Contains(attr.Group))
                {
                    // Records where the attribute was found so ResolveOwner and the value
                    // accessors can locate the property later.
                    attr.PropertyName = p.Name;
                    attr.SettingsType = type;
                    attr.ValueType = p.PropertyType;
                    list.Add(attr);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Returns the object that owns the property: settings itself when SettingsType is FSettings,
    /// otherwise the value of the first public FSettings property whose declared type is exactly
    /// SettingsType, or null when none matches.
    /// </summary>
    protected object ResolveOwner(FSettings settings)
    {
        if (SettingsType.Equals(typeof(FSettings)))
            return settings;
        PropertyInfo[] properties = typeof(FSettings).GetProperties();
        foreach (PropertyInfo p in properties)
        {
            if (p.PropertyType.Equals(SettingsType))
                return p.GetValue(settings, null);
        }
        return null;
    }

    /// <summary>
    /// Resolves the owner twice, once to find the property by name on its runtime type and once as
    /// the target; PropertyName must already be set.
    /// </summary>
    public object ReadValue(FSettings set)
    {
        object val = ResolveOwner(set).GetType().GetProperty(PropertyName).GetValue(ResolveOwner(set), null);
        return val;
    }

    public void WriteValue(FSettings set, object text)
    {
        ResolveOwner(set).GetType().GetProperty(PropertyName).SetValue(ResolveOwner(set), text, null);
    }

    /// <summary>
    /// Writes straight onto the given sub-settings object, with no owner lookup through FSettings.
    /// </summary>
    public void WriteSubValue(FSubSettings set, object text)
    {
        set.GetType().GetProperty(PropertyName).SetValue(set, text, null);
    }

    public Func<object> DefaultValueFactory
    {
        get { return defaultValueFactory; }
        set { defaultValueFactory = value; }
    }

    /// <summary>
    /// Reports a difference only when HasDefaultValue is set, and DefaultValueFactory must then be
    /// non-null because it is called without a check. The comparison uses the default's Equals, so
    /// a boxed 5 against a stored 5 counts as unchanged.
    /// </summary>
    public bool HasChanged(FSettings settings)
    {
        if (!HasDefaultValue)
            return false;

        object def = DefaultValueFactory();
        object val = ReadValue(settings);

        return !def.Equals(val) ? true : false;
    }
}
