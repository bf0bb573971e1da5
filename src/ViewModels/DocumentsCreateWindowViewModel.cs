/*
 * Drives document generation. After checking that an output folder is chosen and that at least one
 * tag value is filled, it runs a background task that loads each embedded .docx template of the
 * mode, replaces every tag with its value and saves the result in a folder tree derived from the
 * resource name. Progress is reported through TemplateCounter, TemplatesCount, StatusText and
 * IsRunning. A new run first cancels the previous one through the shared cancellation source. The
 * view supplies CloseAction and ChooseFolderAction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using AttestatDocsGen.Entities;
using Avalonia.Threading;
using ReactiveUI;
using Xceed.Words.NET;
using AttestatDocsGen.Enums;

namespace AttestatDocsGen.ViewModels;

public class DocumentsCreateWindowViewModel : ViewModelBase
{
    private string _targetPath;
    private int _templatesCount = int.MaxValue;
    private int _templateCounter = 0;
    private bool _isRunning;
    private string _statusText;
    /// <summary>
    /// Shared between runs: each DoCommand replaces it, and CancelWork cancels whichever run it
    /// currently holds.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    public ReactiveCommand<Unit, Unit> DoCommand { get; }

    public ReactiveCommand<Unit, Unit> ChoosePathCommand { get; }

    public string TargetPath
    {
        get => _targetPath;
        set => this.RaiseAndSetIfChanged(ref _targetPath, value);
    }

    public int TemplatesCount
    {
        get => _templatesCount;
        set => this.RaiseAndSetIfChanged(ref _templatesCount, value);
    }

    public int TemplateCounter
    {
        get => _templateCounter;
        set => this.RaiseAndSetIfChanged(ref _templateCounter, value);
    }

    public bool IsRunning
    {
        get => _isRunning;
        set => this.RaiseAndSetIfChanged(ref _isRunning, value);
    }

    public string StatusText
    {
        get => _statusText;
        set => this.RaiseAndSetIfChanged(ref _statusText, value);
    }

    public Action CloseAction { get; set; }

    public Func<Task<string>> ChooseFolderAction { get; set; }

    public DocumentsCreateWindowViewModel(string mode)
    {
        CancelCommand = ReactiveCommand.Create(() =>
        {
            CloseAction?.Invoke();
        });

        ChoosePathCommand = ReactiveCommand.CreateFromTask(async () =>
        {
            // The view must set ChooseFolderAction before this runs; a null or empty result keeps
            // the previous path.
            var path = await ChooseFolderAction();
            if (!string.IsNullOrEmpty(path))
            {
                TargetPath = path;
            }
        });

        DoCommand = ReactiveCommand.Create(() =>
        {
            if (string.IsNullOrEmpty(TargetPath))
            {
                // These checks run before the background task starts, so they throw straight out
                // of the command.
                throw new Exception("Необходимо указать путь для сохранения результата");
            }

            var placeholders = DocumentPlaceholder.Get(mode);
            if (!HasFilledPlaceholder(placeholders))
            {
                throw new Exception("Перед формированием документов необходимо заполнить данные");
            }

            // Because it is added last, it runs after every tag replacement and collapses each
            // "»»" in the document into "»"; it is never saved.
            placeholders.Add(new DocumentPlaceholder() { Tag = "»»", Value = "»" });

            var templateResourceNames = GetTemplates(mode);

            TemplateCounter = 0;
            TemplatesCount = templateResourceNames.Length;
            StatusText = string.Empty;
            IsRunning = true;

            // Stops any run still in progress before its token source is replaced.
            CancelWork();
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (var templateResourceName in templateResourceNames)
                    {
                        // Cancellation is checked before each template and, inside HandleTemplate,
                        // before each tag; a template cancelled midway is not saved.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Computing the path also creates the folders it needs.
                        var resultFileName = GetResultFileName(TargetPath, templateResourceName, mode);

                        StatusText = $"Формирование {Path.GetFileName(resultFileName)}";

                        HandleTemplate(templateResourceName, placeholders, resultFileName, cancellationToken);

                        TemplateCounter++;
                    }

                    StatusText = "Пакет документов успешно сформирован";
                }
                catch (Exception ex)
                {
                    // The command has already returned, so the error goes to the handler on the UI thread.
                    var error = new Exception($"Ошибка формирования пакета документов: {ex.Message}");
                    Dispatcher.UIThread.Post(() => RxApp.DefaultExceptionHandler.OnNext(error));
                }
                finally
                {
                    // Runs after success, failure or cancellation, so the window always leaves the
                    // running state.
                    IsRunning = false;
                }
            }, cancellationToken);
        });
    }

    public void CancelWork()
    {
        if (_cancellationTokenSource != null)
        {
            _cancellationTokenSource.Cancel();
        }
    }

    /// <summary>
    /// Reads the template from its resource stream and applies the placeholders in list order with
    /// DocX text replacement, then saves a new file, leaving the embedded template unchanged.
    /// Returning on cancellation skips SaveAs.
    /// </summary>
    private void HandleTemplate(string templateResourceName, IEnumerable<DocumentPlaceholder> placeholders, string resultFileName, CancellationToken cancellationToken)
    {
        using var templateStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(templateResourceName);
        using var doc = DocX.Load(templateStream);

        foreach (var placeholder in placeholders)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            doc.ReplaceText(placeholder.Tag, placeholder.Value);
        }

        doc.SaveAs(resultFileName);
    }

    /// <summary>
    /// Takes the part of the resource name after ".{mode}." without its extension, treats the last
    /// dotted segment as the file name and the earlier segments as nested folders. For mode PPE,
    /// "X.PPE.Folder.Sub.Doc.docx" gives folders Folder and Sub and the file Doc.docx.
    /// </summary>
    private string GetResultFileName(string targetPath, string templateResourceName, string mode)
    {
        var extension = Path.GetExtension(templateResourceName);

        var relativeName = templateResourceName.Substring(0, templateResourceName.Length - extension.Length);
        relativeName = relativeName.Substring(templateResourceName.IndexOf($".{mode}.") + mode.Length + 2);
        var idx = relativeName.LastIndexOf('.');
        // When a space follows the last dot, the file name starts one segment earlier, so a
        // numbered name stays whole: "Folder.1. Name" gives the file name "1. Name" and the folder
        // Folder.
        var fileName = relativeName[idx + 1] == ' ' ? relativeName.Substring(relativeName.Substring(0, idx - 1).LastIndexOf('.') + 1) : relativeName.Substring(idx + 1);

        ICollection<string> dirNames = new List<string>();
        if (relativeName.Length > fileName.Length) 
        {
            var dirsPart = relativeName.Substring(0, relativeName.Length - fileName.Length - 1);
            var name = string.Empty;
            for (int i = 0; i < dirsPart.Length; i++)
            {
                if (dirsPart[i] != '.')
                {
                    name += dirsPart[i];
                }
                else
                {
                    // A dot followed by '_' and a non-digit stays inside the folder name as ". ",
                    // and the '_' is skipped: "1._General.Sub" gives the folders "1. General" and
                    // "Sub".
                    if (dirsPart[i + 1] == '_' && !char.IsDigit(dirsPart[i + 2]))
                    {
                        name += ". ";
                        i++;
                    }
                    else
                    {
                        dirNames.Add(name);
                        name = string.Empty;
                    }
                }
            }
            dirNames.Add(name);
        }

        var resultDir = targetPath;
        foreach (var dirName in dirNames)
        {
            // Each folder name gets a set of fixed text replacements before it is appended to the
            // path.
            resultDir = Path.Combine(resultDir, dirName
                .Replace("Журналы_МД", "Журналы+МД")
                .Replace("_1_", "1 ")
                .Replace("_2_", "2 ")
                .Replace("_4.", "4.")
                .Replace("_5.", "5.")
                .Replace("_6.", "6.")
                .Replace("_7.", "7.")
            );
        }

        // CreateDirectory builds every missing level of the nested path at once.
        if (!Directory.Exists(resultDir))
        {
            Directory.CreateDirectory(resultDir);
        }

        return Path.Combine(resultDir, $"{fileName}{extension}");
    }

    /// <summary>
    /// Templates are resources whose names contain ".{mode}." and ".docx" in any letter case, in
    /// the order the assembly lists them.
    /// </summary>
    private string[] GetTemplates(string mode)
    {
        var templates = new List<string>();
        var resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
        foreach (var resourceName in resourceNames)
        {
            if (resourceName.Contains($".{mode}.") && resourceName.ToLower().Contains(".docx"))
            {
                templates.Add(resourceName);
            }
        }
        return templates.ToArray();
    }

    /// <summary>
    /// Returns true as soon as any value is non-empty; an empty list gives false.
    /// </summary>
    private bool HasFilledPlaceholder(IEnumerable<DocumentPlaceholder> placeholders)
    {
        foreach (var placeholder in placeholders)
        {
            if (!string.IsNullOrEmpty(placeholder.Value))
            {
                return true;
            }
        }
        return false;
    }
}
