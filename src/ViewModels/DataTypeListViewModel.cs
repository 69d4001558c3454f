using System.Collections.ObjectModel;
using ClosedXML.Excel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LubanGui.Models;

namespace LubanGui.ViewModels;

/// <summary>
/// Luban's built-in types and the enums and beans that a project's data folder defines.
/// </summary>
public partial class DataTypeListViewModel : ObservableObject
{
    private readonly string _dataDir;

    [ObservableProperty] private ObservableCollection<DataTypeListItem> _items = [];
    [ObservableProperty] private int _totalCount;
    [ObservableProperty] private int _builtinCount;
    [ObservableProperty] private int _enumCount;
    [ObservableProperty] private int _beanCount;
    [ObservableProperty] private bool _isLoading;

    /// <param name="dataDir">The folder that holds __tables__.xlsx, __enums__.xlsx and __beans__.xlsx.</param>
    public DataTypeListViewModel(string dataDir)
    {
        _dataDir = dataDir;
        RefreshCommand.Execute(null);
    }

    [RelayCommand]
    private async Task RefreshAsync()
    {
        IsLoading = true;
        var items = await Task.Run(() => DefinitionRules.BuiltinTypes
            .Concat(ReadTypes(Path.Combine(_dataDir, "__enums__.xlsx"), "枚举"))
            .Concat(ReadTypes(Path.Combine(_dataDir, "__beans__.xlsx"), "Bean"))
            .ToList());
        Items = new ObservableCollection<DataTypeListItem>(items);
        BuiltinCount = items.Count(i => i.Category == "内置");
        EnumCount = items.Count(i => i.Category == "枚举");
        BeanCount = items.Count(i => i.Category == "Bean");
        TotalCount = items.Count;
        IsLoading = false;
    }

    /// <summary>
    /// One item for each row that names a type; a missing workbook gives none.
    /// </summary>
    private static IEnumerable<DataTypeListItem> ReadTypes(string path, string category)
    {
        if (!File.Exists(path)) yield break;
        using var workbook = new XLWorkbook(path);
        int nameColumn = 0, commentColumn = 0;
        foreach (var row in workbook.Worksheet(1).RowsUsed())
        {
            var marker = row.Cell(1).GetString();
            if (nameColumn == 0)
            {
                if (marker != "##var") continue;
                // The first ##var row names the columns; a later one names the sub-columns of a list.
                foreach (var cell in row.CellsUsed())
                {
                    var header = cell.GetString().Trim();
                    if (header == "full_name") nameColumn = cell.Address.ColumnNumber;
                    if (header == "comment") commentColumn = cell.Address.ColumnNumber;
                }
                if (nameColumn == 0) yield break;
                continue;
            }
            if (marker.StartsWith("##")) continue;
            var name = row.Cell(nameColumn).GetString().Trim();
            if (name.Length == 0) continue;
            yield return new(category, name, commentColumn == 0 ? "" : row.Cell(commentColumn).GetString().Trim());
        }
    }
}
