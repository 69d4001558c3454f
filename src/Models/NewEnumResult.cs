namespace LubanGui.Models;

public record NewEnumResult(string FullName, bool IsFlags, bool IsUnique, IReadOnlyList<EnumItemDefinition> Items);

/// <summary>
/// An item of a new enum; a null value leaves the number to Luban.
/// </summary>
public record EnumItemDefinition(string Name, string Alias, int? Value, string Comment);
