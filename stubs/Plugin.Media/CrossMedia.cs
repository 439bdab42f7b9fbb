// Stand-in for the Xam.Plugin.Media package (no registry here serves it): the gallery returns
// the file that the person at the screen names with `file PATH`; `file` alone cancels (null).
using System.IO;
using System.Threading.Tasks;
using AndroidDevice;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;
        public string Path { get; }
        public Stream GetStream() => File.OpenRead(Path);
    }
}

namespace Plugin.Media
{
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        public async Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            string ruta = await AndroidPhone.Current.PickFile("Galería: elija una foto");
            return ruta == null ? null : new MediaFile(ruta);
        }
    }
}
