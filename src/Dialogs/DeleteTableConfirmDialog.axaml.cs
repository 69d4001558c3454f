/*
 * Shows a window asking to confirm a table deletion, with the given view model as its DataContext.
 * Confirm closes it with the view model's BuildResult, and Cancel closes it with null.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LubanGui.ViewModels;


namespace LubanGui.Views.Dialogs;

public partial class DeleteTableConfirmDialog : Window
{
    public DeleteTableConfirmDialog()
        : this(new DeleteTableConfirmDialogViewModel())
    {
    }

    public DeleteTableConfirmDialog(DeleteTableConfirmDialogViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;

        // Both named buttons must exist in the markup, or the null-forgiving lookups leave null
        // and the subscriptions below throw.
        var confirmButton = this.FindControl<Button>("ConfirmButton")!;
        var cancelButton = this.FindControl<Button>("CancelButton")!;

        confirmButton.Click += OnConfirm;
        cancelButton.Click += OnCancel;
    }

    private void OnConfirm(object? sender, RoutedEventArgs e)
    {
        // If DataContext was replaced by another type, Confirm leaves the window open.
        if (DataContext is DeleteTableConfirmDialogViewModel vm)
        {
            Close(vm.BuildResult());
        }
    }

    private void OnCancel(object? sender, RoutedEventArgs e) => Close(null);
}
