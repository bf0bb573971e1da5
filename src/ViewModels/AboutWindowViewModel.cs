/*
 * Backs the About window. Its text properties and logo come from AppEnvironment, and its close
 * command calls whatever CloseAction the view assigns.
 */
using System;
using Avalonia.Media.Imaging;
using AttestatDocsGen.Entities;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels
{
    public class AboutWindowViewModel : ViewModelBase
    {
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CloseCommand { get; }

        public Action? CloseAction { get; set; }

        /// <summary>
        /// These four properties are expression-bodied, so each read queries AppEnvironment again;
        /// nothing is cached.
        /// </summary>
        public string ProductName => AppEnvironment.GetProductName();

        public string Version => AppEnvironment.GetVersion();

        public string Copyright => AppEnvironment.GetCopyright();

        public string Company => AppEnvironment.GetCompanyName();

        public Bitmap? Logo { get; }

        public AboutWindowViewModel()
        {
            // CloseAction is read only when the command runs, so the view may assign it after
            // construction; while it is null the command does nothing.
            CloseCommand = ReactiveCommand.Create(() => CloseAction?.Invoke());
            Logo = AppEnvironment.GetLogo();
        }
    }
}
