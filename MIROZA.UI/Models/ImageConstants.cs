namespace MIROZA.UI.Models
{
    /// <summary>
    /// The change types of ImageChange.ChangeType.
    /// </summary>
    public static class ImageConstants
    {
        public const string ADDED = "Added";
        public const string REUPLOADED = "Reuploaded";
        public const string DELETED = "Deleted";
    }

    public static class ImgProcessConstants
    {
        /// <summary>
        /// The folder under the images folder that is no item code's folder.
        /// </summary>
        public const string DIRECTORY_ALLFILES = "_all";
    }

    /// <summary>
    /// Whether an item code's folder is read with its sub-folders.
    /// </summary>
    public enum DirectoryOption
    {
        TopDirectoryOnly,
        Recursive
    }
}
