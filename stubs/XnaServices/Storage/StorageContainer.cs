// Stand-in for Microsoft.Xna.Framework.Storage.StorageContainer (XNA 4.0), which MonoGame does not
// have. Here the container is a real folder on disk, made by the game with a folder path.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A folder of saved files. Every path given to it is relative to that folder and may not
    /// lead out of it.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        private readonly string _path;

        /// <summary>
        /// Opens the container at the folder, creating the folder if it is missing.
        /// </summary>
        public StorageContainer(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("A storage folder is needed.", "path");
            }

            _path = System.IO.Path.GetFullPath(path);
            Directory.CreateDirectory(_path);
        }

        /// <summary>
        /// The full path of the container's folder.
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Whether the file exists in the container.
        /// </summary>
        public bool FileExists(string file)
        {
            return File.Exists(Resolve(file));
        }

        /// <summary>
        /// Opens a file in the container for reading and writing, as FileMode says.
        /// </summary>
        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Resolve(file), fileMode);
        }

        /// <summary>
        /// Creates the file, or empties it if it exists, and opens it for writing.
        /// </summary>
        public Stream CreateFile(string file)
        {
            return File.Create(Resolve(file));
        }

        /// <summary>
        /// Deletes the file; a missing file is not an error.
        /// </summary>
        public void DeleteFile(string file)
        {
            File.Delete(Resolve(file));
        }

        /// <summary>
        /// The files that match the pattern, such as "*.xml" or "Bots/*.xml", as paths relative to
        /// the container with '/' between folders.
        /// </summary>
        public string[] GetFileNames(string searchPattern)
        {
            string folder = System.IO.Path.GetDirectoryName(searchPattern) ?? string.Empty;
            string pattern = System.IO.Path.GetFileName(searchPattern);
            string fullFolder = Resolve(folder);

            if (Directory.Exists(fullFolder) == false)
            {
                return new string[0];
            }

            return Directory.GetFiles(fullFolder, pattern)
                .Select(file => System.IO.Path.GetRelativePath(_path, file).Replace('\\', '/'))
                .OrderBy(file => file, StringComparer.Ordinal)
                .ToArray();
        }

        /// <summary>
        /// Creates a folder in the container; an existing folder is left as it is.
        /// </summary>
        public void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(Resolve(directory));
        }

        /// <summary>
        /// Whether the folder exists in the container.
        /// </summary>
        public bool DirectoryExists(string directory)
        {
            return Directory.Exists(Resolve(directory));
        }

        /// <summary>
        /// Nothing to release: every file is written when its stream is closed. Kept so that the
        /// XNA pattern "using (StorageContainer container = ...)" compiles.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The full path of a path relative to the container; a rooted path, or one that leads
        /// out of the container, is refused.
        /// </summary>
        private string Resolve(string relativePath)
        {
            if (relativePath == null)
            {
                throw new ArgumentNullException("relativePath");
            }

            if (System.IO.Path.IsPathRooted(relativePath))
            {
                throw new ArgumentException("Paths in a storage container are relative: " + relativePath);
            }

            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(_path, relativePath));
            string relative = System.IO.Path.GetRelativePath(_path, full);

            if (relative == ".." || relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar) || System.IO.Path.IsPathRooted(relative))
            {
                throw new ArgumentException("Path leads out of the storage container: " + relativePath);
            }

            return full;
        }
    }
}
