/*
 * Builds the upload screen's state: the constructor stores its services, starts with empty change
 * and error collections and a collapsed error table, and hooks two handlers. Each batch of file
 * changes from the aggregator re-runs RefreshImages on the dispatcher, and an ImagesFolderPath
 * that exists is saved, watched and scanned. The Can* properties gate buttons on Scanning and on
 * the folder existing. RunRecordingErrors turns a failing command into an UploadError row instead
 * of letting the exception escape.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using MIROZA.UI.Models;
using MIROZA.UI.Services;

namespace MIROZA.UI.ViewModels
{
    public partial class ImageUploadViewModel
    {
        /// <summary>
        /// This is the dispatcher of the thread that constructs the view model; error rows and
        /// refreshes are routed through it.
        /// </summary>
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        private readonly Config config;
        private readonly ImageService imageService;
        private readonly ProductService productService;
        private readonly WebshopGateway webshopGateway;
        private readonly IWindowManager windowManager;
        private readonly IMessageBoxService messageBoxService;
        private readonly FileSystemPipelineAggregatorService fileSystemAggregator;
        private string errorTableToggleText;
        private string _timeLeftString;

        public ImageUploadViewModel(Config config, ImageService imageService, ProductService productService,
            WebshopGateway webshopGateway, IWindowManager windowManager, IMessageBoxService messageBoxService,
            FileSystemPipelineAggregatorService fileSystemAggregator)
        {
            this.config = config;
            this.imageService = imageService;
            this.productService = productService;
            this.webshopGateway = webshopGateway;
            this.windowManager = windowManager;
            this.messageBoxService = messageBoxService;
            this.fileSystemAggregator = fileSystemAggregator;
            ImageChanges = new ObservableCollection<ImageChange>();
            ErrorsDuringUpload = new ObservableCollection<UploadError>();
            ErrorTableHeight = new GridLength(0);

            // A chosen folder becomes the configured images folder: it is scanned, and watched so
            // that every batch of file changes scans it again.
            fileSystemAggregator.OnFileChange += _ => dispatcher.InvokeAsync(() => RefreshImages(false));
            // Only an existing folder is taken up; a path that doesn't exist leaves the config and
            // the watcher unchanged, and IsInputRejected reports it.
            PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(ImagesFolderPath) && Directory.Exists(ImagesFolderPath))
                {
                    config.ImageDir = ImagesFolderPath;
                    fileSystemAggregator.SetPath(ImagesFolderPath);
                    // The refresh is not awaited, so the handler returns while the scan runs.
                    _ = RefreshImages(false);
                }
            };
        }

        public string ErrorTableToggleText => errorTableToggleText;

        public string TimeLeftString
        {
            get => _timeLeftString;
            set
            {
                _timeLeftString = value;
                NotifyOfPropertyChange(() => TimeLeftString);
            }
        }

        public bool CanBrowse => !Scanning;

        public bool CanOpenDir => !Scanning && Directory.Exists(ImagesFolderPath);

        public bool CanOpenLogsDir => !Scanning;

        public bool CanUpload => Directory.Exists(ImagesFolderPath);

        /// <summary>
        /// True only for a non-empty path that isn't an existing folder, so an empty box is not
        /// marked as rejected.
        /// </summary>
        public bool IsInputRejected => !string.IsNullOrEmpty(ImagesFolderPath) && !Directory.Exists(ImagesFolderPath);

        /// <summary>
        /// Runs one upload command; a failure is recorded where SaveErrors reads it.
        /// </summary>
        private void RunRecordingErrors(IFileSystemCommand cmd)
        {
            try
            {
                // Execute blocks on the command's async work, so that work's exception is rethrown
                // here.
                cmd.Execute();
            }
            catch (Exception e)
            {
                // Invoke adds the row before this method returns. Change may be null, in which
                // case Type is null and Images is an empty list.
                dispatcher.Invoke(() => ErrorsDuringUpload.Add(new UploadError
                {
                    Timestamp = DateTime.Now,
                    Type = cmd.Change?.ChangeType,
                    ErrorMessage = $"{cmd.Change?.CurrentName}: {e.Message}",
                    Images = new[] { cmd.Change?.NewImage ?? cmd.Change?.OldImage }.Where(i => i != null).ToList(),
                    Exception = e,
                }));
            }
        }
    }
}
