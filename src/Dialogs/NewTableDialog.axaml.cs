/*
 * Window for a new table: Create closes it with the view model's built result, and Cancel closes
 * it with null.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LubanGui.ViewModels;

namespace LubanGui.Views.Dialogs;

public partial class NewTableDialog : Window
{
    public NewTableDialog() : this(new NewTableDialogViewModel())
    {
    }

    public NewTableDialog(NewTableDialogViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        // Both buttons must be named this way in the XAML, or this throws.
        this.FindControl<Button>("CreateButton")!.Click += OnCreate;
        this.FindControl<Button>("CancelButton")!.Click += OnCancel;
    }

    private void OnCreate(object? sender, RoutedEventArgs e)
    {
        // Create does nothing if DataContext no longer holds this view model.
        if (DataContext is NewTableDialogViewModel viewModel)
        {
            Close(viewModel.BuildResult());
        }
    }

    private void OnCancel(object? sender, RoutedEventArgs e)
    {
        Close(null);
    }
}
