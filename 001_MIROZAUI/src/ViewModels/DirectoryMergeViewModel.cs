using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public class DirectoryMergeViewModel : Screen
    {
        /// <summary>
        /// Maps each item code and its chosen directory to the subdirectories whose files are
        /// copied.
        /// </summary>
        public IDictionary<ItemCodeSelectedDirPair, IEnumerable<string>> Directories { get; } = new Dictionary<ItemCodeSelectedDirPair, IEnumerable<string>>();

        public void Merge()
        {
            _ = Parallel.ForEach(source: Directories, body: kvp =>
              {
                  var dir = kvp.Key.SelectedDir;
                  // CreateDirectory also succeeds when the folder named after the item code
                  // already exists.
                  var targetDir = Directory.CreateDirectory(Path.Combine(dir, kvp.Key.ItemCode));

                  _ = Parallel.ForEach(source: kvp.Value, body: subDir =>
                  {
                      // Each subdirectory gets its own "merged" folder. File.Copy throws if a file
                      // of the same name is already there.
                      var mergedImagesDir = Directory.CreateDirectory(Path.Combine(subDir, "merged"));
                      var originalFiles = Directory.GetFiles(subDir);
                      foreach(var file in originalFiles)
                      {
                          File.Copy(file, Path.Combine(mergedImagesDir.FullName, Path.GetFileName(file)));
                      }
                  });
              });

        }

        public class ItemCodeSelectedDirPair
        {
            public string ItemCode { get; set; }
            public string SelectedDir { get; set; }
        }
    }
}
