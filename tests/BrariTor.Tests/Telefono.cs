using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using AndroidDevice;
using BrariTor.Droid;
using SQLite;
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
        private ServicioWeb servicio;
        private AndroidPhone telefono;
        private int instalaciones;

        public string Carpeta { get; set; }
        public string Pantalla { get; private set; }

        static Telefono()
        {
            Environment.SetEnvironmentVariable("BRARITOR_WS_URL", $"http://127.0.0.1:{Puerto}/WebServiceFEApp/Service.asmx");
        }

        // El teléfono de la prueba anterior, que se cierra si una falla lo dejó abierto.
        private static Telefono abierto;

        public Telefono()
        {
            abierto?.Dispose();
            abierto = this;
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

        /// <summary>Abre el menú y entra a la opción con ese título.</summary>
        public string Abrir(string opcion)
        {
            string menu = Hacer("menu");
            int i = menu.IndexOf(" " + opcion);
            Assert.True(i > 0, "No está en el menú: " + opcion);
            string numero = menu.Substring(0, i).Substring(menu.Substring(0, i).LastIndexOf(' ') + 1);
            return Hacer("tap " + numero);
        }

        /// <summary>Toca la imagen que está sobre la etiqueta con ese texto.</summary>
        public string Tocar(string etiqueta)
        {
            int i = Pantalla.IndexOf("\n" + etiqueta + "\n");
            Assert.True(i > 0, "No está en pantalla: " + etiqueta);
            string linea = Pantalla.Substring(0, i).Split('\n').Last();
            return Hacer("tap " + linea.Substring(1, linea.IndexOf(']') - 1));
        }

        /// <summary>Descarga todo en Actualización y guarda la impresora PT-210 con el tamaño de la fila dada.</summary>
        public void DescargarTodo(int tamanno)
        {
            Abrir("Actualización");
            Assert.Contains("Clientes actualizados: 4", Tocar("General"));
            Hacer("answer Aceptar");
            Abrir("Impresión");
            Hacer("tap 1");
            Hacer("pick 1 0");
            Hacer($"pick 2 {tamanno}");
            Hacer("tap 4");
        }

        /// <summary>Guarda filas en la base de datos de la aplicación, como si la aplicación las hubiera creado.</summary>
        public void Guardar(params object[] filas)
        {
            using (var conexion = new SQLiteConnection(Path.Combine(Carpeta, "BrariTor.db3"), true))
                foreach (var fila in filas)
                    conexion.Insert(fila);
        }

        public List<T> Consultar<T>(string sql, params object[] parametros) where T : new()
        {
            using (var conexion = new SQLiteConnection(Path.Combine(Carpeta, "BrariTor.db3"), true))
                return conexion.Query<T>(sql, parametros);
        }

        /// <summary>Apaga el servicio web, con el teléfono todavía conectado, o lo enciende de nuevo con lo que tenía guardado.</summary>
        public void Encender(bool encendido)
        {
            servicio.Detener();
            if (encendido)
            {
                servicio = new ServicioWeb(Path.Combine(raiz, "servicio"));
                servicio.Iniciar(Puerto);
            }
        }

        /// <summary>Indica si el resumen de la contraseña guardado en los ajustes es el de esa contraseña.</summary>
        public static bool ContrasennaGuardada(string contrasenna)
        {
            string[] partes = BrariTor.Helpers.Settings.Contrasenna.Split(':');
            using (var resumen = new Rfc2898DeriveBytes(contrasenna, Convert.FromBase64String(partes[0]), 10000))
                return partes.Length == 2 && Convert.ToBase64String(resumen.GetBytes(32)) == partes[1];
        }

        /// <summary>Lo que el servicio web tiene guardado.</summary>
        public DataSet Servicio()
        {
            var almacen = new DataSet();
            almacen.ReadXml(Path.Combine(raiz, "servicio", "Almacen.xml"), XmlReadMode.ReadSchema);
            return almacen;
        }

        public void Dispose()
        {
            if (abierto != this)
                return;
            abierto = null;
            telefono?.Execute("quit");
            servicio.Detener();
            Environment.SetEnvironmentVariable("DEVICE_LOCATION", null);
            try { Directory.Delete(raiz, true); } catch (IOException) { }
        }
    }
}
