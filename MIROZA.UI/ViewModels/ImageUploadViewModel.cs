using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Talvano.Webshop.Client.Logging;
using MIROZA.UI.Models;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client;
using global::Caliburn.Micro;
using MIROZA.UI.Models.Events;

namespace MIROZA.UI.ViewModels
{
    public partial class ImageUploadViewModel : PropertyChangedBase
    {
        private BitmapImage _warningIcon;
        private bool _scanning;
        private string _currentProcess;
        private int _currentProcessIndex;
        private int _processCount;
        private string _imagesFolderPath;
        private string _warningMessage;
        private TimeSpan _timeLeft;
        private GridLength _errorTableHeight;
        private ObservableCollection<ImageChange> _imageChanges;
        private ObservableCollection<UploadError> _errorsDuringUpload;

        public BitmapImage WarningIcon
        {
            get
            {
                if(_warningIcon is null)
                {
                    Uri warnIconUrl = new("/Resources/error-icon.png", UriKind.Relative);
                    WarningIcon = new BitmapImage(warnIconUrl);
                }
                return _warningIcon;
            }
            set
            {
                _warningIcon = value;
                NotifyOfPropertyChange(() => WarningIcon);
            }
        }

        public bool Scanning
        {
            get => _scanning;
            set
            {
                _scanning = value;
                NotifyOfPropertyChange(() => Scanning);
                NotifyOfPropertyChange(() => CanBrowse);
                NotifyOfPropertyChange(() => CanOpenDir);
                NotifyOfPropertyChange(() => CanOpenLogsDir);
            }
        }

        public string CurrentProcess
        {
            get => _currentProcess;
            set
            {
                _currentProcess = value;
                NotifyOfPropertyChange(() => CurrentProcess);
            }
        }

        public int CurrentProcessIndex
        {
            get => _currentProcessIndex;
            set
            {
                _currentProcessIndex = value;
                NotifyOfPropertyChange(() => CurrentProcessIndex);
            }
        }

        public int ProcessCount
        {
            get => _processCount;
            set
            {
                _processCount = value;
                NotifyOfPropertyChange(() => ProcessCount);
            }
        }

        public string ImagesFolderPath
        {
            get => _imagesFolderPath;
            set
            {
                _imagesFolderPath = value;
                NotifyOfPropertyChange(() => ImagesFolderPath);
                NotifyOfPropertyChange(() => CanUpload);
                NotifyOfPropertyChange(() => IsInputRejected);
                NotifyOfPropertyChange(() => CanOpenDir);
                NotifyOfPropertyChange(() => CanOpenLogsDir);
            }
        }

        public string WarningMessage
        {
            get => _warningMessage;
            set
            {
                _warningMessage = value;
                NotifyOfPropertyChange(() => WarningMessage);
            }
        }

        public TimeSpan TimeLeft
        {
            get => _timeLeft;
            set
            {
                _timeLeft = value;
                TimeLeftString = _timeLeft >= TimeSpan.FromMilliseconds(1000)
                    ? _timeLeft.ToString(@"h\:mm\:ss")
                    : string.Empty;

                NotifyOfPropertyChange(() => TimeLeft);
            }
        }

        public GridLength ErrorTableHeight
        {
            get => _errorTableHeight;
            set
            {
                _errorTableHeight = value;
                errorTableToggleText = value.GridUnitType is GridUnitType.Star ? "Hide" : "Show";
                NotifyOfPropertyChange(() => ErrorTableHeight);
                NotifyOfPropertyChange(() => ErrorTableToggleText);
            }
        }
        public ObservableCollection<ImageChange> ImageChanges
        {
            get => _imageChanges;
            set
            {
                _imageChanges = value;
                NotifyOfPropertyChange(() => ImageChanges);
            }
        }

        public ObservableCollection<UploadError> ErrorsDuringUpload
        {
            get => _errorsDuringUpload;
            set
            {
                _errorsDuringUpload = value;
                NotifyOfPropertyChange(() => ErrorsDuringUpload);
            }
        }

