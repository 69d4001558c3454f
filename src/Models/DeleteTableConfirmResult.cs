namespace LubanGui.Models;

/// <summary>
/// The strategy chosen for deleting a table, and whether it becomes the default.
/// </summary>
public record DeleteTableConfirmResult(bool DeletePhysicalFile, bool SetAsDefault);
