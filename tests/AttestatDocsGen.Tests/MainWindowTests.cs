/*
 * Drives the headless main window through TestApp and checks the start screen, the switch between
 * Documents and Help, the exit confirmation, command error display and the About window. Each test
 * opens a new main window and finds controls by their visible text.
 */
using System.Linq;
using System.Reflection;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using AttestatDocsGen.Views;
using Xunit;
using static AttestatDocsGen.Tests.TestApp;

namespace AttestatDocsGen.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void StartShowsDocumentsScreenOfPPE()
    {
        var window = OpenMainWindow();

        // Documents is the screen shown at start, with the PPE documents view and its mode choice
        // and buttons.
        Assert.True(Shows(window, "Документы"));
        Assert.NotNull(Find<PPEDocumentsView>(window, _ => true));
        Assert.NotNull(Find<RadioButton>(window, r => r.Content as string == "Windows + Linux"));
        Assert.NotNull(Button(window, "Заполнить данные..."));
        Assert.NotNull(Button(window, "Сформировать..."));
    }

    [AvaloniaFact]
    public void HelpAndDocumentsSwitchScreens()
    {
        var window = OpenMainWindow();

        Click(window, "Помощь");
        Assert.True(Shows(window, "Помощь"));
        Assert.NotNull(Button(window, "О программе..."));

        Click(window, "Документы");
        Assert.True(Shows(window, "Документы"));
        Assert.NotNull(Button(window, "Сформировать..."));
    }

    [AvaloniaFact]
    public void ExitAsksAndNoKeepsRunning()
    {
        var window = OpenMainWindow();

        Click(window, "Выход");
        var dialog = Assert.IsType<ConfirmDialog>(Assert.Single(window.OwnedWindows));
        Assert.True(Shows(dialog, "Вы действительно хотите выйти?"));

        // Answering "Нет" closes only the dialog, and the main window stays visible.
        Click(dialog, "Нет");
        Assert.Empty(window.OwnedWindows);
        Assert.True(window.IsVisible);
    }

    [AvaloniaFact]
    public void CommandErrorIsShownInErrorWindow()
    {
        var window = OpenMainWindow();

        // Running "Сформировать" with no target path makes the command fail, and its error opens
        // an ErrorWindow owned by the main window.
        Click(window, "Сформировать...");
        var createWindow = Assert.IsType<DocumentsCreateWindow>(Assert.Single(window.OwnedWindows));
        Click(createWindow, "Сформировать");

        var error = Assert.Single(window.OwnedWindows.OfType<ErrorWindow>());
        Assert.True(Shows(error, "Необходимо указать путь для сохранения результата"));
        // OK closes the error window.
        Click(error, "OK");
        Assert.Empty(window.OwnedWindows.OfType<ErrorWindow>());
    }

    [AvaloniaFact]
    public void AboutShowsAssemblyInformation()
    {
        var window = OpenMainWindow();
        var assembly = typeof(App).Assembly;

        Click(window, "Помощь");
        Click(window, "О программе...");

        var about = Assert.IsType<AboutWindow>(Assert.Single(window.OwnedWindows));
        Assert.True(Shows(about, "Генератор проектов документов для аттестации"));
        Assert.True(Shows(about, assembly.GetCustomAttribute<AssemblyCompanyAttribute>()!.Company));
        Assert.True(Shows(about, assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()!.Copyright));
        Assert.True(Shows(about, $"Версия {assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()!.Version}"));

        // OK closes the About window through the close action its view model was given.
        Click(about, "OK");
        Assert.Empty(window.OwnedWindows);
    }
}