        public async Task RefreshImages(bool refreshWsImages)
        {
            Scanning = true;

            if(refreshWsImages)
            {
                await RemoveImagesFromLocalDb();
            }

            // remove sleeps in debug mode
#if DEBUG
#else
            if (refreshWsImages)
            {
                // wait for server to prepare images
                await Task.Delay(TimeSpan.FromMilliseconds(2000));
                await dispatcher.InvokeAsync(() => { CurrentProcess = Strings.FetchingImages; });

                for (int i = 5; i <= 100; i += 5)
                {
                    ++CurrentProcessIndex;
                    await Task.Delay(TimeSpan.FromMilliseconds(250));
                }
            }

            await dispatcher.InvokeAsync(() =>
            {
                CurrentProcess = Strings.ComparingRepoImages;
                CurrentProcessIndex = 0;
                ProcessCount = 100;
            });
#endif

            var localDbImages = await imageService.GetImagesFromLocalDbAsync();
            var localDirImages = imageService.GetImagesFromDirectory(config.ImageDir, DirectoryOption.Recursive);

#if DEBUG
#else
            for (int i = 10; i <= 100; i += 10)
            {
                ++CurrentProcessIndex;
                await Task.Delay(TimeSpan.FromMilliseconds(100));
            }
#endif
            // compare these two image lists
            CompareLocalDbToDirectory(localDbImages, localDirImages);

#if DEBUG
#else
            for (int i = CurrentProcessIndex; i <= ProcessCount; ++i)
            {
                ++CurrentProcessIndex;
                await Task.Delay(TimeSpan.FromMilliseconds(1));
            }
#endif

            Scanning = false;
        }

