using SkiaSharp;
using System.Collections.Generic;
using MiteZa.fui.io2;
using System.Reflection;
using MiteZa.code;

/// <summary>
/// fui.io 中的基础检查类
/// </summary>
internal sealed class SubtitleStyler
{
    /// <summary>
    /// 检查对象
    /// </summary>
    private readonly IEditableDocument check;

    /// <summary>
    /// 检查项数据
    /// </summary>
    private List<ListItemBase> checkItemDatas;

    /// <summary>
    /// Constructs a new instance.
    /// </summary>
    /// <param name="check">The check.</param>
    public SubtitleStyler(IEditableDocument check)
    {
        this.check = check;
    }

    /// <summary>
    /// Gets the check item datas.
    /// </summary>
    /// <returns>
    /// The check item datas.
    /// </returns>
    private List<ListItemBase> GetCheckItemDatas()
    {
        return checkItemDatas;
    }

    /// <summary>
    /// Sets the check item datas.
    /// </summary>
    /// <param name="checkItemDatas">The check item datas.</param>
    private void SetCheckItemDatas(List<ListItemBase> checkItemDatas)
    {
        this.checkItemDatas = checkItemDatas;
    }

    /// <summary>
    /// FUI.IO部分的设置参数
    /// </summary>
    private FSubSettings subSettings;

    /// <summary>
    /// Gets the sub settings.
    /// </summary>
    /// <returns>
    /// The sub settings.
    /// </returns>
    private FSubSettings GetSubSettings()
    {
        return subSettings;
    }

    /// <summary>
    /// Sets the sub settings.
    /// </summary>
    /// <param name="subSettings">The sub settings.</param>
    private void SetSubSettings(FSubSettings subSettings)
    {
        this.subSettings = subSettings;
    }

    /// <summary>
    /// Copies the settings, collects the item data and runs the check.
    /// </summary>
    /// <param name="parameterSelect">The parameter select.</param>
    /// <param name="checkItem">The check item.</param>
    /// <param name="fsubSetting">The fsub setting.</param>
    /// <returns>
    /// true or false.
    /// </returns>
    public bool ApplyItem(SettingTier parameterSelect, ModelMesh checkItem,FSubSettings fsubSetting)
    {

        //进行检查前需要实例化个FSubSetting存对象
        SetSubSettings(fsubSetting.Clone());
        // Only the single chosen model is wrapped in a list, so the collected item data covers
        // that one mesh at the given setting level.
        List<ListItemBase> datas = ListItemBase.GetAttributesFor(parameterSelect, new List<ModelMesh>() { checkItem });

        SetCheckItemDatas(datas);
        // Item data must be handed to the document before the check runs, since the check result
        // is returned straight from it.
        check.SetItems(GetCheckItemDatas());
        return check.IsValid();

    }

    /// <summary>
    /// Writes the item values into the sub settings.
    /// </summary>
    /// <returns>
    /// A FSubSettings.
    /// </returns>
    public FSubSettings PropagateSettings()
    {

        // A call before the check has run finds no item data to iterate.
        foreach (ListItemBase aur in GetCheckItemDatas())
        {
            // Each item writes its own bundled value into the cloned settings, so the caller's
            // original settings block stays untouched. This call must come after the check has
            // run.
            aur.WriteSubValue(GetSubSettings(), aur.DefaultValueFactory());
        }

        // The global settings are replaced only when the document reports changes. Otherwise only
        // the returned clone carries the new values.
        if (check.IsDirty())
        {
            // Every property of the global settings whose type exactly matches the clone is
            // replaced, so more than one property can be overwritten. Matching a derived or base
            // type does not count.
            foreach (PropertyInfo propertyInfo in typeof(FSettings).GetProperties())
            {
                if (propertyInfo.PropertyType == GetSubSettings().GetType())
                {
                    propertyInfo.SetValue(Workspace.GetSettings(), GetSubSettings(), null);
                }
            }
        }

        return GetSubSettings();
    }
}
