using MIROZA.UI;
using MIROZA.UI.Models;
using MIROZA.UI.Services;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Tests;

namespace MIROZA.UI.Tests
{
    /// <summary>
    /// The image upload job's services against the webshop stand-in, on an images folder made here.
    /// </summary>
    public sealed class ImageUploadTests : IDisposable
    {
        private readonly ShopFixture _shop = new ShopFixture();
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
        private readonly ImageService _images;
        private readonly WebshopClient _client;
        private readonly Product _hammer;
        private readonly Product _pliers;

        public ImageUploadTests()
        {
            if (File.Exists("Data/hasheddb.sqlite"))
                File.Delete("Data/hasheddb.sqlite");
            _client = new WebshopClient();
            // A constructor cannot await, so the login is waited on synchronously; the refresh
            // token goes into the static ConfigManager, which the later client calls in each test
            // rely on.
            ConfigManager.RefreshToken = _client.Login(ShopFixture.Email, ShopFixture.Password).GetAwaiter().GetResult();
            _hammer = _shop.Store.Products.Add(new Product { Name = "Kalapács", ItemCode = "1042" });
            _pliers = _shop.Store.Products.Add(new Product { Name = "Fogó", ItemCode = "1043" });
            var config = new Config(new SettingsService()) { ImageDir = _dir };
            _images = new ImageService(new LocalImageDb(), config, () => _client);
        }

        public void Dispose() => _shop.Dispose();

