namespace MIROZA.UI.Models
{
    /// <summary>
    /// The kinds of watcher events that are queued. Changed events are not queued.
    /// </summary>
    public enum FileSystemCommandType
    {
        Created, Deleted, Renamed
    }


    public interface IFileSystemCommand
    {
        string FullPath { get; set; }
        /// <summary>
        /// Set only for Renamed; null for other kinds.
        /// </summary>
        string OldPath { get; set; }

        FileSystemCommandType FileSystemCommandType { get; set; }
    }
    internal class FileSystemCommand : IFileSystemCommand
    {
        public string FullPath { get; set; }

        public string OldPath { get; set; }

        public FileSystemCommandType FileSystemCommandType { get; set; }

    }
}
