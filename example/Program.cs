/*
 * Runs one piece of LubanGui as a desktop app, chosen by the command line. Main checks the shape
 * of the arguments before any UI starts and exits with code 2 if it does not match. The same
 * arguments then reach App through the desktop lifetime. "types" opens the data-type list as the
 * main window. Every other command opens a small owner window, shows the chosen dialog over it,
 * prints the result as JSON or "cancelled", and shuts the app down.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Themes.Fluent;
using LubanGui.ViewModels;
using LubanGui.Views;
using LubanGui.Views.Dialogs;

namespace LubanGui.Example;

/// <summary>
/// Plays the main program's part: opens one window or dialog and prints what a dialog returns.
/// </summary>
public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        // "types" and "delete-table" take exactly one more argument and the new-* commands take
        // none, so "new-table x" matches no pattern and prints the usage.
        var valid = args switch
        {
            ["types" or "delete-table", _] => true,
            ["new-table" or "new-bean" or "new-enum"] => true,
            _ => false,
        };
        if (!valid)
        {
            Console.Error.WriteLine("usage: example types <dataDir> | new-table | new-bean | new-enum | delete-table <tableName>");
            return 2;
        }
        return AppBuilder.Configure<App>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);
    }
}

public class App : Application
{
    public override void Initialize()
    {
        Styles.Add(new FluentTheme());
        Styles.Add(new StyleInclude(new Uri("avares://LubanGui.Example/"))
        {
            Source = new Uri("avares://Avalonia.Controls.DataGrid/Themes/Fluent.xaml"),
        });
    }

    public override void OnFrameworkInitializationCompleted()
    {
        var desktop = (IClassicDesktopStyleApplicationLifetime)ApplicationLifetime!;
        var args = desktop.Args!;
        // args[0] and args[1] can be indexed without checks because Main has already matched the
        // argument count.
        if (args[0] == "types")
        {
            desktop.MainWindow = new DataTypeListWindow { DataContext = new DataTypeListViewModel(args[1]) };
        }
        else
        {
            var owner = new Window { Title = "LubanGui example", Width = 320, Height = 120 };
            // The dialog waits for the owner's Opened event, so it has an open window to sit over.
            owner.Opened += async (_, _) =>
            {
                Window dialog = args[0] switch
                {
                    "new-table" => new NewTableDialog(),
                    "new-bean" => new NewBeanDialog(),
                    "new-enum" => new NewEnumDialog(),
                    _ => new DeleteTableConfirmDialog(new DeleteTableConfirmDialogViewModel { TableName = args[1] }),
                };
                var result = await dialog.ShowDialog<object?>(owner);
                var options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                // Serializing by the runtime type writes the record's own properties, and the
                // relaxed encoder keeps Chinese text readable instead of escaping it.
                Console.WriteLine(result is null ? "cancelled" : JsonSerializer.Serialize(result, result.GetType(), options));
                desktop.Shutdown();
            };
            desktop.MainWindow = owner;
        }
        base.OnFrameworkInitializationCompleted();
    }
}
