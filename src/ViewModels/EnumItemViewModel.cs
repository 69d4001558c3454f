using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace LubanGui.ViewModels;

/// <summary>
/// One item row of the new-enum dialog; the value stays text until the dialog checks it.
/// </summary>
public partial class EnumItemViewModel(ICollection<EnumItemViewModel> owner) : ObservableObject
{
    [ObservableProperty] private string _name = "";
    [ObservableProperty] private string _alias = "";
    [ObservableProperty] private string _value = "";
    [ObservableProperty] private string _comment = "";

    [RelayCommand]
    private void Remove() => owner.Remove(this);
}
