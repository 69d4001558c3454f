/*
 * Adds the index field to the shared field-list dialog and requires it to name one of the fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LubanGui.Models;

namespace LubanGui.ViewModels;

public partial class NewTableDialogViewModel : FieldListDialogViewModel
{
    [ObservableProperty] private string _indexField = "";

    partial void OnIndexFieldChanged(string value) => Validate();

    /// <summary>
    /// Names are compared after trimming, so index " id " matches field "id". Field edits rerun
    /// this check too.
    /// </summary>
    protected override string? CheckMore()
    {
        var index = IndexField.Trim();
        if (index.Length == 0) return "请填写索引字段";
        return Fields.Any(f => f.Name.Trim() == index) ? null : $"索引字段 {index} 不在字段列表中";
    }

    public NewTableResult BuildResult() =>
        new(FullName.Trim(), IndexField.Trim(), DefinitionRules.ToDefinitions(Fields));
}
