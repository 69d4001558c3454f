/*
 * Closes the window with the view model's built result when Create is clicked, or with null on
 * Cancel, so a caller awaiting the dialog can tell the two apart.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LubanGui.ViewModels;

namespace LubanGui.Views.Dialogs;

public partial class NewEnumDialog : Window
{
    public NewEnumDialog() : this(new NewEnumDialogViewModel()) { }

    public NewEnumDialog(NewEnumDialogViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;

        // Both buttons must exist under these names in the markup.
        this.FindControl<Button>("CreateButton")!.Click += OnCreate;
        this.FindControl<Button>("CancelButton")!.Click += OnCancel;
    }

    private void OnCreate(object? sender, RoutedEventArgs e)
    {
        // If DataContext is not this view model, Create leaves the window open.
        if (DataContext is NewEnumDialogViewModel vm)
            Close(vm.BuildResult());
    }

    private void OnCancel(object? sender, RoutedEventArgs e)
    {
        Close(null);
    }
}