        public async Task RemoveImagesFromLocalDb()
        {

            _ = dispatcher.InvokeAsync(() =>
            {
                CurrentProcess = Strings.FetchingImages;

                CurrentProcessIndex = 0;
                ProcessCount = 10;
            });

            var localImages = await imageService.GetImagesFromLocalDbAsync();

            for (int i = 0; i < 10; ++i)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(100));
                ++CurrentProcessIndex;
            }
        }

        public void CompareLocalDbToDirectory(IEnumerable<Image> localDbImages, IEnumerable<Image> localDirImages)
        {
            IEnumerable<Image> imgFiles = localDirImages as Image[] ?? localDirImages.ToArray();
            IEnumerable<Image> images = localDbImages as Image[] ?? localDbImages.ToArray();

            HashSet<ImageChange> imgChanges = new();

            foreach(var img in imgFiles)
            {
                var foundInDb = images.FirstOrDefault(i => i.ImageName == img.ImageName && i.ItemCode == img.ItemCode);

                if (foundInDb is not null)
                {
                    using FileStream fs = File.OpenRead(img.FullPath);
                    using var md5 = MD5.Create();

                    byte[] hashBytes = md5.ComputeHash(fs);

                    string hashAsStr = BitConverter.ToString(hashBytes).Replace("-", string.Empty).ToLower();

                    if (foundInDb.Hash == hashAsStr)
                    {
                        ++ProcessCount;
                        ++ProcessCount;
                        continue;
                    }

                    Logger.GetLogger().Information("{ImgName} hashes are different, re-uploading", img.ImageName);

                    ImageChange imgChange = new(img, foundInDb, ImageConstants.REUPLOADED);

                    imgChanges.Add(imgChange);

                    ++ProcessCount;
                    continue;
                }

                var imgInOtherDir = images
                    .FirstOrDefault(i => i.ImageName == img.ImageName && i.ExistsInDir);

                if (imgInOtherDir is not null)
                {
                    Logger.GetLogger().Information("{imgName} exists in a different directory, reuploading", img.ImageName);
                    ImageChange imgChange = new(img, imgInOtherDir, ImageConstants.REUPLOADED);

                    imgChanges.Add(imgChange);

                    ++ProcessCount;
                    continue;
                }

                var imgWithCode = images.FirstOrDefault(i => i.ItemCode == img.ItemCode);
                if (imgWithCode is not null)
                {
                    imgChanges.Add(new ImageChange(img, null, ImageConstants.ADDED));
                    ++ProcessCount;
                    continue;
                }

                Logger.GetLogger().Information("{imgName} doesn't exist on the library, uploading...", img.ImageName);

                imgChanges.Add(new ImageChange(img, null, changeType: ImageConstants.ADDED));

                ++ProcessCount;
            }

            imgChanges.UnionWith(from image in images
                                 let doesNotExist = !imgFiles.Any(i => i.ImageName == image.ImageName && i.ItemCode == image.ItemCode)
                                 where doesNotExist
                                 select new ImageChange(null,
                                      image,
                                      ImageConstants.DELETED));

            ImageChanges = new ObservableCollection<ImageChange>(imgChanges);
        }

        public void OpenDirAndSelect(ImageChange imageChange)
        {
            string arguments;

            switch(imageChange.ChangeType)
            {
                case ImageConstants.ADDED: arguments = @$"/select, " +
                            @$"""{imageChange.NewImage.FullPath}""";
                    break;

                case ImageConstants.REUPLOADED: arguments = @$"/select, " +
                      @$"""{imageChange.OldImage?.FullPath}""";
                    break;

                case ImageConstants.DELETED: arguments = @$"/select, " +
                        @$"""{imageChange.OldImage?.FullPath}""";
                    break;

                default:
                    return;
            }

            ProcessStartInfo startInfo = new()
            {
                WindowStyle = ProcessWindowStyle.Normal,
                FileName = "explorer.exe",
                Arguments = arguments
            };

            _ = Process.Start(startInfo);
        }

        public void OpenImgDirectory(string itemCode = null)
        {
            string path = itemCode is null 
                ? @$"{ImagesFolderPath}\{ImgProcessConstants.DIRECTORY_ALLFILES}"
                : @$"{ImagesFolderPath}\{itemCode}";

            ProcessStartInfo startInfo = new()
            {
                WindowStyle = ProcessWindowStyle.Normal,
                FileName = "explorer.exe",
                Arguments = $"\"{path}\""
            };
            _ = Process.Start(startInfo);
        }

        public void OpenLogsDir()
        {
            ProcessStartInfo startInfo = new()
            {
                WindowStyle = ProcessWindowStyle.Normal,
                FileName = "explorer.exe",
                Arguments = "/n,/e,/root," + @$"""{Logger.GetLogDir()}"""
            };
            _ = Process.Start(startInfo);
        }

        public void BrowseDirectory()
        {
            var useImageConfigDir = MessageBox.Show(
                Strings.UseConfigDirectoryMessage,
                Strings.UseConfigDirectoryTitle,
                MessageBoxButton.YesNo
            );

            if (useImageConfigDir == MessageBoxResult.Yes)
            {
                ImagesFolderPath = config.ImageDir;
                return;
            }

            System.Windows.Forms.FolderBrowserDialog browser = new()
            {
                Description = Strings.SelectDirectory,
                ShowNewFolderButton = false
            };
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                ImagesFolderPath = browser.SelectedPath;
        }

        public async Task UploadFiles()
        {
            // collect files to be uploaded
            IEnumerable<ImageChange> imageChangeResults = ImageChanges;
            IEnumerable<ImageChange> imageChanges = imageChangeResults as ImageChange[] ?? imageChangeResults.ToArray();

            ErrorsDuringUpload = new ObservableCollection<UploadError>();

            var lastDayImgChanges = imageChanges.Where(i =>
                i.OldImage?.FullPathDateModified >= DateTime.Now - TimeSpan.FromDays(1) ||
                i.NewImage?.FullPathDateModified >= DateTime.Now - TimeSpan.FromDays(1));

            var imageChangesToProcess = lastDayImgChanges as ImageChange[] ?? lastDayImgChanges.ToArray();

            var duplicates = imageChangesToProcess.Where(i => i.NewImage != null)
                .GroupBy(i => i.NewImage.ItemCode)
                .Where(i => i.Select(x => x.NewImage.ParentFolder).Distinct().Count() >= 2);

            IEnumerable<IFileSystemCommand> cmds = new List<IFileSystemCommand>();

            if (duplicates.Any())
            {
                bool? optionSelected = await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    return MessageBox.Show(
                        Strings.DuplicateICodeWarning,
                        Strings.DuplicateICodeWarningTitle,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning,
                        MessageBoxResult.Yes) switch
                    {
                        MessageBoxResult.Yes => false,
                        MessageBoxResult.No => true,
                        _ => null as bool?
                    };
                });

                if (optionSelected is true)
                {
                    cmds = new List<IFileSystemCommand>();
                    foreach (var dupe in duplicates)
                    {
                        var newDirs = dupe.Select(
                            img => imageService.MoveImageToDir(
                                img.NewImage)
                            );

                        var directories = await Task.WhenAll(newDirs);

                        var dirSelector = new DirectoryMergeViewModel(
                            new Dictionary<string, IEnumerable<string>> { [dupe.Key] = directories.Select(d => d.FullName).Distinct().ToList() },
                            config.ImageDir,
                            messageBoxService);

                        Application.Current.MainWindow.Hide();

                        await windowManager.ShowDialogAsync(dirSelector, 
                            settings: new Dictionary<string, object>
                            {
                                { "Height", 450 },
                                { "Width", 800 }
                            }
                        );

                        Application.Current.MainWindow.Show();

                        // check again

                        cmds = imageChanges.Select(chg =>
                        {
                            return imageService.CommandHandler.Parse(chg);
                        });
                    }
                }
                else if (optionSelected is false)
                {
                    var newDupes = imageChangeResults.GroupBy(i => i.NewImage?.ItemCode)
                        .Where(i => duplicates.Any(dupe => dupe.Key == i.Key))
                        .Select(x => duplicates.First(dupe => dupe.Key == x.First().NewImage.ItemCode));
                    var others = imageChanges.Except(newDupes.SelectMany(d => d));
                    var moved = newDupes.Select(
                                    dupe => imageService.MoveImageToDir(
                                        dupe.Select(x => x.NewImage)
                                            .Where(img => img.ExistsInDir is false)
                                            .First()
                                        )
                                );

                    var directories = await Task.WhenAll(moved);

                    cmds =
                        newDupes.SelectMany(img => img.Select(
                            x => imageService.MoveImageToDir(
                                x.NewImage,
                                directories.First(d => d.Name == x.NewImage.ItemCode))))
                            .Concat(others.Select(
                            x => imageService.CommandHandler.Parse(x)));
                }
                else
                {
                    return;
                }
            }
            else
            {
                cmds = imageChanges.Select(chg => imageService.CommandHandler.Parse(chg));
            }

            ImageChanges = new ObservableCollection<ImageChange>(imageChanges);
            await dispatcher.InvokeAsync(() => MessageBox.Show(Strings.UploadWarning));

            // start of upload operation
            var failed = false;
            try
            {
                await await dispatcher.InvokeAsync(() => FixUploadedImageNames());

                const int delay = 10;

                foreach (var item in cmds.GroupBy(chg => chg.GroupName))
                {
                    CurrentProcessIndex = 0;
                    _ = await Task.WhenAll(item.Select(cmd => dispatcher.InvokeAsync(() => CurrentProcess = $"{Strings.Processing}: {cmd.Change.CurrentName}").Task));
                    ProcessCount = item.ToArray().Length * delay + CurrentProcessIndex;
                    var processes = item.Select(cmd => Task.Run(async () =>
                    {
                        await Task.Delay(TimeSpan.FromMilliseconds(delay))
                            .ContinueWith(t => RunRecordingErrors(cmd));
                        // The commands run in parallel; the dispatcher counts them one at a time.
                        await dispatcher.InvokeAsync(() => ++CurrentProcessIndex);
                    }));
                    await Task.WhenAll(processes);
                }

                    // remove sleeps when in debug
#if DEBUG
#else
                CurrentProcess = Strings.FinalizingProcess;

                for (int i = CurrentProcessIndex; i <= ProcessCount; ++i)
                {
                    ++CurrentProcessIndex;
                    await Task.Delay(delay);
                }
#endif
            }
            catch(Exception e)
            {
                failed = true;
                MessageBox.Show($"{Strings.ErrorDuringUpload}{Environment.NewLine}{Strings.ErrorDetailsHeader}{Environment.NewLine}{e}",
                    Strings.UploadError,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                    );
            }

            await RefreshImages(refreshWsImages: true);

            // Success is reported only when nothing failed; failed commands are in the error table.
            if (failed)
                return;
            _ = MessageBox.Show(
                ErrorsDuringUpload.Any() ? Strings.ErrorDuringUpload : Strings.UploadSuccessful,
                string.Empty,
                MessageBoxButton.OK,
                ErrorsDuringUpload.Any() ? MessageBoxImage.Error : MessageBoxImage.Information
            );
        }

        public void SaveErrors()
        {
            if(ErrorsDuringUpload.Any())
            {
                var currentTime = DateTime.Now;
                var logFilePath = $@"{Logger.GetLogDir()}\{currentTime.ToString("dd-MM-yyyy-hh-mm-ss")}.log";

                string logLine = string.Join(
                    Environment.NewLine,
                    ErrorsDuringUpload.Select(
                        err => $"{err.Timestamp} - Type: {err.Type} - Message: {err.ErrorMessage}"
                    ));

                File.WriteAllText(
                    logFilePath,
                    logLine);

                _ = MessageBox.Show(
                $"{Strings.LogsSaved} {Path.GetFileName(logFilePath)}",
                string.Empty,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
            }
            else
            {
                _ = MessageBox.Show(
                    Strings.NoErrorsMessage,
                    string.Empty,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information
                    );
            }

        }

        public void ShowErrorTable()
        {
            var maxHeight = Application.Current.MainWindow.MaxHeight;
            if (ErrorTableHeight.GridUnitType is GridUnitType.Star)
            {

                var height = Application.Current.MainWindow.Height;

                Application.Current.MainWindow.Height -= maxHeight - height;
                Application.Current.MainWindow.MaxHeight = height;
                ErrorTableHeight = new(0);
            }
            else
            {
                ErrorTableHeight = new GridLength(1, GridUnitType.Star);

                Application.Current.MainWindow.MaxHeight = maxHeight;
                Application.Current.MainWindow.Height += maxHeight - Application.Current.MainWindow.Height;
            }
        }

        public async Task FixUploadedImageNames()
        {
            var productCodes = ImageChanges
                .Where(img => img.NewImage != null)
                .Select(img => img.NewImage.ItemCode);

            var products = await GetProductsToFix(productCodes);

            var dbImages = await imageService.GetImagesFromLocalDbAsync();

            foreach(var (prodCode, product) in products)
            {
                var images = dbImages.Where(img => img.ItemCode == prodCode);

                foreach(var image in images)
                {
                    var first = image.ImageName.Split('.').First();
                    var last = image.ImageName.Split('.').Last();

                    if(first.EndsWith("_"))
                    {
                        await webshopGateway.UpdateProductImageNameAsync(product.Id, image.SortOrder, first);
                        continue;
                    }

                    await webshopGateway.UpdateProductImageNameAsync(product.Id, image.SortOrder, $"{first}.{last}");
                }
            }
        }

        private async Task<IDictionary<string, ElasticIndexedProduct>> GetProductsToFix(IEnumerable<string> productCodes)
        {
            var res = await productService.GetAllByItemCodesAsync(
                        productCodes.Where(c => char.IsDigit(c.First()))
                        );

            return res.ToDictionary(p => p.ItemCode);
        }

        private async Task<IEnumerable<ElasticIndexedProduct>> GetProducts(IList<string> productCodes)
        {
            return await productService.GetAllByItemCodesAsync(
                    productCodes.Where(c => char.IsDigit(c.First())));
        }
    }
}
