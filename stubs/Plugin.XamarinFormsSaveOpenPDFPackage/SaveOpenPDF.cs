// Stand-in for the Plugin.XamarinFormsSaveOpenPDFPackage package (no registry here serves it):
// the file is saved where the phone keeps downloads ("Download" in its data folder) and opened,
// which the screen shows with the file's path.
using System.IO;
using System.Threading.Tasks;
using AndroidDevice;

namespace Plugin.XamarinFormsSaveOpenPDFPackage
{
    public enum PDFOpenContext { InApp, ChooseApp }

    public class CrossXamarinFormsSaveOpenPDFPackage
    {
        public static CrossXamarinFormsSaveOpenPDFPackage Current { get; } = new CrossXamarinFormsSaveOpenPDFPackage();

        public Task SaveAndView(string fileName, string contentType, MemoryStream stream, PDFOpenContext context = PDFOpenContext.InApp)
        {
            string carpeta = Path.Combine(AndroidPhone.Current.DataFolder, "Download");
            Directory.CreateDirectory(carpeta);
            string ruta = Path.Combine(carpeta, fileName);
            File.WriteAllBytes(ruta, stream.ToArray());
            AndroidPhone.Current.Notice("Abre " + ruta + " (" + contentType + ")");
            return Task.CompletedTask;
        }
    }
}
