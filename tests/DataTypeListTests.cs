/*
 * Headless UI tests for the data-type list. They write enum and bean workbooks to a temporary
 * folder, open the list window on it and check the per-category counts, the order of the rows and
 * the grid binding. They then rewrite a workbook, refresh and check the list again. A folder
 * without workbooks must list only the 14 built-in types.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using ClosedXML.Excel;
using LubanGui.ViewModels;
using LubanGui.Views;
using Xunit;

namespace LubanGui.Tests;

public class DataTypeListTests
{
    /// <summary>
    /// Writes a definition workbook: a type row, the ##var header (with a second ##var row naming the
    /// list's sub-columns, whose comment must not be taken), then the data rows.
    /// </summary>
    private static void WriteWorkbook(string path, params string?[][] rows)
    {
        using var workbook = new XLWorkbook();
        var sheet = workbook.AddWorksheet("Sheet1");
        // The first ##var row puts full_name in column 2 and comment in column 4. The second ##var
        // row starts with ## and is skipped, so its comment column is ignored.
        string?[][] head =
        [
            ["##type", "string", "string"],
            ["##var", "full_name", "group", "comment", "*items"],
            ["##var", null, null, null, "name", "comment"],
            ["##", "全名", "分组", "注释"],
        ];
        // The header takes rows 1 to 4, so the data rows start at row 5.
        var r = 1;
        foreach (var row in head.Concat(rows))
        {
            for (var c = 0; c < row.Length; c++) sheet.Cell(r, c + 1).Value = row[c];
            r++;
        }
        workbook.SaveAs(path);
    }

    /// <summary>
    /// The constructor already starts the refresh, and awaiting its task lets the test assert on
    /// the loaded lists.
    /// </summary>
    private static async Task<DataTypeListViewModel> Open(string dir, Window window)
    {
        var vm = new DataTypeListViewModel(dir);
        window.DataContext = vm;
        window.Show();
        await vm.RefreshCommand.ExecutionTask!;
        Assert.False(vm.IsLoading);
        return vm;
    }

    [AvaloniaFact]
    public async Task ListsBuiltinsEnumsAndBeansAndRefreshReadsTheWorkbooksAgain()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        string?[] quality = [null, "cfg.EQuality", "", "品质", "", "WHITE", "白"];
        // A continuation row has an empty full_name, so it adds no type.
        string?[] qualityMore = [null, null, null, null, "", "GREEN", "绿"];
        string?[] access = [null, "cfg.EAccess", "", "", "", "READ"];
        WriteWorkbook(Path.Combine(dir, "__enums__.xlsx"), quality, qualityMore, access);
        WriteWorkbook(Path.Combine(dir, "__beans__.xlsx"), [null, "cfg.Reward", "", "奖励", "", "id", "编号"]);

        var window = new DataTypeListWindow();
        var vm = await Open(dir, window);
        // 14 built-in types plus EQuality and EAccess plus Reward gives 17.
        Assert.Equal((14, 2, 1, 17), (vm.BuiltinCount, vm.EnumCount, vm.BeanCount, vm.TotalCount));
        Assert.Same(vm.Items, window.FindDescendantOfType<DataGrid>()!.ItemsSource);
        // Skipping the 14 built-in types leaves the enums in workbook order, followed by the
        // beans.
        Assert.Equal(
            [("枚举", "cfg.EQuality", "品质"), ("枚举", "cfg.EAccess", ""), ("Bean", "cfg.Reward", "奖励")],
            vm.Items.Skip(14).Select(i => (i.Category, i.Name, i.Description)));

        WriteWorkbook(Path.Combine(dir, "__enums__.xlsx"), quality, qualityMore, access, [null, "cfg.ESlot", "", "", "", "HEAD"]);
        await vm.RefreshCommand.ExecuteAsync(null);
        Assert.Equal((3, 18), (vm.EnumCount, vm.TotalCount));
        Assert.Contains(vm.Items, i => i.Name == "cfg.ESlot");
        // Refresh replaces Items with a new collection, and the grid must follow it through the
        // binding.
        Assert.Same(vm.Items, window.FindDescendantOfType<DataGrid>()!.ItemsSource);
        window.Close();
    }

    [AvaloniaFact]
    public async Task FolderWithoutWorkbooksListsOnlyBuiltins()
    {
        var window = new DataTypeListWindow();
        var vm = await Open(Directory.CreateTempSubdirectory().FullName, window);
        Assert.Equal((14, 0, 0, 14), (vm.BuiltinCount, vm.EnumCount, vm.BeanCount, vm.TotalCount));
        Assert.All(vm.Items, i => Assert.Equal("内置", i.Category));
        window.Close();
    }
}
