/*
 * Holds the new-enum dialog's name, its flags and unique options, and its item rows. Any change to
 * the name, an option, the item list or an item's text reruns Validate, which sets ErrorMessage to
 * the first problem it finds, and CanCreate follows from that. BuildResult trims every text and
 * turns each value into an int, or null.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LubanGui.Models;

namespace LubanGui.ViewModels;

public partial class NewEnumDialogViewModel : ObservableObject
{
    [ObservableProperty] private string _enumName = "";
    [ObservableProperty] private bool _isFlags;
    [ObservableProperty] private bool _isUnique;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanCreate))]
    private string _errorMessage = "";

    public NewEnumDialogViewModel()
    {
        // The check runs once in the constructor, so the dialog opens with "请填写全名" and Create
        // disabled.
        DefinitionRules.Watch(Items, Validate);
        Validate();
    }

    public ObservableCollection<EnumItemViewModel> Items { get; } = [];

    public bool CanCreate => ErrorMessage.Length == 0;

    [RelayCommand]
    private void AddItem() => Items.Add(new EnumItemViewModel(Items));

    partial void OnEnumNameChanged(string value) => Validate();
    partial void OnIsFlagsChanged(bool value) => Validate();
    /// <summary>
    /// Ticking "unique" can make values that were accepted before count as duplicates.
    /// </summary>
    partial void OnIsUniqueChanged(bool value) => Validate();

    private void Validate() =>
        ErrorMessage = DefinitionRules.CheckFullName(EnumName)
            ?? DefinitionRules.CheckNames(Items.Select(i => i.Name), "枚举项")
            ?? CheckValues()
            ?? "";

    /// <summary>
    /// A blank value is skipped. Text that is not an integer fails. Duplicates fail only when
    /// IsUnique is set, so values "1" and "1" pass until IsUnique is ticked, and then give "值 1
    /// 重复".
    /// </summary>
    private string? CheckValues()
    {
        var seen = new HashSet<int>();
        foreach (var item in Items)
        {
            var text = item.Value.Trim();
            if (text.Length == 0) continue;
            if (!int.TryParse(text, out var value)) return $"枚举项 {item.Name.Trim()} 的值 {text} 不是整数";
            if (IsUnique && !seen.Add(value)) return $"值 {value} 重复（已勾选值唯一）";
        }
        return null;
    }

    /// <summary>
    /// A blank value becomes null, because it did not parse.
    /// </summary>
    public NewEnumResult BuildResult() =>
        new(EnumName.Trim(), IsFlags, IsUnique, Items.Select(i => new EnumItemDefinition(
            i.Name.Trim(),
            i.Alias.Trim(),
            int.TryParse(i.Value.Trim(), out var value) ? value : null,
            i.Comment.Trim())).ToList());
}
