/*
 * Headless tests of the four dialogs. Run opens a dialog over an owner, lets the test fill it in
 * through controls or the view model, clicks a named button and returns what ShowDialog yields.
 * The tests check each result record, check that cancel gives null, and step through the rules
 * that keep Create disabled until the input is valid, including rechecks after rows are added,
 * edited or removed.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using LubanGui.Models;
using LubanGui.ViewModels;
using LubanGui.Views.Dialogs;
using Xunit;

namespace LubanGui.Tests;

public class DialogTests
{
    /// <summary>
    /// Shows the dialog over an owner, lets fill act on it, clicks the named button and returns
    /// what ShowDialog gives back.
    /// </summary>
    private static async Task<object?> Run(Window dialog, string button, Action fill)
    {
        var owner = new Window();
        owner.Show();
        // The dialog task is not awaited yet, so fill can act on the open dialog.
        var shown = dialog.ShowDialog<object?>(owner);
        fill();
        // Raising the click event stands in for a user's click.
        dialog.FindControl<Button>(button)!.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // This is the value the dialog was closed with.
        var result = await shown;
        owner.Close();
        return result;
    }

    private static FieldDefinitionViewModel AddField(FieldListDialogViewModel vm, string name, string type, string comment = "")
    {
        vm.AddFieldCommand.Execute(null);
        // The row just added is the last one.
        var row = vm.Fields[^1];
        (row.Name, row.Type, row.Comment) = (name, type, comment);
        return row;
    }

    [AvaloniaFact]
    public async Task NewTableReturnsTheTableAndCancelReturnsNull()
    {
        var vm = new NewTableDialogViewModel();
        var dialog = new NewTableDialog(vm);
        var result = await Run(dialog, "CreateButton", () =>
        {
            // The name goes through the view's binding.
            dialog.GetVisualDescendants().OfType<TextBox>().First().Text = " cfg.ItemConfig ";
            AddField(vm, "id", "int", "编号");
            AddField(vm, "names", "list,string");
            vm.IndexField = "id";
            // The name, both fields and the index are all valid, so the button is enabled.
            Assert.True(dialog.FindControl<Button>("CreateButton")!.IsEnabled);
        });

        var table = Assert.IsType<NewTableResult>(result);
        // The spaces around the typed name are trimmed away in the result.
        Assert.Equal("cfg.ItemConfig", table.FullName);
        Assert.Equal("id", table.IndexField);
        Assert.Equal([new FieldDefinition("id", "int", "编号"), new FieldDefinition("names", "list,string", "")], table.Fields);

        // The parameterless dialog's cancel gives null.
        Assert.Null(await Run(new NewTableDialog(), "CancelButton", () => { }));
    }

    [AvaloniaFact]
    public void NewTableRulesKeepCreateDisabledUntilTheInputIsValid()
    {
        var vm = new NewTableDialogViewModel();
        void Fails()
        {
            Assert.NotEmpty(vm.ErrorMessage);
            Assert.False(vm.CanCreate);
        }

        Fails(); // empty name
        // The segment "1Item" starts with a digit, so the name is invalid.
        vm.FullName = "cfg.1Item";
        Fails();
        vm.FullName = "cfg.Item";
        // The name is valid, but there are no fields yet ("至少需要一个字段").
        Fails(); // no field
        AddField(vm, "id", "int");
        vm.IndexField = "id";
        Assert.True(vm.CanCreate);

        // A second "id" field gives a duplicate-name error.
        var duplicate = AddField(vm, "id", "string");
        Fails();
        // Removing the row through its own command changes the collection, and that reruns the
        // check.
        duplicate.RemoveCommand.Execute(null);
        Assert.Empty(vm.ErrorMessage);
        Assert.True(vm.CanCreate);

        var bad = AddField(vm, "2x", "int");
        Fails();
        // Editing a row's name reruns the check through its PropertyChanged event.
        bad.Name = "level";
        Assert.True(vm.CanCreate);

        vm.IndexField = "key";
        // "key" is not a field name.
        Fails();
        // Renaming a field also satisfies the table's own index rule.
        vm.Fields[0].Name = "key";
        Assert.True(vm.CanCreate);
    }

    [AvaloniaFact]
    public async Task NewBeanReturnsTheBeanAndNeedsEveryFieldTyped()
    {
        var vm = new NewBeanDialogViewModel();
        var result = await Run(new NewBeanDialog(vm), "CreateButton", () =>
        {
            vm.FullName = "cfg.HeroRecord";
            AddField(vm, "id", "int");
            // The type " " is empty after trimming, so the field counts as untyped.
            var untyped = AddField(vm, "skills", " ");
            Assert.NotEmpty(vm.ErrorMessage);
            Assert.False(vm.CanCreate);
            untyped.Type = "list,int";
            Assert.True(vm.CanCreate);
        });

        var bean = Assert.IsType<NewBeanResult>(result);
        Assert.Equal("cfg.HeroRecord", bean.FullName);
        Assert.Equal(["id", "skills"], bean.Fields.Select(f => f.Name));
        Assert.Equal("list,int", bean.Fields[1].Type);
    }

    [AvaloniaFact]
    public async Task NewEnumReturnsTheEnumWithItsItemsAndOptions()
    {
        var vm = new NewEnumDialogViewModel();
        var dialog = new NewEnumDialog(vm);
        var result = await Run(dialog, "CreateButton", () =>
        {
            // The result shows that the first text box is bound to the enum name and the first
            // check box to IsFlags.
            dialog.GetVisualDescendants().OfType<TextBox>().First().Text = "cfg.EAccess";
            dialog.GetVisualDescendants().OfType<CheckBox>().First().IsChecked = true;
            vm.AddItemCommand.Execute(null);
            vm.AddItemCommand.Execute(null);
            (vm.Items[0].Name, vm.Items[0].Alias, vm.Items[0].Value) = ("READ", "读", "1");
            (vm.Items[1].Name, vm.Items[1].Comment) = ("WRITE", "写入");
            Assert.True(vm.CanCreate);
        });

        var definition = Assert.IsType<NewEnumResult>(result);
        Assert.Equal("cfg.EAccess", definition.FullName);
        Assert.True(definition.IsFlags);
        Assert.False(definition.IsUnique);
        Assert.Equal(
            [new EnumItemDefinition("READ", "读", 1, ""), new EnumItemDefinition("WRITE", "", null, "写入")],
            definition.Items);
    }

    [AvaloniaFact]
    public void NewEnumValuesMustBeIntegersAndUniqueWhenAsked()
    {
        // "x1" is not an integer, so the check below fails.
        var vm = new NewEnumDialogViewModel { EnumName = "cfg.EQuality" };
        vm.AddItemCommand.Execute(null);
        vm.AddItemCommand.Execute(null);
        (vm.Items[0].Name, vm.Items[0].Value) = ("WHITE", "x1");
        (vm.Items[1].Name, vm.Items[1].Value) = ("GREEN", "1");
        Assert.NotEmpty(vm.ErrorMessage);
        Assert.False(vm.CanCreate);

        // Both values are now 1, which passes while IsUnique is off.
        vm.Items[0].Value = "1";
        Assert.True(vm.CanCreate);
        // Turning on IsUnique makes the two 1s a duplicate.
        vm.IsUnique = true;
        Assert.NotEmpty(vm.ErrorMessage);
        Assert.False(vm.CanCreate);
        vm.IsUnique = false;
        Assert.True(vm.CanCreate);
    }

    [AvaloniaFact]
    public async Task DeleteTableReturnsTheChosenStrategy()
    {
        var vm = new DeleteTableConfirmDialogViewModel { TableName = "cfg.TbItem" };
        var dialog = new DeleteTableConfirmDialog(vm);
        var result = await Run(dialog, "ConfirmButton", () =>
        {
            // The table name is shown in the dialog text.
            Assert.Contains(dialog.GetVisualDescendants().OfType<TextBlock>(), t => t.Text == "cfg.TbItem");
            var radios = dialog.GetVisualDescendants().OfType<RadioButton>().ToList();
            // The first radio is preselected, matching DeletePhysicalFile's default of false.
            Assert.True(radios[0].IsChecked);
            // Choosing the second radio and ticking the check box give (true, true).
            radios[1].IsChecked = true;
            dialog.GetVisualDescendants().OfType<CheckBox>().Single().IsChecked = true;
        });

        Assert.Equal(new DeleteTableConfirmResult(true, true), result);
        Assert.Null(await Run(new DeleteTableConfirmDialog(), "CancelButton", () => { }));
    }
}
