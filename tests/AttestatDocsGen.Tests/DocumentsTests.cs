/*
 * Tests the document workflow: values for each configuration are saved and read back, the main
 * window passes on the chosen configuration, a package is written into its folder layout, and
 * errors are reported. Saved values go to a file for each mode under ApplicationData. TestApp
 * points that folder at a temporary folder. Commands run through Run, which drains the UI
 * dispatcher so their effects can be checked at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Views;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using static AttestatDocsGen.Tests.TestApp;

namespace AttestatDocsGen.Tests;

public class DocumentsTests
{
    /// <summary>
    /// The empty error callback keeps a failing command from throwing out of Subscribe, and RunJobs
    /// then runs whatever the command queued on the UI thread.
    /// </summary>
    private static void Run<T>(ReactiveUI.ReactiveCommand<System.Reactive.Unit, T> command)
    {
        command.Execute().Subscribe(_ => { }, _ => { });
        Dispatcher.UIThread.RunJobs();
    }

    /// <summary>
    /// Starts the package run and waits until its background work has ended and what it posted has run.
    /// </summary>
    private static void RunPackage(DocumentsCreateWindowViewModel create)
    {
        Run(create.DoCommand);
        // The work goes on after the command returns, so IsRunning is polled every 50 ms for at
        // most 200 rounds, about ten seconds in all.
        for (var i = 0; i < 200 && create.IsRunning; i++)
        {
            Thread.Sleep(50);
        }
        // A last RunJobs runs status updates or error windows that the work queued as it ended.
        Dispatcher.UIThread.RunJobs();
    }

    /// <summary>
    /// For mode "FRDO" this is ApplicationData/AttestatDocsGen/TagsValuesFRDO.cfg.
    /// </summary>
    private static string ValuesFile(string mode) =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AttestatDocsGen", $"TagsValues{mode}.cfg");

    [AvaloniaFact]
    public void TagValuesAreSavedAndReadBack()
    {
        // The two saves and the cancel each call CloseAction, which makes three; third sets no
        // CloseAction.
        var closed = 0;
        var first = new DocumentsTagsWindowViewModel("FRDO") { CloseAction = () => closed++ };
        Assert.Contains(first.Placeholders, p => p.Tag == "%ORG%" && p.Title == "Наименование организации");
        first.Placeholders[0].Value = "ООО «Ромашка»";
        first.Placeholders[1].Value = "г. Москва";
        Run(first.SaveCommand);

        var second = new DocumentsTagsWindowViewModel("FRDO") { CloseAction = () => closed++ };
        Assert.Equal(new[] { "ООО «Ромашка»", "г. Москва" }, second.Placeholders.Take(2).Select(p => p.Value));
        // An emptied value is saved as empty and is read back as an empty string.
        second.Placeholders[1].Value = "";
        Run(second.SaveCommand);
        // Cancel closes without saving, so third still reads the first value.
        second.Placeholders[0].Value = "не сохранено";
        Run(second.CancelCommand);

        var third = new DocumentsTagsWindowViewModel("FRDO");
        Assert.Equal("ООО «Ромашка»", third.Placeholders[0].Value);
        Assert.Equal("", third.Placeholders[1].Value);
        // The file has only one line: the placeholder left empty gets no line.
        Assert.Single(File.ReadAllLines(ValuesFile("FRDO")));
        Assert.Equal(3, closed);
    }

    [AvaloniaFact]
    public void ChosenConfigurationIsPassedOn()
    {
        var window = OpenMainWindow();

        // Choosing Linux makes the tags window edit the Linux values file.
        Find<RadioButton>(window, r => r.Content as string == "Linux").IsChecked = true;
        Click(window, "Заполнить данные...");
        var tagsWindow = Assert.IsType<DocumentsTagsWindow>(Assert.Single(window.OwnedWindows));
        tagsWindow.ViewModel!.Placeholders[0].Value = "ООО «Линукс»";
        Click(tagsWindow, "Сохранить");

        // Saving closes the tags window.
        Assert.Empty(window.OwnedWindows);
        // A saved line is the tag, a space, then the value, and only placeholders that have a
        // value are written.
        Assert.Equal(new[] { "%ORG% ООО «Линукс»" }, File.ReadAllLines(ValuesFile("Linux")));
    }

    [AvaloniaFact]
    public void PackageIsWrittenWithValuesInFolderLayout()
    {
        var tags = new DocumentsTagsWindowViewModel("Win");
        // Each tag gets a value built from its name without the percent signs, for example
        // "Значение PPE_NUMBER", so any tag left unreplaced would show up as "%".
        foreach (var placeholder in tags.Placeholders)
        {
            placeholder.Value = $"Значение {placeholder.Tag.Trim('%')}";
        }
        tags.Placeholders[0].Value = "ООО «Ромашка»";
        Run(tags.SaveCommand);

        // A new folder for each run keeps earlier output from being counted.
        var target = Path.Combine(Path.GetTempPath(), $"AttestatDocsGen.Package.{Guid.NewGuid():N}");
        var create = new DocumentsCreateWindowViewModel("Win") { TargetPath = target };
        RunPackage(create);

        Assert.Equal("Пакет документов успешно сформирован", create.StatusText);
        Assert.Equal(create.TemplatesCount, create.TemplateCounter);
        var files = Directory.GetFiles(target, "*.docx", SearchOption.AllDirectories);
        // The Win package has two templates, and one of them lands in the "1 Общие" subfolder.
        Assert.Equal(2, files.Length);
        Assert.Contains(Path.Combine(target, "1 Общие", "Приказ о назначении ответственного.docx"), files);
        foreach (var file in files)
        {
            using var document = WordprocessingDocument.Open(file, false);
            var text = document.MainDocumentPart!.Document.Body!.InnerText;
            // An opening « stands before the value, and no doubled »» follows the value's own
            // closing quote.
            Assert.Contains("«ООО «Ромашка»", text);
            Assert.DoesNotContain("»»", text);
            Assert.Contains("Значение PPE_NUMBER", text);
            Assert.DoesNotContain("%", text);
        }
    }

    [AvaloniaFact]
    public void PackageErrorsAreShown()
    {
        // The main window is opened so that the error window has an owner.
        var window = OpenMainWindow();
        var errors = new List<string>();
        // With no TargetPath the command fails at once with the first message.
        var noFolder = new DocumentsCreateWindowViewModel("Estimate");
        noFolder.DoCommand.ThrownExceptions.Subscribe(e => errors.Add(e.Message));
        Run(noFolder.DoCommand);

        // No values have been saved for Estimate yet, so the second message follows.
        var noValues = new DocumentsCreateWindowViewModel("Estimate") { TargetPath = Path.GetTempPath() };
        noValues.DoCommand.ThrownExceptions.Subscribe(e => errors.Add(e.Message));
        Run(noValues.DoCommand);

        Assert.Equal(new[] { "Необходимо указать путь для сохранения результата", "Перед формированием документов необходимо заполнить данные" }, errors);

        var tags = new DocumentsTagsWindowViewModel("Estimate");
        tags.Placeholders[0].Value = "ООО «Ромашка»";
        Run(tags.SaveCommand);
        var file = Path.GetTempFileName();
        // An existing file as the target makes the background work fail; that error is shown in an
        // ErrorWindow with the package-error prefix.
        var notFolder = new DocumentsCreateWindowViewModel("Estimate") { TargetPath = file };
        RunPackage(notFolder);

        var error = Assert.Single(window.OwnedWindows.OfType<ErrorWindow>());
        Assert.StartsWith("Ошибка формирования пакета документов: ", error.ViewModel!.ErrorText);
    }
}
