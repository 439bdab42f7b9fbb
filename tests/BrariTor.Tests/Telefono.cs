using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AndroidDevice;
using BrariTor.Droid;
using WebServiceFEApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrariTor.Tests
{
    /// <summary>
    /// Arranca el servicio web con una copia nueva de sus datos y la aplicación en el teléfono
    /// con una carpeta de datos nueva, y la maneja con las órdenes de la pantalla, como lo haría
    /// una persona.
    /// </summary>
    public sealed class Telefono : IDisposable
    {
        private static readonly int Puerto = PuertoLibre();
        private readonly string raiz = Path.Combine(Path.GetTempPath(), "braritor-" + Guid.NewGuid().ToString("N"));
        private readonly ServicioWeb servicio;
        private AndroidPhone telefono;
        private int instalaciones;

        public string Carpeta { get; private set; }
        public string Pantalla { get; private set; }

        static Telefono()
        {
            Environment.SetEnvironmentVariable("BRARITOR_WS_URL", $"http://127.0.0.1:{Puerto}/WebServiceFEApp/Service.asmx");
        }

        public Telefono()
        {
            servicio = new ServicioWeb(Path.Combine(raiz, "servicio"));
            servicio.Iniciar(Puerto);
            Carpeta = Path.Combine(raiz, "telefono");
        }

        private static int PuertoLibre()
        {
            var escucha = new TcpListener(IPAddress.Loopback, 0);
            escucha.Start();
            int puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
            escucha.Stop();
            return puerto;
        }

        /// <summary>Deja datos en la carpeta de la aplicación antes de arrancarla.</summary>
        public void Preparar(Action accion)
        {
            Directory.CreateDirectory(Carpeta);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Carpeta);
            accion();
        }

        public string Arrancar()
        {
            telefono?.Execute("quit");
            telefono = new AndroidPhone(Carpeta, TextWriter.Null);
            return Pantalla = telefono.Start(typeof(MainActivity).Assembly);
        }

        /// <summary>Instala la aplicación de nuevo en otra carpeta de datos y la arranca.</summary>
        public string ArrancarNueva()
        {
            Carpeta = Path.Combine(raiz, "telefono" + ++instalaciones);
            return Arrancar();
        }

        public string Hacer(string orden) => Pantalla = telefono.Execute(orden);

        public string Ingresar(string usuario, string contrasenna)
        {
            Hacer("type 1 " + usuario);
            Hacer("type 2 " + contrasenna);
            return Hacer("tap 3");
        }

        public void Dispose()
        {
            telefono?.Execute("quit");
            servicio.Detener();
            try { Directory.Delete(raiz, true); } catch (IOException) { }
        }
    }
}
