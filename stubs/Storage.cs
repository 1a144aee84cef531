// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage, which MonoGame does not have. A storage
// device is a folder on disk (Root; tests point it at a temporary folder) and a container is a
// sub-folder of it, so saves persist between runs.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string Root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "XnaStorage");

        public bool IsConnected { get; internal set; } = true;

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(System.IO.Path.Combine(Root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path;

        internal StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose() { }
    }
}
