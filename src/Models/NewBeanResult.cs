/*
 * What the new-bean dialog returns: the trimmed full name and its fields.
 */
namespace LubanGui.Models;

public record NewBeanResult(string FullName, IReadOnlyList<FieldDefinition> Fields);
