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

        /// <summary>
        /// Commands of one group run together, the groups one after the other.
        /// </summary>
        string GroupName => FileSystemCommandType.ToString();

        /// <summary>
        /// The image change an upload command carries out; a watcher event has none.
        /// </summary>
        ImageChange Change => null;

        void Execute()
        {
        }
    }
    internal class FileSystemCommand : IFileSystemCommand
    {
        public string FullPath { get; set; }

        public string OldPath { get; set; }

        public FileSystemCommandType FileSystemCommandType { get; set; }

    }
}
