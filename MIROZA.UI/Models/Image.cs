using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Caliburn.Micro;

namespace MIROZA.UI.Models
{
    /// <summary>
    /// A picture's record. The hash identifies its content and is the database key.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class Image : PropertyChangedBase
    {
        public string Hash { get; set; }

        public string OriginalName { get; set; }

        public string ProductId { get; set; }

        public string ProductName { get; set; }

        public string ItemCode { get; set; }

        public string ParentFolder { get; set; }

        /// <summary>
        /// The file's name; the database keeps it as original_name.
        /// </summary>
        public string ImageName { get => OriginalName; set => OriginalName = value; }

        public string FullPath { get; set; }

        /// <summary>
        /// The file is in its item code's own folder, the one named exactly by the item code.
        /// </summary>
        public bool ExistsInDir => ParentFolder == ItemCode && File.Exists(FullPath);

        public DateTime FullPathDateModified => File.GetLastWriteTime(FullPath);

        /// <summary>
        /// The image's place among its product's images on the webshop.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// The file is opened for reading only, so a read-only file or one that another program
        /// holds open for reading can be hashed. The hash is 32 bytes, giving 44 Base64 characters.
        /// </summary>
        public static string GetImageHash(string filePath)
        {
            using var sha256 = SHA256.Create();
            using var stream = File.OpenRead(filePath);
            return Convert.ToBase64String(sha256.ComputeHash(stream));
        }

        public override string ToString()
        {
            return $"name: {OriginalName}, hash: {Hash}";
        }
    }


    /// <summary>
    /// Treats images as equal by file name only, so the same name in different folders counts as
    /// one.
    /// </summary>
    public class ImageNameComparer : IEqualityComparer<Image>
    {
        public bool Equals(Image x, Image y)
        {
            if (object.ReferenceEquals(x, y)) return true;

            //Check whether any of the compared objects is null.
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) return false;


            return x.OriginalName == y.OriginalName;
        }

        public int GetHashCode([DisallowNull] Image obj)
        {
            if (obj is null)
                return 0;
            // A null OriginalName throws here.
            return obj.OriginalName.GetHashCode();
        }
    }

    public class ImageNameAndParentComparer : IEqualityComparer<Image>
    {
        public bool Equals(Image x, Image y)
        {
            if (object.ReferenceEquals(x, y)) return true;

            //Check whether any of the compared objects is null.
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) return false;

            return x.OriginalName == y.OriginalName && x.ParentFolder == y.ParentFolder;
        }

        public int GetHashCode([DisallowNull] Image obj)
        {
            if (obj is null)
                return 0;
            // Both name and folder must be non-null, or this throws.
            return obj.OriginalName.GetHashCode() + obj.ParentFolder.GetHashCode();
        }
    }

    /// <summary>
    /// Equal only when content, name and folder all match, so a renamed or edited file counts as a
    /// different image.
    /// </summary>
    public class ImageFullComparer : IEqualityComparer<Image>
    {
        public bool Equals(Image x, Image y)
        {
            if (object.ReferenceEquals(x, y)) return true;

            //Check whether any of the compared objects is null.
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) return false;

            return x.Hash == y.Hash && x.OriginalName == y.OriginalName && x.ParentFolder == y.ParentFolder;
        }

        public int GetHashCode([DisallowNull] Image obj)
        {
            if (obj is null)
                return 0;
            return obj.OriginalName.GetHashCode() + obj.ParentFolder.GetHashCode() + obj.Hash.GetHashCode();
        }
    }
}
