/*
 * A single editable field row that can remove itself from the collection it was created with.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace LubanGui.ViewModels;

/// <summary>
/// One field row of the new-table and new-bean dialogs.
/// </summary>
public partial class FieldDefinitionViewModel(ICollection<FieldDefinitionViewModel> owner) : ObservableObject
{
    [ObservableProperty] private string _name = "";
    [ObservableProperty] private string _type = "";
    [ObservableProperty] private string _comment = "";

    /// <summary>
    /// Every row offers the same built-in type names as suggestions.
    /// </summary>
    public IReadOnlyList<string> TypeSuggestions => DefinitionRules.BuiltinTypeNames;

    /// <summary>
    /// If the owner is a watched collection, the removal also reruns the dialog's check.
    /// </summary>
    [RelayCommand]
    private void Remove() => owner.Remove(this);
}
