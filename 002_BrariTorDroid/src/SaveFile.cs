using System;
using System.IO;
using System.Threading.Tasks;
using BrariTor.Droid;
using BrariTor.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(SaveFile))]

namespace BrariTor.Droid
{
    /// <summary>
    /// Guarda un archivo en la carpeta de datos de la aplicación y devuelve su ruta.
    /// </summary>
    class SaveFile : ISaveFile
    {
        public async Task<string> SaveFiles(string filename, byte[] bytes)
        {
            string ruta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), filename);
            using (var archivo = File.Create(ruta))
            {
                await archivo.WriteAsync(bytes, 0, bytes.Length);
            }
            return ruta;
        }
    }
}
