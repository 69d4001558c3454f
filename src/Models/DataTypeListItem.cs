namespace LubanGui.Models;

/// <summary>
/// One row of the data-type list: a built-in type, an enum or a bean.
/// </summary>
public record DataTypeListItem(string Category, string Name, string Description);
