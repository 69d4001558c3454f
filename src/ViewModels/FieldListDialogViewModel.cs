using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace LubanGui.ViewModels;

/// <summary>
/// What the new-table and new-bean dialogs share: the full name, the field rows and the check that
/// enables 创建.
/// </summary>
public abstract partial class FieldListDialogViewModel : ObservableObject
{
    [ObservableProperty] private string _fullName = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanCreate))]
    private string _errorMessage = "";

    protected FieldListDialogViewModel()
    {
        DefinitionRules.Watch(Fields, Validate);
        Validate();
    }

    public ObservableCollection<FieldDefinitionViewModel> Fields { get; } = [];

    public bool CanCreate => ErrorMessage.Length == 0;

    [RelayCommand]
    private void AddField() => Fields.Add(new FieldDefinitionViewModel(Fields));

    partial void OnFullNameChanged(string value) => Validate();

    protected void Validate() =>
        ErrorMessage = DefinitionRules.CheckFullName(FullName) ?? DefinitionRules.CheckFields(Fields) ?? CheckMore() ?? "";

    /// <summary>
    /// A dialog's own rule, checked after the shared ones.
    /// </summary>
    protected virtual string? CheckMore() => null;
}
