/*
 * Merges image subdirectories that belong to the same item code into one chosen directory under an
 * image root folder. Directories maps each item code and its selected target directory to the
 * candidate directory names. After a Yes/No confirmation, Merge moves every file from the
 * non-selected directories into the target, renames on name clashes, deletes each emptied
 * directory and closes the screen. The parameterless constructor fills in two fixed sample entries
 * and sets neither the message box service nor the image path.
 */
using Caliburn.Micro;
using MIROZA.UI.Services;
using MIROZA.UI.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace MIROZA.UI.ViewModels
{
    public class DirectoryMergeViewModel : Screen
    {
        private readonly IMessageBoxService _messageBoxService;
        private readonly string _imgDirPath;

        /// <summary>
        /// The keys have no Equals override, so lookups match only the same key instance.
        /// </summary>
        public IDictionary<ItemCodeSelectedDirPair, IEnumerable<string>> Directories { get; private set; }

        public DirectoryMergeViewModel()
        {
            this.Directories = new Dictionary<ItemCodeSelectedDirPair, IEnumerable<string>>()
            {
                { new ItemCodeSelectedDirPair()
                {
                    ItemCode = "7",
                    SelectedDir = "07"
                },
                    new List<string> { "07", "007", "0007" } 
                },
                { new ItemCodeSelectedDirPair()
                {
                    ItemCode = "12",
                    SelectedDir = "12"
                },
                    new List<string> { "12", "012" }
                },
            };
        }

        /// <summary>
        /// The first listed directory becomes the default target for each item code. An empty list
        /// makes First throw.
        /// </summary>
        public DirectoryMergeViewModel(IDictionary<string, IEnumerable<string>> directories, string imageDirectoryPath, IMessageBoxService messageBoxService)
        {
            this.Directories = new Dictionary<ItemCodeSelectedDirPair, IEnumerable<string>>();
            _messageBoxService = messageBoxService;
            _imgDirPath = imageDirectoryPath;

            foreach (var pair in directories)
            {
                var key = new ItemCodeSelectedDirPair
                {
                    ItemCode = pair.Key,
                    SelectedDir = pair.Value.First()
                };

                this.Directories.Add(key, pair.Value);
            }
        }

        public void Merge()
        {
            // Only an explicit No cancels; any other result goes on to merge.
            if (_messageBoxService.Show(
               "Biztos, hogy összevonja a mappákat?",
                  "Figyelmeztetés",
                  MessageBoxButton.YesNo,
                  MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            foreach (var item in this.Directories)
            {
                foreach (var dir in item.Value)
                {
                    try
                    {
                        // Skipping the target keeps its files in place and stops it from being
                        // deleted.
                        if (dir == item.Key.SelectedDir)
                            continue;

                        foreach (var file in Directory.GetFiles(Path.Combine(_imgDirPath, dir)))
                        {
                            MoveFile(file, Path.Combine(_imgDirPath, item.Key.SelectedDir));
                        }

                        // Deletion is non-recursive, so a leftover subdirectory makes it throw.
                        // The exception is logged and rethrown, which ends the merge; moves
                        // already done stay done.
                        Directory.Delete(Path.Combine(_imgDirPath, dir));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        throw;
                    }
                }
            }

            // The returned task is not awaited.
            TryCloseAsync();
        }

        private void MoveFile(string from, string toDir)
        {
            var fileName = Path.GetFileNameWithoutExtension(from);
            var fileExt = Path.GetExtension(from);
            var to = Path.Combine(toDir, fileName + fileExt);
            // Suffixes start at 2. For example, if photo.jpg exists, the file becomes photo_2.jpg,
            // then photo_3.jpg if that is taken too.
            var i = 2;

            while (File.Exists(to))
            {
                to = Path.Combine(toDir, string.Format("{0}_{1}{2}", fileName, i++, fileExt));
            }

            File.Move(from, to);
        }

        public class ItemCodeSelectedDirPair
        {
            public string ItemCode { get; set; } = "";
            public string SelectedDir { get; set; } = "";
        }
    }
}
