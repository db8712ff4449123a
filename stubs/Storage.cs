// Stand-in for Microsoft.Xna.Framework.Storage, which MonoGame does not have. The one storage
// device is a folder under the user's local application data (so HOME or XDG_DATA_HOME moves it);
// the selector chooses it at once, a container is a folder named after it, and its files are real
// files. Only the members that the game calls are here.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        public static event EventHandler<EventArgs> DeviceChanged;

        readonly string rootPath;

        StorageDevice(string rootPath)
        {
            this.rootPath = rootPath;
        }

        /// <summary>
        /// The device is there as long as its folder can be made.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    Directory.CreateDirectory(rootPath);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Chooses the device at once and calls the callback before returning.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            string root = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                                          Environment.SpecialFolderOption.DoNotVerify),
                "SavedGames");
            return StorageResult.Complete(new StorageDevice(root), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((StorageResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return StorageResult.Complete(new StorageContainer(Path.Combine(rootPath, displayName)),
                                          callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            StorageContainer container = (StorageContainer)((StorageResult)result).Value;
            Directory.CreateDirectory(container.Path);
            return container;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public bool FileExists(string file)
        {
            return File.Exists(System.IO.Path.Combine(Path, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(System.IO.Path.Combine(Path, file), fileMode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(System.IO.Path.Combine(Path, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(System.IO.Path.Combine(Path, file));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A finished operation: its wait handle is already set.
    /// </summary>
    sealed class StorageResult : IAsyncResult
    {
        StorageResult(object value, object state)
        {
            Value = value;
            AsyncState = state;
            AsyncWaitHandle = new ManualResetEvent(true);
        }

        internal object Value { get; private set; }
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get; private set; }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        internal static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            StorageResult result = new StorageResult(value, state);
            if (callback != null)
                callback(result);
            return result;
        }
    }
}
