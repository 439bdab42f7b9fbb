// Stand-in for the company's SOAP web service (SOAP 1.1 over HTTP, as ASMX answers it), bound to
// 127.0.0.1. It dispatches each request by its operation name to Operaciones, which works on a
// store of its own: a DataSet loaded from Seed.xml into its data folder and saved after changes.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace WebServiceFEApp
{
    public class ServicioWeb
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Operaciones operaciones;

        /// <summary>Opens the store in the data folder, copying the seed data there the first time.</summary>
        public ServicioWeb(string carpeta)
        {
            Directory.CreateDirectory(carpeta);
            string archivo = Path.Combine(carpeta, "Almacen.xml");
            if (!File.Exists(archivo))
                File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ServicioWeb).Assembly.CodeBase).LocalPath), "Seed.xml"), archivo);
            operaciones = new Operaciones(archivo);
        }

        static int Main(string[] args)
        {
            int puerto = int.Parse(Argumento(args, "--port") ?? "8089");
            new ServicioWeb(Argumento(args, "--data") ?? "ws-data").Iniciar(puerto);
            Console.WriteLine($"Servicio web en http://127.0.0.1:{puerto}/WebServiceFEApp/Service.asmx");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static string Argumento(string[] args, string nombre)
        {
            int i = Array.IndexOf(args, nombre);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        public void Iniciar(int puerto)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{puerto}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext contexto;
                    try { contexto = listener.GetContext(); }
                    catch (Exception) { return; }
                    Atender(contexto);
                }
            }) { IsBackground = true }.Start();
        }

        public void Detener() => listener.Close();

        private void Atender(HttpListenerContext contexto)
        {
            XElement operacion = null;
            string respuesta;
            try
            {
                string cuerpo;
                using (var lector = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    cuerpo = lector.ReadToEnd();
                operacion = XDocument.Parse(cuerpo).Root.Element(Soap + "Body").Elements().First();
                MethodInfo metodo = typeof(Operaciones).GetMethod(operacion.Name.LocalName);
                if (metodo == null)
                    throw new NotImplementedException("Operación no disponible: " + operacion.Name.LocalName);
                object resultado;
                lock (operaciones)
                    resultado = metodo.Invoke(operaciones, new object[] { new Peticion(operacion) });
                respuesta = Sobre(w =>
                {
                    w.WriteStartElement(operacion.Name.LocalName + "Response", operacion.Name.NamespaceName);
                    w.WriteStartElement(operacion.Name.LocalName + "Result", operacion.Name.NamespaceName);
                    Escribir(w, resultado);
                    w.WriteEndElement();
                    w.WriteEndElement();
                });
                contexto.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                respuesta = Sobre(w =>
                {
                    w.WriteStartElement("soap", "Fault", Soap.NamespaceName);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", ex.Message);
                    w.WriteEndElement();
                });
                contexto.Response.StatusCode = 500;
            }
            byte[] bytes = new UTF8Encoding(false).GetBytes(respuesta);
            contexto.Response.ContentType = "text/xml; charset=utf-8";
            contexto.Response.ContentLength64 = bytes.Length;
            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            contexto.Response.Close();
        }

        private static void Escribir(XmlWriter w, object resultado)
        {
            switch (resultado)
            {
                case DataSet ds:
                    ds.WriteXmlSchema(w);
                    ds.WriteXml(w, XmlWriteMode.DiffGram);
                    break;
                case double numero:
                    w.WriteString(XmlConvert.ToString(numero));
                    break;
                case IEnumerable<XElement> elementos:
                    foreach (var elemento in elementos)
                        elemento.WriteTo(w);
                    break;
                default:
                    w.WriteString(Convert.ToString(resultado));
                    break;
            }
        }

        private static string Sobre(Action<XmlWriter> cuerpo)
        {
            var texto = new StringBuilder();
            using (var w = XmlWriter.Create(texto, new XmlWriterSettings { Encoding = Encoding.UTF8 }))
            {
                w.WriteStartElement("soap", "Envelope", Soap.NamespaceName);
                w.WriteStartElement("soap", "Body", Soap.NamespaceName);
                cuerpo(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return texto.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
        }
    }

    /// <summary>The parameters of one request, by their element names.</summary>
    public class Peticion
    {
        private readonly XElement operacion;

        public Peticion(XElement operacion) => this.operacion = operacion;

        public XElement Elemento(string nombre) => operacion.Elements().FirstOrDefault(e => e.Name.LocalName == nombre);

        public string this[string nombre] => Elemento(nombre)?.Value;
    }
}
