/*
 * Builds the new-bean result from the shared field-list dialog state.
 */
using LubanGui.Models;

namespace LubanGui.ViewModels;

public class NewBeanDialogViewModel : FieldListDialogViewModel
{
    public NewBeanResult BuildResult() => new(FullName.Trim(), DefinitionRules.ToDefinitions(Fields));
}
