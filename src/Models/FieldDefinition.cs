namespace LubanGui.Models;

/// <summary>
/// A field of a new table or bean, as entered in its dialog.
/// </summary>
public record FieldDefinition(string Name, string Type, string Comment);