        private string Picture(string folder, string name, string content)
        {
            Directory.CreateDirectory(Path.Combine(_dir, folder));
            var path = Path.Combine(_dir, folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Parses a single change into its command and executes it at once.
        /// </summary>
        private void Run(ImageChange change) => _images.CommandHandler.Parse(change).Execute();

        [Fact]
        public async Task ScanUploadRescanReuploadDeleteAndRenameOnTheWebshop()
        {
            var a = Picture("1042", "a.jpg", "first");
            Picture("1042", "b.jpg", "second");
            var c = Picture("1043", "c.png", "third");
            Picture("1042", "notes.txt", "not an image");
            Picture(ImgProcessConstants.DIRECTORY_ALLFILES, "x.jpg", "not in an item folder");

            // Only three images are found: notes.txt is skipped though it sits in item folder
            // 1042, and x.jpg is skipped because its folder is the all-files directory.
            var found = _images.GetImagesFromDirectory(_dir, DirectoryOption.Recursive).OrderBy(i => i.ImageName).ToList();
            Assert.Equal(new[] { "1042/a.jpg", "1042/b.jpg", "1043/c.png" }, found.Select(i => i.ItemCode + "/" + i.ImageName));
            Assert.Empty(await _images.GetImagesFromLocalDbAsync());
            // With no db record, each found image becomes an ADDED change, and the handler puts
            // every such command in the ADDED group.
            var commands = found.Select(i => _images.CommandHandler.Parse(new ImageChange(i, null, ImageConstants.ADDED))).ToList();
            Assert.All(commands, cmd => Assert.Equal(ImageConstants.ADDED, cmd.GroupName));
            commands.ForEach(cmd => cmd.Execute());

            Assert.Equal(new[] { "a.jpg", "b.jpg" }, _shop.Store.Images[_hammer.Id]);
            Assert.Equal(new[] { "c.png" }, _shop.Store.Images[_pliers.Id]);
            var db = (await _images.GetImagesFromLocalDbAsync()).ToList();
            // Sort orders count from 0 within each product: a.jpg gets 0 and b.jpg 1 for the
            // hammer, and c.png gets 0 for the pliers.
            Assert.Equal(new[] { (_hammer.Id, 0, true), (_hammer.Id, 1, true), (_pliers.Id, 0, true) },
                db.OrderBy(i => i.ImageName).Select(i => (i.ProductId, i.SortOrder, i.ExistsInDir)));
            // The stored hash is the one CompareLocalDbToDirectory compares with the file's.
            Assert.All(db, i => Assert.Equal(ImageService.Hash(i.FullPath), i.Hash));

            // a.jpg's content changes, so its hash no longer matches its record, and c.png leaves
            // the disk; the test builds the REUPLOADED and DELETED changes itself instead of
            // detecting them.
            File.WriteAllText(a, "edited");
            File.Delete(c);
            var rescan = _images.GetImagesFromDirectory(_dir, DirectoryOption.Recursive).ToList();
            Run(new ImageChange(rescan.Single(i => i.ImageName == "a.jpg"), db.Single(i => i.ImageName == "a.jpg"), ImageConstants.REUPLOADED));
            Run(new ImageChange(null, db.Single(i => i.ImageName == "c.png"), ImageConstants.DELETED));

            Assert.Equal(new[] { "b.jpg", "a.jpg" }, _shop.Store.Images[_hammer.Id]);
            // The pliers' key is still there with an empty list; had the whole entry been removed,
            // the indexer would throw instead.
            Assert.Empty(_shop.Store.Images[_pliers.Id]);
            db = (await _images.GetImagesFromLocalDbAsync()).ToList();
            Assert.All(db, i => Assert.Equal(ImageService.Hash(i.FullPath), i.Hash));
            Assert.Equal(new[] { "b.jpg", "a.jpg" }, db.OrderBy(i => i.SortOrder).Select(i => i.ImageName));

            var renamed = db.Single(i => i.ImageName == "a.jpg");
            await new WebshopGateway(() => _client).UpdateProductImageNameAsync(renamed.ProductId, renamed.SortOrder, "a-kalapacs.jpg");
            Assert.Equal(new[] { "b.jpg", "a-kalapacs.jpg" }, _shop.Store.Images[_hammer.Id]);
        }

        [Fact]
        public async Task ImageWithoutProductIsNotRecordedAndOneItemCodesFoldersAreMovedIntoItsOwnAndUploaded()
        {
            var stray = new Image { OriginalName = "x.jpg", ItemCode = "9999", FullPath = Picture("9999", "x.jpg", "no such product") };
            Assert.Throws<InvalidOperationException>(() => Run(new ImageChange(stray, null, ImageConstants.ADDED)));
            Assert.Empty(await _images.GetImagesFromLocalDbAsync());
            Directory.Delete(Path.Combine(_dir, "9999"), true);

            // Folders 07 and 007 both scan to item code 7, the screw's, but their images are
            // flagged as not in their own folder (ExistsInDir false), unlike folder 12, whose name
            // already is its code.
            var screw = _shop.Store.Products.Add(new Product { Name = "Csavar", ItemCode = "7" });
            Picture("07", "a.jpg", "a");
            Picture("007", "b.jpg", "b");
            Picture("12", "c.jpg", "c");
            Picture("12", "d.jpg", "d");

            var found = _images.GetImagesFromDirectory(_dir, DirectoryOption.Recursive).OrderBy(i => i.ImageName).ToList();
            Assert.Equal(new[] { "7", "7", "12", "12" }, found.Select(i => i.ItemCode));
            var notInOwnFolder = found.Where(i => !i.ExistsInDir).ToList();
            Assert.Equal(new[] { "07", "007" }, notInOwnFolder.Select(i => i.ParentFolder));

            // The awaited call yields the item's own folder, _dir/7. The commands built for that
            // folder then move both images in, and the asserts show they are also uploaded and
            // recorded with parent folder 7.
            var itemDir = await _images.MoveImageToDir(notInOwnFolder[0]);
            notInOwnFolder.ForEach(i => _images.MoveImageToDir(i, itemDir).Execute());

            Assert.Equal(Path.Combine(_dir, "7"), itemDir.FullName);
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, Directory.GetFiles(itemDir.FullName).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, _shop.Store.Images[screw.Id]);
            Assert.All(await _images.GetImagesFromLocalDbAsync(), i => Assert.Equal("7", i.ParentFolder));
        }

        [Fact]
        public async Task WatcherHandsOverOneBatchPerBurstOfFileChanges()
        {
            var watcher = new FileSystemPipelineAggregatorService();
            var batches = new List<List<IFileSystemCommand>>();
            // The handler locks the list because the test reads it while polling.
            watcher.OnFileChange += cmds => { lock (batches) batches.Add(cmds.ToList()); };
            watcher.SetPath(_dir);

            foreach (var name in new[] { "1.jpg", "2.jpg", "3.jpg" })
                File.WriteAllText(Path.Combine(_dir, name), name);
            // Polls up to 50 × 100 ms = 5 s for the first batch, then waits 500 ms more, so a
            // second batch from the same burst would be caught by Assert.Single.
            for (var i = 0; i < 50 && batches.Count == 0; i++)
                await Task.Delay(100);
            await Task.Delay(500);

            var batch = Assert.Single(batches);
            Assert.Equal(3, batch.Count);
            Assert.All(batch, cmd => Assert.Equal(FileSystemCommandType.Created, cmd.FileSystemCommandType));

            // A rename is reported as one Renamed command whose OldPath is the file's old path.
            File.Move(Path.Combine(_dir, "1.jpg"), Path.Combine(_dir, "4.jpg"));
            for (var i = 0; i < 50 && batches.Count == 1; i++)
                await Task.Delay(100);
            var renamed = Assert.Single(batches[1]);
            Assert.Equal(FileSystemCommandType.Renamed, renamed.FileSystemCommandType);
            Assert.Equal(Path.Combine(_dir, "1.jpg"), renamed.OldPath);

            // Another folder: its changes are reported, the old folder's no longer.
            var other = Directory.CreateTempSubdirectory().FullName;
            watcher.SetPath(other);
            File.WriteAllText(Path.Combine(_dir, "5.jpg"), "5");
            File.WriteAllText(Path.Combine(other, "6.jpg"), "6");
            // This wait has the same shape as above, so a batch carrying the old folder's 5.jpg
            // would still be counted by the Single below.
            for (var i = 0; i < 50 && batches.Count == 2; i++)
                await Task.Delay(100);
            await Task.Delay(500);
            Assert.Equal(Path.Combine(other, "6.jpg"), Assert.Single(batches.Skip(2).SelectMany(b => b)).FullPath);
        }
    }
}
