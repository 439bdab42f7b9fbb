using System;
using System.IO;
using AndroidDevice;
using BrariTor.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrariTor.Tests
{
    /// <summary>
    /// Arranca la aplicación en el teléfono con una carpeta de datos nueva y la maneja con las
    /// órdenes de la pantalla, como lo haría una persona.
    /// </summary>
    public sealed class Telefono : IDisposable
    {
        public string Carpeta { get; } = Path.Combine(Path.GetTempPath(), "braritor-" + Guid.NewGuid().ToString("N"));
        public string Pantalla { get; private set; }
        private AndroidPhone telefono;

        /// <summary>Deja datos en la carpeta de la aplicación antes de arrancarla.</summary>
        public void Preparar(Action accion)
        {
            Directory.CreateDirectory(Carpeta);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Carpeta);
            accion();
        }

        public string Arrancar()
        {
            telefono = new AndroidPhone(Carpeta, TextWriter.Null);
            return Pantalla = telefono.Start(typeof(MainActivity).Assembly);
        }

        public string Hacer(string orden) => Pantalla = telefono.Execute(orden);

        public void Dispose()
        {
            telefono?.Execute("quit");
            try { Directory.Delete(Carpeta, true); } catch (IOException) { }
        }
    }
}
