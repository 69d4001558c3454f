using CommunityToolkit.Mvvm.ComponentModel;
using LubanGui.Models;

namespace LubanGui.ViewModels;

public partial class DeleteTableConfirmDialogViewModel : ObservableObject
{
    [ObservableProperty] private string _tableName = "";

    // False preselects the safe choice: only the registration is removed.
    [ObservableProperty] private bool _deletePhysicalFile;

    [ObservableProperty] private bool _setAsDefault;

    public DeleteTableConfirmResult BuildResult() => new(DeletePhysicalFile, SetAsDefault);
}
