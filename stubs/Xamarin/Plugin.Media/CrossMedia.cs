// Stand-in for Plugin.Media (Xam.Plugin.Media): CrossMedia.Current, the camera and the photo picker.
// Each TakePhotoAsync/PickPhotoAsync takes the next path from CrossMedia.QueuedPhotoPaths;
// an empty queue or a null entry is the user cancelling.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        // Photos the user will take or pick next (file paths), queued by a test or the example.
        public static Queue<string> QueuedPhotoPaths { get; } = new Queue<string>();

        public static IMedia Current { get; } = new MediaImplementation();
    }

    internal class MediaImplementation : IMedia
    {
        /// <summary>
        /// This flag and the two Supported flags below are fixed at true here, where the plugin
        /// reports what the device really has.
        /// </summary>
        public bool IsCameraAvailable
        {
            get { return true; }
        }

        public bool IsTakePhotoSupported
        {
            get { return true; }
        }

        public bool IsPickPhotoSupported
        {
            get { return true; }
        }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The options and the token are ignored, and the queued file is returned as it is, where
        /// the plugin stores the photo under the given Directory and Name and sizes it by
        /// PhotoSize.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken))
        {
            return Task.FromResult(NextPhoto());
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken))
        {
            return Task.FromResult(NextPhoto());
        }

        static MediaFile NextPhoto()
        {
            lock (CrossMedia.QueuedPhotoPaths)
            {
                if (CrossMedia.QueuedPhotoPaths.Count == 0)
                {
                    return null;
                }
                string path = CrossMedia.QueuedPhotoPaths.Dequeue();
                return path == null ? null : new MediaFile(path);
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        bool IsPickPhotoSupported { get; }

        Task<bool> Initialize();

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken));

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken));
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        // A new stream over the photo file each call.
        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }

    public enum CameraDevice
    {
        Rear,
        Front
    }

    public enum PhotoSize
    {
        Small,
        Full
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class StoreMediaOptions
    {
        public string Directory { get; set; }

        public string Name { get; set; }
    }

    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }

        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }
}
