using BrariTor.Interfaces;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.ViewModels;
using BrariTor.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrariTor.Helpers
{
    /// <summary>
    /// Funciones de uso general de la aplicación.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Cambia el punto y la coma por el separador decimal del teléfono, antes de convertir el
        /// texto en número.
        /// </summary>
        public static string ReplacePunto(string texto)
        {
            if (string.IsNullOrEmpty(texto))
            {
                return texto;
            }
            string separador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return texto.Replace(".", separador).Replace(",", separador);
        }

        /// <summary>
        /// Devuelve "" cuando el correo (o la lista separada por ; o ,) es válido o está en blanco,
        /// y el mensaje del error en otro caso.
        /// </summary>
        public static string VerificaCorreo(string CorreoElectronico)
        {
            if (string.IsNullOrEmpty(CorreoElectronico))
            {
                return "";
            }
            CorreoElectronico = CorreoElectronico.Replace(",", ";");
            if (!CorreoElectronico.Contains("@"))
            {
                return "Error: Formato del correo (" + CorreoElectronico + ") incorrecto, no contiene @";
            }
            if (!CorreoElectronico.Split('@')[1].Contains("."))
            {
                return "Error: Formato del correo (" + CorreoElectronico + ") incorrecto";
            }
            if (CorreoElectronico.Length > 120)
            {
                return "Error: Correo (" + CorreoElectronico + ") no puede ser mayor de 120 caracteres";
            }
            if (CorreoElectronico.Contains(";"))
            {
                foreach (string correo in CorreoElectronico.Split(';'))
                {
                    if (!EsCorreoValido(correo))
                    {
                        return "Error: Formato del correo (" + correo + ") es incorrecto";
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Indica si el texto es una sola dirección de correo: usuario@dominio.ext, sin espacios.
        /// </summary>
        public static bool EsCorreoValido(string CorreoElectronico)
        {
            string correo = (CorreoElectronico ?? "").Trim();
            string[] partes = correo.Split('@');
            if (correo.Contains(" ") || partes.Length != 2 || partes[0].Length == 0)
            {
                return false;
            }
            int punto = partes[1].IndexOf('.');
            return punto > 0 && partes[1].LastIndexOf('.') < partes[1].Length - 1;
        }

        /// <summary>
        /// La posición del teléfono, o null si no se puede obtener.
        /// </summary>
        public static async Task<Location> ObtenerPosicion()
        {
            try
            {
                return await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Indica si el texto son solo dígitos con a lo sumo un punto decimal; el texto vacío, "12."
        /// y ".5" pasan, para que se puedan ir escribiendo.
        /// </summary>
        public static bool EsNumero(string texto)
        {
            return (texto ?? "").All(c => char.IsDigit(c) || c == '.') && (texto ?? "").Count(c => c == '.') <= 1;
        }

        /// <summary>
        /// Indica si el teléfono tiene conexión a Internet.
        /// </summary>
        public static async Task<bool> CheckConnection()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Crea un objeto con los valores de la fila: cada propiedad pública toma la columna de su
        /// mismo nombre. Las columnas sin propiedad y los valores nulos se ignoran; un valor que no
        /// se puede convertir lanza la excepción.
        /// </summary>
        public static T ToObject<T>(DataRow row) where T : new()
        {
            T objeto = new T();
            foreach (var propiedad in typeof(T).GetProperties())
            {
                if (!propiedad.CanWrite || !row.Table.Columns.Contains(propiedad.Name))
                {
                    continue;
                }
                object valor = row[propiedad.Name];
                if (valor == DBNull.Value)
                {
                    continue;
                }
                propiedad.SetValue(objeto, propiedad.PropertyType == typeof(string)
                    ? valor.ToString()
                    : Convert.ChangeType(valor, propiedad.PropertyType, CultureInfo.InvariantCulture));
            }
            return objeto;
        }

        /// <summary>
        /// Crea una lista con un objeto por cada fila de la tabla, en el mismo orden.
        /// </summary>
        public static List<T> ToList<T>(DataTable tabla) where T : new()
        {
            List<T> lista = new List<T>();
            foreach (DataRow row in tabla.Rows)
            {
                lista.Add(ToObject<T>(row));
            }
            return lista;
        }

        /// <summary>
        /// Verifica con el servicio que el usuario guardado todavía tiene acceso. Si ya no lo tiene,
        /// cierra la sesión y vuelve a la pantalla de ingreso. Devuelve un texto con "Error" cuando
        /// no se puede seguir y un texto vacío cuando la sesión sigue.
        /// </summary>
        public static async Task<string> CerrarSesionUsuario()
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            if (MVM._Usuario == null)
            {
                return "Error: No hay un usuario en la sesión";
            }
            try
            {
                string usuario = MVM._Usuario.Usuario;
                string contrasenna = MVM._Usuario.Contrasena;
                DataSet ds = await Task.Run(() => DependencyService.Get<IWS>().VerificaAccesoAppOS(usuario, contrasenna, Device.RuntimePlatform));
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    // Se cierra la sesión igual que al iniciar con otra versión.
                    Settings.Usuario = string.Empty;
                    Settings.Contrasenna = string.Empty;
                    MVM._Usuario = null;
                    await new DataService().DeleteAll<TUsuario>("TUsuario");
                    MVM.Login = new LoginViewModel();
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                    return "Error: El usuario ya no tiene acceso, ingrese de nuevo";
                }
                return "";
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Guarda el tipo de cambio que da el servicio; sin conexión o con un error no cambia nada.
        /// </summary>
        public static async Task ActualizarTipoCambio()
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            try
            {
                if (MVM._Usuario == null || !await CheckConnection())
                {
                    return;
                }
                TUsuario U = MVM._Usuario;
                double tipoCambio = await Task.Run(() => DependencyService.Get<IWS>().ConsultaTipoCambio(U.Usuario, U.Contrasena, U.CedulaEmisor));
                DataService dataService = new DataService();
                await dataService.DeleteAll<TTipoCambio>("TTipoCambio");
                await dataService.Insert(new TTipoCambio { TipoCambio = tipoCambio, Fecha = DateTime.Now });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Envía los documentos de venta sin enviar (con "" todos los del usuario, con un número
        /// solo ese). Devuelve "enviados|no enviados", o el texto que impidió enviar.
        /// </summary>
        public static Task<string> EnviarDocumentosPendientes(string NumeroInterno)
        {
            return ConSesion(async (dataService, U) =>
            {
                List<TDocumentos> documentos = NumeroInterno == ""
                    ? await dataService.ObtenerDocumentos("0", "asc", "Factura")
                    : SinEnviar(await dataService.ObtenerDocumento(NumeroInterno));
                return await EnviarCada(documentos, documento => EnviarDocumento(dataService, documento));
            });
        }

        /// <summary>
        /// Envía los pedidos sin enviar y las proformas sin enviar, que son los pedidos de quien no
        /// trabaja con el ERP. Devuelve "enviados|no enviados" de los dos juntos.
        /// </summary>
        public static Task<string> EnviarPedidosPendientes(string NumeroConsecutivo)
        {
            return ConSesion(async (dataService, U) =>
            {
                List<TPedidos> pedidos;
                List<TDocumentos> proformas;
                if (NumeroConsecutivo == "")
                {
                    pedidos = await dataService.ObtenerPedidos("0", "asc");
                    proformas = await dataService.ObtenerDocumentos("0", "asc", "Proforma");
                }
                else
                {
                    TPedidos pedido = await dataService.ObtenerPedido(NumeroConsecutivo);
                    pedidos = pedido != null && !pedido.Enviado ? new List<TPedidos> { pedido } : new List<TPedidos>();
                    proformas = pedido != null ? new List<TDocumentos>()
                        : SinEnviar(await dataService.ObtenerDocumento(NumeroConsecutivo)).Where(d => d.TipoDocumento == "PR").ToList();
                }
                string pedidosEnviados = await EnviarCada(pedidos, async p =>
                {
                    clasePedido pedido = Copiar<clasePedido>(p);
                    pedido.Detalle = (await dataService.ObtenerLineasPedidos(p.NumeroConsecutivo)).Select(Copiar<claseDetallePedido>).ToArray();
                    string respuesta = await Task.Run(() => DependencyService.Get<IWS>().CargarPedido(U.Usuario, U.Contrasena, U.CedulaEmisor, pedido));
                    if (!Aceptado(respuesta))
                    {
                        return false;
                    }
                    await dataService.UpdateTPedidos(p.NumeroConsecutivo, "Enviado", "1");
                    return true;
                });
                string proformasEnviadas = await EnviarCada(proformas, documento => EnviarDocumento(dataService, documento));
                return Sumar(pedidosEnviados, proformasEnviadas);
            });
        }

        /// <summary>
        /// Envía los recibos sin enviar (con "" todos los del usuario, con un número solo ese).
        /// Devuelve "enviados|no enviados", o el texto que impidió enviar.
        /// </summary>
        public static Task<string> EnviarRecibosPendientes(string NumeroInterno)
        {
            return ConSesion(async (dataService, U) =>
            {
                List<TDocRecibos> recibos;
                if (NumeroInterno == "")
                {
                    recibos = await dataService.ObtenerRecibos("0", "asc");
                }
                else
                {
                    TDocRecibos recibo = await dataService.ObtenerRecibo(NumeroInterno);
                    recibos = recibo != null && !recibo.Enviado ? new List<TDocRecibos> { recibo } : new List<TDocRecibos>();
                }
                return await EnviarCada(recibos, async r =>
                {
                    claseRecibo recibo = Copiar<claseRecibo>(r);
                    recibo.NumeroConsecutivo = r.NumeroInterno;
                    recibo.Detalle = (await dataService.ObtenerLineasRecibos(r.NumeroInterno)).Select(Copiar<claseDetalleRecibo>).ToArray();
                    string respuesta = await Task.Run(() => DependencyService.Get<IWS>().CargarRecibo(U.Usuario, U.Contrasena, U.CedulaEmisor, recibo));
                    if (!Aceptado(respuesta))
                    {
                        return false;
                    }
                    await dataService.UpdateTDocRecibos(r.NumeroInterno, "Enviado", "1");
                    return true;
                });
            });
        }

        /// <summary>
        /// Envía un producto nuevo o editado al servicio; si lo acepta, también se actualiza en el
        /// teléfono. Devuelve la respuesta del servicio.
        /// </summary>
        public static Task<string> EnviarProductoPendiente(claseProductoWeb producto)
        {
            return ConSesion(async (dataService, U) =>
            {
                string respuesta = await Task.Run(() => DependencyService.Get<IWS>().CargarProductosWeb(U.CedulaEmisor, U.ClaveAcceso, producto));
                if (Aceptado(respuesta))
                {
                    await dataService.UpdateTProducto(producto);
                }
                return respuesta;
            });
        }

        /// <summary>
        /// Interés moratorio de un documento: el porcentaje es mensual y se cobra por los días
        /// desde la fecha de cálculo hasta hoy (30 días por mes). Sin cálculo, sin porcentaje, sin
        /// fecha o con una fecha que no ha pasado, es 0.
        /// </summary>
        public static double CalcularInteres(bool CalculaInteres, double Monto, DateTime FechaCalculaInt, double PorcentajeInteres)
        {
            if (!CalculaInteres || PorcentajeInteres <= 0 || FechaCalculaInt == DateTime.MinValue || FechaCalculaInt.Date >= DateTime.Today)
            {
                return 0;
            }
            int dias = (DateTime.Today - FechaCalculaInt.Date).Days;
            return Math.Round(Monto * PorcentajeInteres / 100 * dias / 30, 2);
        }

        /// <summary>
        /// Rebaja del saldo pendiente de cada documento el monto que le abona el recibo.
        /// </summary>
        public static async Task RebajarRecibosAplicados(string NumeroInterno, string CodigoCliente)
        {
            try
            {
                DataService dataService = new DataService();
                foreach (TLineasRecibos linea in await dataService.ObtenerLineasRecibos(NumeroInterno))
                {
                    TCreditoPendiente documento = await dataService.ObtenerDocumentoCreditoPendiente(CodigoCliente, linea.NumeroReferencia);
                    if (documento != null)
                    {
                        documento.SaldoPendiente = Math.Round(documento.SaldoPendiente - (decimal)linea.Monto, 2);
                        await dataService.Update(documento);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Las impresoras Bluetooth vinculadas al teléfono; ninguna si no se pueden leer.
        /// </summary>
        public static string[] ObtenerDispositivos()
        {
            try
            {
                return DependencyService.Get<IBlueToothService>()?.GetDeviceList()?.ToArray() ?? new string[0];
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Imprime una venta o proforma guardada con sus líneas y totales.
        /// </summary>
        public static async Task ImprimirDocumento(TDocumentos documento)
        {
            await Imprimir(async (ticket, ancho) =>
            {
                DataService dataService = new DataService();
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                ticket.AppendLine(Tipo(documento.TipoDocumento));
                ticket.AppendLine("No: " + documento.NumeroInterno);
                if (!string.IsNullOrEmpty(documento.ClaveNumerica))
                {
                    ticket.AppendLine("Clave: " + documento.ClaveNumerica);
                }
                ticket.AppendLine("Fecha: " + documento.FechaDocumento.ToString("dd/MM/yyyy HH:mm"));
                ticket.AppendLine("Cliente: " + documento.NombreCliente);
                ticket.AppendLine("Cédula: " + documento.CedulaCliente);
                ticket.AppendLine("Condición: " + Condicion(documento.CondicionVenta, documento.PlazoCredito));
                ticket.AppendLine("Medio de pago: " + MedioPago(documento.MedioPago));
                ticket.AppendLine("Moneda: " + documento.CodigoMoneda + (documento.CodigoMoneda != "CRC" ? " T.C.: " + Monto(documento.TipoCambio) : ""));
                ticket.AppendLine(new string('-', ancho));
                foreach (TLineas linea in await dataService.ObtenerLineas(documento.NumeroInterno))
                {
                    ticket.AppendLine(linea.DetalleArticulo);
                    ticket.AppendLine(Columnas(linea.Cantidad + " x " + Monto(linea.PrecioUnitario), Monto(linea.Total), ancho));
                }
                ticket.AppendLine(new string('-', ancho));
                ticket.AppendLine(Columnas("Subtotal:", Monto(documento.Subtotal), ancho));
                ticket.AppendLine(Columnas("Descuentos:", Monto(documento.Descuentos), ancho));
                ticket.AppendLine(Columnas("Impuestos:", Monto(documento.Impuestos), ancho));
                if (documento.TotalIVADevuelto > 0)
                {
                    ticket.AppendLine(Columnas("IVA devuelto:", Monto(documento.TotalIVADevuelto), ancho));
                }
                ticket.AppendLine(Columnas("Total:", Monto(documento.Total), ancho));
                if (!string.IsNullOrEmpty(documento.Observacion))
                {
                    ticket.AppendLine(documento.Observacion);
                }
                foreach (string pie in new[] { U.PiePaginaDocsVentas1, U.PiePaginaDocsVentas2, U.PiePaginaDocsVentas3, U.PiePaginaDocsVentas4 }.Where(p => !string.IsNullOrEmpty(p)))
                {
                    ticket.AppendLine(pie);
                }
                return true;
            });
        }

        /// <summary>
        /// Imprime un pedido guardado; los montos solo si el usuario imprime montos de pedidos.
        /// </summary>
        public static async Task ImprimirPedido(string NumeroConsecutivo)
        {
            await Imprimir(async (ticket, ancho) =>
            {
                DataService dataService = new DataService();
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                TPedidos pedido = await dataService.ObtenerPedido(NumeroConsecutivo);
                if (pedido == null)
                {
                    return false;
                }
                ticket.AppendLine(Tipo(pedido.TipoDocumento));
                ticket.AppendLine("No: " + pedido.NumeroConsecutivo);
                ticket.AppendLine("Fecha: " + pedido.FechaEmision.ToString("dd/MM/yyyy HH:mm"));
                ticket.AppendLine("Cliente: " + pedido.CodigoCliente + " " + pedido.NombreCliente);
                ticket.AppendLine("Condición: " + Condicion(pedido.CondicionVenta, pedido.PlazoCredito));
                ticket.AppendLine("Moneda: " + pedido.CodigoMoneda);
                ticket.AppendLine(new string('-', ancho));
                foreach (TLineasPedidos linea in await dataService.ObtenerLineasPedidos(NumeroConsecutivo))
                {
                    ticket.AppendLine(linea.CodigoArticulo + " " + linea.DetalleArticulo);
                    ticket.AppendLine(U.ImprimeMontosPedidos
                        ? Columnas(linea.Cantidad + " x " + Monto(linea.PrecioUnitario), Monto(linea.TotalLinea), ancho)
                        : "Cantidad: " + linea.Cantidad);
                }
                ticket.AppendLine(new string('-', ancho));
                if (U.ImprimeMontosPedidos)
                {
                    ticket.AppendLine(Columnas("Subtotal:", Monto(pedido.SubTotal), ancho));
                    ticket.AppendLine(Columnas("Descuentos:", Monto(pedido.Descuentos), ancho));
                    ticket.AppendLine(Columnas("Impuestos:", Monto(pedido.Impuestos), ancho));
                    ticket.AppendLine(Columnas("Total:", Monto(pedido.Total), ancho));
                }
                if (!string.IsNullOrEmpty(pedido.Observacion))
                {
                    ticket.AppendLine(pedido.Observacion);
                }
                return true;
            });
        }

        /// <summary>
        /// Imprime un recibo guardado con los documentos que abona.
        /// </summary>
        public static async Task ImprimirRecibo(string NumeroInterno)
        {
            await Imprimir(async (ticket, ancho) =>
            {
                DataService dataService = new DataService();
                TDocRecibos recibo = await dataService.ObtenerRecibo(NumeroInterno);
                if (recibo == null)
                {
                    return false;
                }
                ticket.AppendLine("Recibo");
                ticket.AppendLine("No: " + recibo.NumeroInterno);
                ticket.AppendLine("Fecha: " + recibo.FechaEmision.ToString("dd/MM/yyyy HH:mm"));
                ticket.AppendLine("Cliente: " + recibo.CodigoCliente + " " + recibo.NombreCliente);
                ticket.AppendLine("Cédula: " + recibo.CedulaCliente);
                ticket.AppendLine("Medio de pago: " + MedioPago(recibo.MedioPago));
                ticket.AppendLine("Moneda: " + recibo.CodigoMoneda);
                ticket.AppendLine(new string('-', ancho));
                foreach (TLineasRecibos linea in await dataService.ObtenerLineasRecibos(NumeroInterno))
                {
                    ticket.AppendLine(linea.NumeroReferencia + " " + linea.DescripMovimiento);
                    if (!string.IsNullOrEmpty(linea.NumeroConsecutivo))
                    {
                        ticket.AppendLine(linea.NumeroConsecutivo);
                    }
                    ticket.AppendLine(Columnas("Saldo anterior:", Monto(linea.SaldoAnterior), ancho));
                    ticket.AppendLine(Columnas("Abono:", Monto(linea.Monto), ancho));
                    ticket.AppendLine(Columnas("Intereses:", Monto(linea.Interes), ancho));
                    ticket.AppendLine(Columnas("Saldo actual:", Monto(linea.SaldoActual), ancho));
                }
                ticket.AppendLine(new string('-', ancho));
                ticket.AppendLine(Columnas("Monto:", Monto(recibo.Monto), ancho));
                ticket.AppendLine(Columnas("Intereses:", Monto(recibo.Interes), ancho));
                ticket.AppendLine(Columnas("Total:", Monto(recibo.Total), ancho));
                if (!string.IsNullOrEmpty(recibo.Observacion))
                {
                    ticket.AppendLine(recibo.Observacion);
                }
                return true;
            });
        }

        /// <summary>
        /// Arma el ticket con el encabezado del emisor y lo envía a la impresora guardada, según
        /// su tamaño de papel. Sin impresora guardada no se imprime y se avisa.
        /// </summary>
        private static async Task Imprimir(Func<StringBuilder, int, Task<bool>> contenido)
        {
            try
            {
                TImpresora impresora = await new DataService().ObtenerImpresora();
                if (impresora == null || string.IsNullOrEmpty(impresora.NombreImpresora) || string.IsNullOrEmpty(impresora.TamannoImpresora))
                {
                    await Application.Current.MainPage.DisplayAlert("Alerta", "Por favor seleccione la impresora y el tamaño del papel", "Aceptar");
                    return;
                }
                int ancho = impresora.TamannoImpresora == "58" ? 32 : 48;
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                StringBuilder ticket = new StringBuilder();
                ticket.AppendLine(U.NombreEmisor);
                ticket.AppendLine("Cédula: " + U.CedulaEmisor);
                ticket.AppendLine("Tel: " + U.TelefonoEmisor);
                ticket.AppendLine(U.CorreoElectronicoEmisor);
                ticket.AppendLine(new string('=', ancho));
                if (!await contenido(ticket, ancho))
                {
                    return;
                }
                ticket.AppendLine().AppendLine().AppendLine();
                IBlueToothService bluetooth = DependencyService.Get<IBlueToothService>();
                if (impresora.TamannoImpresora == "Zebra80")
                {
                    await bluetooth.PrintZebra(impresora.NombreImpresora, ticket.ToString());
                }
                else
                {
                    await bluetooth.Print(impresora.NombreImpresora, ticket.ToString());
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        private static string Columnas(string izquierda, string derecha, int ancho)
        {
            return izquierda + " " + derecha.PadLeft(Math.Max(0, ancho - izquierda.Length - 1));
        }

        private static string Monto(double monto)
        {
            return monto.ToString("###,###,###,##0.00");
        }

        private static string Tipo(string TipoDocumento)
        {
            switch (TipoDocumento)
            {
                case "01": return "Factura electrónica";
                case "02": return "Nota de débito electrónica";
                case "03": return "Nota de crédito electrónica";
                case "04": return "Tiquete electrónico";
                case "Pe": return "Pedido";
                case "Or": return "Orden App";
                case "PR": return "Proforma";
                default: return TipoDocumento;
            }
        }

        private static string Condicion(string CondicionVenta, string PlazoCredito)
        {
            switch (CondicionVenta)
            {
                case "01": return "Contado";
                case "02": return "Crédito " + PlazoCredito + " días";
                case "99": return "Otros";
                default: return CondicionVenta;
            }
        }

        private static string MedioPago(string MedioPago)
        {
            switch (MedioPago)
            {
                case "01": return "Efectivo";
                case "02": return "Tarjeta";
                case "03": return "Cheque";
                case "04": return "Transferencia";
                case "05": return "Recaudado por terceros";
                case "99": return "Otros";
                default: return MedioPago;
            }
        }

        /// <summary>
        /// El PDF de una venta enviada, en base64, como lo da el servicio.
        /// </summary>
        public static string ConsultarPDFbase64(string ClaveDocumento)
        {
            try
            {
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                return DependencyService.Get<IWS>().ConsultarPDFbase64(U.CedulaEmisor, U.ClaveAcceso, ClaveDocumento);
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// El PDF de una proforma, buscada por su consecutivo, en base64.
        /// </summary>
        public static string ConsultarProformaPDFbase64(string Consecutivo)
        {
            try
            {
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                return DependencyService.Get<IWS>().ConsultarProformaPDFbase64(U.CedulaEmisor, U.ClaveAcceso, Consecutivo);
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// El archivo adjunto de una compra recibida, como "extensión•base64".
        /// </summary>
        public static string ConsultarCompraPDFbase64(string ClaveDocumento)
        {
            try
            {
                TUsuario U = MainViewModel.GetInstance()._Usuario;
                return DependencyService.Get<IWS>().ConsultarCompraPDFbase64(U.CedulaEmisor, U.ClaveAcceso, ClaveDocumento);
            }
            catch (Exception ex)
            {
                return "Error•" + ex.Message;
            }
        }

        /// <summary>
        /// Elimina la proforma en el servicio y, si la elimina, también en el teléfono. Devuelve la
        /// respuesta del servicio.
        /// </summary>
        public static Task<string> EliminarProforma(string ClaveNumerica, string NumeroInterno)
        {
            return ConSesion(async (dataService, U) =>
            {
                string respuesta = await Task.Run(() => DependencyService.Get<IWS>().EliminarProforma(U.Usuario, U.Contrasena, U.CedulaEmisor, ClaveNumerica));
                if (Aceptado(respuesta))
                {
                    await dataService.DeleteTDocumentos(NumeroInterno);
                }
                return respuesta;
            });
        }

        /// <summary>
        /// Guarda el archivo en el teléfono y lo abre.
        /// </summary>
        public static async Task GuardarMostrarArchivo(string NombreArchivo, string Base64)
        {
            byte[] bytes = await Decodificar(Base64);
            if (bytes != null)
            {
                await CrossXamarinFormsSaveOpenPDFPackage.Current.SaveAndView(NombreArchivo, TipoContenido(NombreArchivo), new MemoryStream(bytes), PDFOpenContext.InApp);
            }
        }

        /// <summary>
        /// Guarda el archivo en el teléfono y lo ofrece para compartir.
        /// </summary>
        public static async Task CompartirArchivo(string NombreArchivo, string Base64)
        {
            byte[] bytes = await Decodificar(Base64);
            if (bytes != null)
            {
                string ruta = await DependencyService.Get<ISaveFile>().SaveFiles(NombreArchivo, bytes);
                await Share.RequestAsync(new ShareFileRequest { Title = NombreArchivo, File = new ShareFile(ruta) });
            }
        }

        /// <summary>
        /// El contenido del archivo; un texto vacío o que no es base64 (un mensaje de error del
        /// servicio) se muestra y no da contenido.
        /// </summary>
        private static async Task<byte[]> Decodificar(string Base64)
        {
            try
            {
                if (!string.IsNullOrEmpty(Base64))
                {
                    return Convert.FromBase64String(Base64);
                }
            }
            catch (FormatException)
            {
            }
            await Application.Current.MainPage.DisplayAlert("Alerta", string.IsNullOrEmpty(Base64) ? "El archivo está vacío" : Base64, "Aceptar");
            return null;
        }

        private static string TipoContenido(string NombreArchivo)
        {
            switch (Path.GetExtension(NombreArchivo).ToLowerInvariant())
            {
                case ".pdf": return "application/pdf";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                default: return "application/octet-stream";
            }
        }

        /// <summary>
        /// Hace el trabajo con el servicio si hay usuario, conexión y la sesión sigue; si no,
        /// devuelve el texto que lo impide. Un error se devuelve como texto.
        /// </summary>
        private static async Task<string> ConSesion(Func<DataService, TUsuario, Task<string>> trabajo)
        {
            TUsuario U = MainViewModel.GetInstance()._Usuario;
            if (U == null)
            {
                return "Error: No hay un usuario en la sesión";
            }
            if (!await CheckConnection())
            {
                return "No hay conexión a Internet";
            }
            string respuesta_sesion = await CerrarSesionUsuario();
            if (respuesta_sesion.Contains("Error"))
            {
                return respuesta_sesion;
            }
            try
            {
                return await trabajo(new DataService(), U);
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }

        /// <summary>
        /// Envía cada documento; uno rechazado o que falla se cuenta y se sigue con el siguiente.
        /// </summary>
        private static async Task<string> EnviarCada<T>(List<T> documentos, Func<T, Task<bool>> enviar)
        {
            int enviados = 0;
            int no_enviados = 0;
            foreach (T documento in documentos)
            {
                bool aceptado;
                try
                {
                    aceptado = await enviar(documento);
                }
                catch (Exception)
                {
                    aceptado = false;
                }
                if (aceptado)
                {
                    enviados++;
                }
                else
                {
                    no_enviados++;
                }
            }
            return enviados + "|" + no_enviados;
        }

        private static string Sumar(string conteo1, string conteo2)
        {
            string[] a = conteo1.Split('|');
            string[] b = conteo2.Split('|');
            return (int.Parse(a[0]) + int.Parse(b[0])) + "|" + (int.Parse(a[1]) + int.Parse(b[1]));
        }

        private static List<TDocumentos> SinEnviar(TDocumentos documento)
        {
            return documento != null && !documento.Enviado ? new List<TDocumentos> { documento } : new List<TDocumentos>();
        }

        /// <summary>
        /// El servicio acepta un envío cuando responde sin "Error".
        /// </summary>
        private static bool Aceptado(string respuesta)
        {
            return respuesta != null && !respuesta.Contains("Error");
        }

        /// <summary>
        /// Envía una venta (o una proforma, tipo "PR") con sus líneas, impuestos y referencias. Si
        /// el servicio la acepta, queda como enviada con la clave que el servicio le dio.
        /// </summary>
        private static async Task<bool> EnviarDocumento(DataService dataService, TDocumentos d)
        {
            TUsuario U = MainViewModel.GetInstance()._Usuario;
            claseDocumento documento = Copiar<claseDocumento>(d);
            documento.ClaveAcceso = U.ClaveAcceso;
            documento.OtrasSeñasCliente = d.DireccionCliente;
            List<claseLinea> lineas = new List<claseLinea>();
            foreach (TLineas l in await dataService.ObtenerLineas(d.NumeroInterno))
            {
                claseLinea linea = Copiar<claseLinea>(l);
                // La exoneración del documento va en cada línea.
                linea.TipoDocExoneracion = d.TipoDocExoneracion;
                linea.NumeroDocExoneracion = d.NumeroDocExoneracion;
                linea.NombreInstExoneracion = d.NombreInstExoneracion;
                linea.FechaEmisionExoneracion = d.FechaEmisionExoneracion;
                linea.PorcentajeExoneracion = d.PorcentajeExoneracion;
                linea.Impuestos = (await dataService.ObtenerImpuestosLinea(d.NumeroInterno, l.Linea.ToString())).Select(Copiar<claseImpuestos>).ToArray();
                lineas.Add(linea);
            }
            documento.Lineas = lineas.ToArray();
            documento.Referencias = (await dataService.ObtenerReferencias(d.NumeroInterno)).Select(Copiar<claseReferencia>).ToArray();

            IWS servicio = DependencyService.Get<IWS>();
            string respuesta = await Task.Run(() => d.TipoDocumento == "PR"
                ? servicio.CargarProforma(U.Usuario, U.Contrasena, U.CedulaEmisor, documento)
                : servicio.CargarVenta(U.Usuario, U.Contrasena, U.CedulaEmisor, documento));
            if (!Aceptado(respuesta))
            {
                return false;
            }
            await dataService.UpdateTDocumentos(d.NumeroInterno, "Enviado", "1");
            await dataService.UpdateTDocumentos(d.NumeroInterno, "ClaveNumerica", respuesta);
            return true;
        }

        /// <summary>
        /// Crea un objeto con las propiedades del mismo nombre y tipo del origen.
        /// </summary>
        internal static T Copiar<T>(object origen) where T : new()
        {
            T copia = new T();
            foreach (var propiedad in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var fuente = origen.GetType().GetProperty(propiedad.Name);
                if (fuente != null && propiedad.PropertyType.IsAssignableFrom(fuente.PropertyType))
                {
                    propiedad.SetValue(copia, fuente.GetValue(origen));
                }
            }
            return copia;
        }
    }
}
