/*
 * The headless Avalonia app that the assembly attribute hands to the xUnit tests. It loads the
 * same Fluent and DataGrid styles as the example app, so that controls and grids get their themes.
 */
using Avalonia;
using Avalonia.Headless;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Themes.Fluent;
using LubanGui.Tests;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

namespace LubanGui.Tests;

public class TestApp : Application
{
    /// <summary>
    /// The headless test framework builds the app through this method.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    public override void Initialize()
    {
        Styles.Add(new FluentTheme());
        Styles.Add(new StyleInclude(new Uri("avares://LubanGui.Tests/"))
        {
            Source = new Uri("avares://Avalonia.Controls.DataGrid/Themes/Fluent.xaml"),
        });
    }
}
