/*
 * What the new-table dialog returns: the trimmed name, index field and fields.
 */
namespace LubanGui.Models;

public record NewTableResult(string FullName, string IndexField, IReadOnlyList<FieldDefinition> Fields);
