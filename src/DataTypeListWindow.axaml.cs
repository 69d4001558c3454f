/*
 * Avalonia window that loads its XAML-defined layout when constructed.
 */
using Avalonia.Controls;

namespace LubanGui.Views;

public partial class DataTypeListWindow : Window
{
    public DataTypeListWindow()
    {
        InitializeComponent();
    }
}
