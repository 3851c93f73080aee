using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using MIROZA.UI.Models;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;

namespace MIROZA.UI.Services
{
    /// <summary>
    /// Reads the images folder (a sub-folder per item code) and the local db of uploaded images,
    /// and turns image changes into commands that upload to and delete from the webshop.
    /// </summary>
    public class ImageService
    {
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

        private readonly LocalImageDb _db;
        private readonly Config _config;
        private readonly Func<IWebshopClient> _client;

        public ImageService(LocalImageDb db, Config config, Func<IWebshopClient> client)
        {
            _db = db;
            _config = config;
            _client = client;
            CommandHandler = new CommandHandler(this);
        }

        public CommandHandler CommandHandler { get; }

        /// <summary>
        /// The uploaded images, each with its place among its product's images (upload order)
        /// and its path in the images folder.
        /// </summary>
        public async Task<IEnumerable<Image>> GetImagesFromLocalDbAsync()
        {
            var images = (await _db.GetImages()).ToList();
            foreach (var product in images.GroupBy(i => i.ProductId))
            {
                var sortOrder = 0;
                foreach (var image in product)
                {
                    image.SortOrder = sortOrder++;
                    image.FullPath = Path.Combine(_config.ImageDir ?? "", image.ParentFolder ?? "", image.OriginalName ?? "");
                }
            }
            return images;
        }

        /// <summary>
        /// A folder's item code is its name without leading zeros: 07 and 007 both hold item 7.
        /// </summary>
        public IEnumerable<Image> GetImagesFromDirectory(string dir, DirectoryOption option)
        {
            var search = option == DirectoryOption.Recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            return Directory.EnumerateDirectories(dir)
                .Where(folder => Path.GetFileName(folder) != ImgProcessConstants.DIRECTORY_ALLFILES)
                .SelectMany(folder => Directory.EnumerateFiles(folder, "*", search)
                    .Where(file => ImageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                    .Select(file => new Image
                    {
                        OriginalName = Path.GetFileName(file),
                        ItemCode = Path.GetFileName(folder).TrimStart('0'),
                        ParentFolder = Path.GetFileName(folder),
                        FullPath = file,
                    }))
                .ToList();
        }

        /// <summary>
        /// Moves the image into the folder of its item code and returns that folder.
        /// </summary>
        public Task<DirectoryInfo> MoveImageToDir(Image image)
        {
            return Task.Run(() =>
            {
                var dir = Directory.CreateDirectory(Path.Combine(_config.ImageDir, image.ItemCode));
                Move(image, dir);
                return dir;
            });
        }

        /// <summary>
        /// A command that moves the image into the folder and uploads it there.
        /// </summary>
        public IFileSystemCommand MoveImageToDir(Image image, DirectoryInfo dir)
        {
            return new ImageCommand(new ImageChange(image, null, ImageConstants.ADDED), FileSystemCommandType.Renamed, async () =>
            {
                Move(image, dir);
                await Upload(image);
            });
        }

        private static void Move(Image image, DirectoryInfo dir)
        {
            var target = Path.Combine(dir.FullName, image.OriginalName);
            if (Path.GetFullPath(image.FullPath) != Path.GetFullPath(target))
                File.Move(image.FullPath, target);
            image.FullPath = target;
            image.ParentFolder = dir.Name;
        }

        /// <summary>
        /// Uploads to the product of the image's item code and records it with the hash that the
        /// folder scan compares.
        /// </summary>
        internal async Task Upload(Image image)
        {
            var product = (await _client().GetProductIds(new[] { image.ItemCode })).FirstOrDefault(p => p.ItemCode == image.ItemCode)
                ?? throw new InvalidOperationException($"No product with item code {image.ItemCode}.");
            await _client().UploadProductImages(product.Id, new[] { image.FullPath });
            image.ProductId = product.Id;
            image.ProductName = product.Name;
            image.Hash = Hash(image.FullPath);
            await _db.InsertImage(image);
        }

        internal async Task Delete(Image image)
        {
            await _client().DeleteProductImages(image.ProductId, image.OriginalName);
            await _db.DeleteImages(new[] { image });
        }

        /// <summary>
        /// MD5 of the file as lowercase hex.
        /// </summary>
        public static string Hash(string path)
        {
            using var stream = File.OpenRead(path);
            return Convert.ToHexStringLower(MD5.HashData(stream));
        }
    }

    public class CommandHandler
    {
        private readonly ImageService _images;

        public CommandHandler(ImageService images)
        {
            _images = images;
        }

        /// <summary>
        /// Added: upload; Reuploaded: delete the old image, upload the new one; Deleted: delete.
        /// </summary>
        public IFileSystemCommand Parse(ImageChange change)
        {
            switch (change.ChangeType)
            {
                case ImageConstants.ADDED:
                    return new ImageCommand(change, FileSystemCommandType.Created, () => _images.Upload(change.NewImage));
                case ImageConstants.REUPLOADED:
                    return new ImageCommand(change, FileSystemCommandType.Renamed, async () =>
                    {
                        await _images.Delete(change.OldImage);
                        await _images.Upload(change.NewImage);
                    });
                case ImageConstants.DELETED:
                    return new ImageCommand(change, FileSystemCommandType.Deleted, () => _images.Delete(change.OldImage));
                default:
                    throw new ArgumentException("Unknown change type: " + change.ChangeType);
            }
        }
    }

    public class ImageCommand : IFileSystemCommand
    {
        private readonly Func<Task> _run;

        public ImageCommand(ImageChange change, FileSystemCommandType type, Func<Task> run)
        {
            Change = change;
            FileSystemCommandType = type;
            FullPath = (change.NewImage ?? change.OldImage)?.FullPath;
            OldPath = change.OldImage?.FullPath;
            _run = run;
        }

        public string FullPath { get; set; }

        public string OldPath { get; set; }

        public FileSystemCommandType FileSystemCommandType { get; set; }

        public string GroupName => Change.ChangeType;

        public ImageChange Change { get; }

        public void Execute()
        {
            _run().GetAwaiter().GetResult();
        }
    }
}
