/*
 * Window that closes with the view model's BuildResult value on Create and with null on Cancel.
 */
using Avalonia.Controls;
using LubanGui.ViewModels;

namespace LubanGui.Views.Dialogs;

public partial class NewBeanDialog : Window
{
    public NewBeanDialog() : this(new NewBeanDialogViewModel()) { }

    public NewBeanDialog(NewBeanDialogViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;

        this.FindControl<Button>("CreateButton")!.Click += (_, _) =>
        {
            // If DataContext has been replaced by another type, clicking Create leaves the window
            // open.
            if (DataContext is NewBeanDialogViewModel vm) Close(vm.BuildResult());
        };

        this.FindControl<Button>("CancelButton")!.Click += (_, _) => Close(null);
    }
}
