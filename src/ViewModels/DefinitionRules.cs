using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using LubanGui.Models;

namespace LubanGui.ViewModels;

/// <summary>
/// What the data-type list and the new-table, new-bean and new-enum dialogs share: Luban's built-in
/// types, the name checks and the field rows.
/// </summary>
public static partial class DefinitionRules
{
    public static IReadOnlyList<DataTypeListItem> BuiltinTypes { get; } =
    [
        new("内置", "bool", "布尔值"),
        new("内置", "byte", "8 位整数"),
        new("内置", "short", "16 位整数"),
        new("内置", "int", "32 位整数"),
        new("内置", "long", "64 位整数"),
        new("内置", "float", "单精度浮点数"),
        new("内置", "double", "双精度浮点数"),
        new("内置", "string", "字符串"),
        new("内置", "text", "本地化文本"),
        new("内置", "datetime", "日期时间"),
        new("内置", "array", "数组，如 array,int"),
        new("内置", "list", "列表，如 list,int"),
        new("内置", "set", "集合，如 set,int"),
        new("内置", "map", "字典，如 map,int,string"),
    ];

    public static IReadOnlyList<string> BuiltinTypeNames { get; } = BuiltinTypes.Select(t => t.Name).ToArray();

    [GeneratedRegex("^[A-Za-z_][A-Za-z0-9_]*$")]
    private static partial Regex Identifier();

    /// <summary>
    /// The first problem of a dotted full name such as cfg.ItemConfig, or null.
    /// </summary>
    public static string? CheckFullName(string fullName)
    {
        var name = fullName.Trim();
        if (name.Length == 0) return "请填写全名";
        return name.Split('.').All(Identifier().IsMatch)
            ? null
            : $"全名 {name} 不合法：每段须以字母或 _ 开头，只含字母、数字和 _";
    }

    /// <summary>
    /// The first problem of the names of a dialog's rows (fields or enum items), or null.
    /// </summary>
    public static string? CheckNames(IEnumerable<string> names, string what)
    {
        var seen = new HashSet<string>();
        foreach (var name in names.Select(n => n.Trim()))
        {
            if (name.Length == 0) return $"{what}名不能为空";
            if (!Identifier().IsMatch(name)) return $"{what}名 {name} 不合法";
            if (!seen.Add(name)) return $"{what}名 {name} 重复";
        }
        return seen.Count == 0 ? $"至少需要一个{what}" : null;
    }

    public static string? CheckFields(IEnumerable<FieldDefinitionViewModel> fields) =>
        CheckNames(fields.Select(f => f.Name), "字段")
        ?? fields.Where(f => f.Type.Trim().Length == 0).Select(f => $"字段 {f.Name.Trim()} 缺少类型").FirstOrDefault();

    public static IReadOnlyList<FieldDefinition> ToDefinitions(IEnumerable<FieldDefinitionViewModel> fields) =>
        fields.Select(f => new FieldDefinition(f.Name.Trim(), f.Type.Trim(), f.Comment.Trim())).ToList();

    /// <summary>
    /// Runs validate after a row is added or removed and after every edit of a row.
    /// </summary>
    public static void Watch<T>(ObservableCollection<T> rows, Action validate) where T : INotifyPropertyChanged
    {
        rows.CollectionChanged += (_, e) =>
        {
            foreach (var row in e.NewItems?.OfType<T>() ?? [])
                row.PropertyChanged += (_, _) => validate();
            validate();
        };
    }
}
