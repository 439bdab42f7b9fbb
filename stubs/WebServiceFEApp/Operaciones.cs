// The operations of the company's web service stand-in, each named as on the wire and working
// on the store (a DataSet with the tables of Seed.xml).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace WebServiceFEApp
{
    public class Operaciones
    {
        private readonly DataSet almacen = new DataSet();
        private readonly string archivo;

        public Operaciones(string archivo)
        {
            this.archivo = archivo;
            almacen.ReadXml(archivo, XmlReadMode.ReadSchema);
        }

        private void Guardar()
        {
            almacen.AcceptChanges();
            almacen.WriteXml(archivo, XmlWriteMode.WriteSchema);
        }

        private static DataSet Respuesta(DataTable tabla)
        {
            var ds = new DataSet("NewDataSet");
            tabla.TableName = "Table";
            ds.Tables.Add(tabla);
            return ds;
        }

        /// <summary>The user with that name and password, or null.</summary>
        private DataRow Usuario(string usuario, string contrasenna) =>
            almacen.Tables["Usuarios"].Rows.Cast<DataRow>().FirstOrDefault(r =>
                (string)r["Usuario"] == usuario && (string)r["Contrasena"] == contrasenna);

        /// <summary>The user when user, password and issuer match the store; otherwise null.</summary>
        private DataRow Autorizado(Peticion p, string cedula = null)
        {
            DataRow usuario = Usuario(p["Usuario"], p["Contraseña"]);
            return usuario != null && (string)usuario["CedulaEmisor"] == (cedula ?? p["CedulaEmisor"]) ? usuario : null;
        }

        private const string NoAutorizado = "Error: Usuario o contraseña incorrectos";

        private static DataRow[] Filas(DataTable tabla, Func<DataRow, bool> filtro) => tabla.Rows.Cast<DataRow>().Where(filtro).ToArray();

        /// <summary>The issuer's rows of a table that pass the filter, for an authorized user.</summary>
        private DataSet Lista(string nombre, Peticion p, Func<DataRow, DataRow, bool> filtro = null)
        {
            DataTable tabla = almacen.Tables[nombre];
            DataTable respuesta = tabla.Clone();
            DataRow usuario = Autorizado(p);
            if (usuario != null)
                foreach (DataRow fila in Filas(tabla, r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (filtro == null || filtro(usuario, r))))
                    respuesta.ImportRow(fila);
            return Respuesta(respuesta);
        }

        /// <summary>Adds a row from the leaf elements of an uploaded object whose names are columns.</summary>
        private DataRow Nueva(string nombre, XElement origen, params (string columna, object valor)[] valores)
        {
            DataTable tabla = almacen.Tables[nombre];
            DataRow fila = tabla.NewRow();
            foreach (XElement e in origen.Elements().Where(e => !e.HasElements && tabla.Columns.Contains(e.Name.LocalName)))
                fila[e.Name.LocalName] = Valor(tabla.Columns[e.Name.LocalName].DataType, e.Value);
            foreach (var (columna, valor) in valores)
                fila[columna] = valor;
            tabla.Rows.Add(fila);
            return fila;
        }

        private static object Valor(Type tipo, string texto)
        {
            if (tipo == typeof(DateTime))
                return DateTimeOffset.Parse(texto, CultureInfo.InvariantCulture).DateTime;
            if (tipo == typeof(bool))
                return XmlConvert.ToBoolean(texto);
            return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
        }

        private static XElement Hijo(XElement padre, string nombre) =>
            padre?.Elements().FirstOrDefault(e => e.Name.LocalName == nombre);

        private static double Numero(XElement padre, string nombre) =>
            Hijo(padre, nombre) == null ? 0 : XmlConvert.ToDouble(Hijo(padre, nombre).Value);

        private DataRow Emisor(string cedula) =>
            almacen.Tables["Emisores"].Rows.Cast<DataRow>().First(r => (string)r["CedulaEmisor"] == cedula);

        /// <summary>
        /// The user's row with the columns of the app's user (its own and its issuer's); a table
        /// with no rows when user and password do not match.
        /// </summary>
        public DataSet VerificaAccesoAppOS(Peticion p)
        {
            DataTable usuarios = almacen.Tables["Usuarios"], emisores = almacen.Tables["Emisores"];
            DataTable tabla = usuarios.Clone();
            foreach (DataColumn columna in emisores.Columns)
                if (!tabla.Columns.Contains(columna.ColumnName))
                    tabla.Columns.Add(columna.ColumnName, columna.DataType);
            DataRow usuario = Usuario(p["Usuario"], p["Contraseña"]);
            if (usuario != null)
            {
                DataRow fila = tabla.NewRow();
                foreach (DataColumn columna in usuarios.Columns)
                    fila[columna.ColumnName] = usuario[columna];
                DataRow emisor = Emisor((string)usuario["CedulaEmisor"]);
                foreach (DataColumn columna in emisores.Columns)
                    fila[columna.ColumnName] = emisor[columna];
                tabla.Rows.Add(fila);
            }
            return Respuesta(tabla);
        }

        /// <summary>Replaces the user's password when the current one is right.</summary>
        public string ActualizarContrasenna(Peticion p)
        {
            DataRow usuario = Usuario(p["Usuario"], p["Contraseña"]);
            if (usuario == null || (string)usuario["CedulaEmisor"] != p["CedulaEmisor"])
                return "Error: Usuario o contraseña actual incorrectos";
            if (string.IsNullOrEmpty(p["ContraseñaNueva"]))
                return "Error: La contraseña nueva está en blanco";
            usuario["Contrasena"] = p["ContraseñaNueva"];
            Guardar();
            return "Contraseña actualizada correctamente";
        }

        public DataSet BuscarListaClientes(Peticion p) =>
            Lista("Clientes", p, (usuario, cliente) => !(bool)usuario["AppClientesXUsuario"] || cliente["CodigoVendedor"].Equals(usuario["CodigoUsuario"]));

        public DataSet BuscarListaProductos(Peticion p) => Lista("Productos", p);

        public DataSet BuscarListaPrecios(Peticion p) => Lista("Precios", p);

        public DataSet BuscarListaExistencias(Peticion p) => Lista("Existencias", p);

        public DataSet BuscarListaDocsCreditoPendiente(Peticion p) => Lista("CreditoPendiente", p);

        /// <summary>The user's sales (quotes are not listed), with their totals.</summary>
        public DataSet BuscarListaDocsXUsuario(Peticion p) =>
            Lista("Ventas", p, (usuario, venta) => venta["Usuario"].Equals(usuario["Usuario"]) && (string)venta["TipoDocumento"] != "PR");

        /// <summary>The lines of the issuer's sale with that key ("Detalles_Ventas").</summary>
        public DataSet BuscarListaDetalleTipo(Peticion p)
        {
            DataTable lineas = almacen.Tables["VentasLineas"];
            DataTable respuesta = lineas.Clone();
            if (p["Tabla"] == "Detalles_Ventas")
                foreach (DataRow fila in Filas(lineas, r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (string)r["Clave"] == p["Numero"]))
                    respuesta.ImportRow(fila);
            return Respuesta(respuesta);
        }

        public double ConsultaTipoCambio(Peticion p) =>
            Autorizado(p) == null ? 0 : (double)almacen.Tables["TipoCambio"].Rows[0]["TipoCambio"];

        public string CargarVenta(Peticion p) => CargarDocumento(p, false);

        public string CargarProforma(Peticion p) => CargarDocumento(p, true);

        /// <summary>
        /// Stores a sale (or a quote) with its lines, taxes and references and answers with its key: the 50-digit key of
        /// a sale, the consecutive number of a quote. The same document sent again gets the same key.
        /// </summary>
        private string CargarDocumento(Peticion p, bool proforma)
        {
            DataRow usuario = Autorizado(p);
            if (usuario == null)
                return NoAutorizado;
            XElement documento = p.Elemento("Documento");
            string numeroInterno = Hijo(documento, "NumeroInterno")?.Value;
            DataTable ventas = almacen.Tables["Ventas"];
            DataRow anterior = Filas(ventas, r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && r["Usuario"].Equals(usuario["Usuario"])
                && r["NumeroInterno"].Equals(numeroInterno)).FirstOrDefault();
            if (anterior != null && !proforma)
                return (string)anterior["Clave"];

            XElement[] lineas = Hijo(documento, "Lineas")?.Elements().ToArray() ?? new XElement[0];
            if (lineas.Length == 0)
                return "Error: El documento no tiene líneas";
            string tipo = proforma ? "PR" : Hijo(documento, "TipoDocumento")?.Value ?? "01";
            if (anterior != null)
            {
                // Una proforma enviada de nuevo reemplaza a la guardada con el mismo consecutivo.
                string anteriorClave = (string)anterior["Clave"];
                BorrarDocumento(p["CedulaEmisor"], anterior);
                return GuardarDocumento(p, usuario, documento, lineas, tipo, anteriorClave);
            }
            // El consecutivo sigue al mayor del tipo (está en la clave, o es el final del número de una proforma).
            string consecutivo = (Filas(ventas, r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (string)r["TipoDocumento"] == tipo)
                .Select(r => long.Parse(((string)r["Clave"]).Substring(proforma ? 10 : 31, 10))).DefaultIfEmpty(0).Max() + 1).ToString("D10");
            string numero = ((string)usuario["Sucursal"]).PadLeft(3, '0') + ((string)usuario["Terminal"]).PadLeft(5, '0') + tipo + consecutivo;
            DateTime fecha = (DateTime)Valor(typeof(DateTime), Hijo(documento, "FechaDocumento").Value);
            string clave = proforma ? numero
                : "506" + fecha.ToString("ddMMyy") + p["CedulaEmisor"].PadLeft(12, '0') + numero + "1" + new Random().Next(10000000, 99999999);
            return GuardarDocumento(p, usuario, documento, lineas, tipo, clave);
        }

        private string GuardarDocumento(Peticion p, DataRow usuario, XElement documento, XElement[] lineas, string tipo, string clave)
        {
            DateTime fecha = (DateTime)Valor(typeof(DateTime), Hijo(documento, "FechaDocumento").Value);
            double venta = 0, descuentos = 0, impuestos = 0;
            foreach (XElement linea in lineas)
            {
                double montoTotal = Numero(linea, "Cantidad") * Numero(linea, "PrecioUnitario");
                double montoDescuento = Math.Round(montoTotal * Numero(linea, "PorcentajeDescuento") / 100, 2);
                XElement[] impuestosLinea = Hijo(linea, "Impuestos")?.Elements().ToArray() ?? new XElement[0];
                double montoImpuesto = impuestosLinea.Length > 0 ? impuestosLinea.Sum(i => Numero(i, "MontoImpuesto"))
                    : Math.Round((montoTotal - montoDescuento) * Numero(linea, "PorcentajeImpuesto") / 100, 2);
                foreach (XElement impuesto in impuestosLinea)
                    Nueva("VentasImpuestos", impuesto, ("CedulaEmisor", p["CedulaEmisor"]), ("Clave", clave), ("Linea", (int)Numero(linea, "Linea")));
                Nueva("VentasLineas", linea, ("CedulaEmisor", p["CedulaEmisor"]), ("Clave", clave), ("PrecioOriginal", Numero(linea, "PrecioUnitario")),
                    ("MontoTotal", montoTotal), ("MontoDescuento", montoDescuento), ("MontoImpuesto", montoImpuesto),
                    ("MontoTotalLinea", montoTotal - montoDescuento + montoImpuesto));
                venta += montoTotal;
                descuentos += montoDescuento;
                impuestos += montoImpuesto;
            }
            foreach (XElement referencia in Hijo(documento, "Referencias")?.Elements() ?? Enumerable.Empty<XElement>())
                Nueva("VentasReferencias", referencia, ("CedulaEmisor", p["CedulaEmisor"]), ("Clave", clave));
            Nueva("Ventas", documento, ("CedulaEmisor", p["CedulaEmisor"]), ("Usuario", usuario["Usuario"]), ("Clave", clave), ("TipoDocumento", tipo),
                ("FechaEmision", fecha), ("TotalVenta", venta), ("TotalDescuentos", descuentos), ("TotalImpuesto", impuestos),
                ("TotalComprobante", venta - descuentos + impuestos - Numero(documento, "TotalIVADevuelto")));
            Guardar();
            return clave;
        }

        /// <summary>Stores an order of a client of the issuer, with its lines; answers with its number.</summary>
        public string CargarPedido(Peticion p)
        {
            DataRow usuario = Autorizado(p);
            if (usuario == null)
                return NoAutorizado;
            XElement pedido = p.Elemento("Pedido");
            string numero = Hijo(pedido, "NumeroConsecutivo").Value;
            if (!EsCliente(p, Hijo(pedido, "CodigoCliente")?.Value))
                return "Error: El cliente no existe";
            if (Filas(almacen.Tables["Pedidos"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && r["Usuario"].Equals(usuario["Usuario"])
                && (string)r["NumeroConsecutivo"] == numero).Length == 0)
            {
                var clave = new (string, object)[] { ("CedulaEmisor", p["CedulaEmisor"]), ("Usuario", usuario["Usuario"]) };
                Nueva("Pedidos", pedido, clave);
                foreach (XElement linea in Hijo(pedido, "Detalle")?.Elements() ?? Enumerable.Empty<XElement>())
                    Nueva("PedidosLineas", linea, clave.Concat(new (string, object)[] { ("NumeroConsecutivo", numero) }).ToArray());
                Guardar();
            }
            return numero;
        }

        private bool EsCliente(Peticion p, string codigo) =>
            Filas(almacen.Tables["Clientes"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && r["CodigoCliente"].Equals(codigo)).Length > 0;

        /// <summary>
        /// Stores a receipt of a client of the issuer and lowers the balance of each credit document it pays; answers with
        /// its number.
        /// </summary>
        public string CargarRecibo(Peticion p)
        {
            DataRow usuario = Autorizado(p);
            if (usuario == null)
                return NoAutorizado;
            XElement recibo = p.Elemento("Recibo");
            string numero = Hijo(recibo, "NumeroConsecutivo").Value;
            string cliente = Hijo(recibo, "CodigoCliente")?.Value;
            if (!EsCliente(p, cliente))
                return "Error: El cliente no existe";
            if (Filas(almacen.Tables["Recibos"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && r["Usuario"].Equals(usuario["Usuario"])
                && (string)r["NumeroConsecutivo"] == numero).Length == 0)
            {
                var clave = new (string, object)[] { ("CedulaEmisor", p["CedulaEmisor"]), ("Usuario", usuario["Usuario"]) };
                Nueva("Recibos", recibo, clave);
                foreach (XElement detalle in Hijo(recibo, "Detalle")?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    Nueva("RecibosDetalle", detalle, clave.Concat(new (string, object)[] { ("NumeroConsecutivo", numero) }).ToArray());
                    foreach (DataRow documento in Filas(almacen.Tables["CreditoPendiente"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"]
                        && r["CodigoCliente"].Equals(cliente) && r["NumeroInterno"].Equals(Hijo(detalle, "NumeroReferencia")?.Value)))
                        documento["SaldoPendiente"] = (decimal)documento["SaldoPendiente"] - (decimal)Numero(detalle, "Monto");
                }
                Guardar();
            }
            return numero;
        }

        /// <summary>The issuer when its access key matches; otherwise null.</summary>
        private DataRow EmisorConClave(Peticion p, string cedula = null) =>
            Filas(almacen.Tables["Emisores"], r => (string)r["CedulaEmisor"] == (cedula ?? p["CedulaEmisor"]) && (string)r["ClaveAcceso"] == p["ClaveAcceso"]).FirstOrDefault();

        /// <summary>
        /// Adds the issuer's product with a price of every price type, or updates it and all its
        /// prices, so the next product and price download brings it.
        /// </summary>
        public string CargarProductosWeb(Peticion p)
        {
            if (EmisorConClave(p) == null)
                return "Error: Clave de acceso incorrecta";
            XElement producto = p.Elemento("Producto");
            string codigo = Hijo(producto, "CodigoArticulo")?.Value;
            if (string.IsNullOrEmpty(codigo))
                return "Error: El código del producto esta en blanco";
            DataRow fila = Filas(almacen.Tables["Productos"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (string)r["CodigoArticulo"] == codigo).FirstOrDefault();
            bool nuevo = fila == null;
            if (nuevo)
            {
                fila = Nueva("Productos", producto, ("CedulaEmisor", p["CedulaEmisor"]), ("CodigoMoneda", "CRC"), ("PorcentajeImpuestoOtro", 0m),
                    ("PorcentajeDescuentoMax", 0), ("Existencia", 0m), ("UnidadVenta", 1m), ("UnidadCompra", 1m));
                foreach (string tipo in Filas(almacen.Tables["Precios"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"]).Select(r => (string)r["CodigoTipoPrecio"]).Distinct().ToList())
                    almacen.Tables["Precios"].Rows.Add(p["CedulaEmisor"], codigo, tipo, 0m, 0);
            }
            fila["DetalleArticulo"] = Hijo(producto, "DetalleArticulo")?.Value ?? "";
            fila["EsServicio"] = Hijo(producto, "EsServicio")?.Value == "1";
            fila["PrecioUnitario"] = (decimal)Numero(producto, "PrecioUnitario");
            fila["PorcentajeImpuestoVenta"] = (decimal)Numero(producto, "PorcentajeImpuesto");
            fila["CodigoCatalogo"] = Hijo(producto, "CodigoCatalogo")?.Value ?? "";
            fila["DescripcionCatalogo"] = Filas(almacen.Tables["Cabys"], r => r["CodigoCatalogo"].Equals(fila["CodigoCatalogo"]))
                .Select(r => (string)r["DescripcionCatalogo"]).FirstOrDefault() ?? "";
            foreach (DataRow precio in Filas(almacen.Tables["Precios"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (string)r["CodigoArticulo"] == codigo))
                precio["PrecioUnitario"] = fila["PrecioUnitario"];
            Guardar();
            return nuevo ? "Producto agregado correctamente" : "Producto actualizado correctamente";
        }

        /// <summary>
        /// The CABYS entries whose description holds the text or whose code starts with it,
        /// within the category code when one is given.
        /// </summary>
        public DataSet ListaCatalogoCabys(Peticion p)
        {
            DataTable cabys = almacen.Tables["Cabys"];
            DataTable respuesta = cabys.Clone();
            string texto = (p["texto_busca"] ?? "").Trim().ToLowerInvariant();
            string categoria = p["cod_categoria_busca"] ?? "";
            if (EmisorConClave(p) != null)
                foreach (DataRow fila in Filas(cabys, r => ((string)r["CodigoCatalogo"]).StartsWith(categoria)
                    && (((string)r["DescripcionCatalogo"]).ToLowerInvariant().Contains(texto) || ((string)r["CodigoCatalogo"]).StartsWith(texto))))
                    respuesta.ImportRow(fila);
            return Respuesta(respuesta);
        }

        /// <summary>
        /// A person's or company's data by identification, from the register and the issuer's
        /// clients, as the client reads it (elements in http://tempuri.org/). Unknown: only
        /// MensajeError.
        /// </summary>
        public XElement[] ConsultaCliente(Peticion p)
        {
            XNamespace ns = "http://tempuri.org/";
            if (EmisorConClave(p) == null)
                return new[] { new XElement(ns + "MensajeError", "Error: Clave de acceso incorrecta") };
            string cedula = (p["CedulaCliente"] ?? "").Trim();
            DataRow persona = Filas(almacen.Tables["Personas"], r => (string)r["CedulaCliente"] == cedula).FirstOrDefault();
            DataRow cliente = Filas(almacen.Tables["Clientes"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && (string)r["CedulaCliente"] == cedula).FirstOrDefault();
            if (persona == null && cliente == null)
                return new[] { new XElement(ns + "MensajeError", "No se encontró la identificación " + cedula) };
            DataRow fila = persona ?? cliente;
            return new[] { "NombreCliente", "CedulaCliente", "TipoCedulaCliente", "ClienteExtranjero", "ProvinciaCliente", "CantonCliente",
                "DistritoCliente", "BarrioCliente", "OtrasSeñasCliente", "TelefonoCliente", "CodigoPaisCliente", "CorreoElectronicoCliente" }
                .Select(n => new XElement(ns + n, fila.Table.Columns.Contains(n) ? fila[n] : fila["DireccionCliente"]))
                .Select(e => { if (e.Name.LocalName == "ClienteExtranjero") e.Value = e.Value.ToLowerInvariant(); return e; })
                .ToArray();
        }

        /// <summary>
        /// One level of locations: provinces, a province's cantons, a canton's districts or a
        /// district's neighbourhoods, as Codigo and Descripcion.
        /// </summary>
        public DataSet ConsultaUbicaciones(Peticion p)
        {
            DataTable respuesta = new DataTable();
            respuesta.Columns.Add("Codigo");
            respuesta.Columns.Add("Descripcion");
            string provincia = p["Provincia"] ?? "", canton = p["Canton"] ?? "", distrito = p["Distrito"] ?? "";
            if (Autorizado(p) != null)
                foreach (DataRow fila in Filas(almacen.Tables["Ubicaciones"], r =>
                    provincia == "" ? (string)r["Canton"] == ""
                    : canton == "" ? (string)r["Provincia"] == provincia && (string)r["Canton"] != "" && (string)r["Distrito"] == ""
                    : distrito == "" ? (string)r["Provincia"] == provincia && (string)r["Canton"] == canton && (string)r["Distrito"] != "" && (string)r["Barrio"] == ""
                    : (string)r["Provincia"] == provincia && (string)r["Canton"] == canton && (string)r["Distrito"] == distrito && (string)r["Barrio"] != ""))
                {
                    string codigo = provincia == "" ? "Provincia" : canton == "" ? "Canton" : distrito == "" ? "Distrito" : "Barrio";
                    respuesta.Rows.Add(fila[codigo], fila["Descripcion"]);
                }
            return Respuesta(respuesta);
        }

        /// <summary>The PDF of a sale of the issuer by its key, in base64.</summary>
        public string ConsultarPDFbase64(Peticion p) => PdfDocumento(p, p["ClaveDocumento"], false);

        /// <summary>The PDF of a quote by its consecutive number (or the phone's own number), in base64.</summary>
        public string ConsultarProformaPDFbase64(Peticion p) => PdfDocumento(p, p["Consecutivo"], true);

        private string PdfDocumento(Peticion p, string clave, bool proforma)
        {
            if (EmisorConClave(p) == null)
                return "Error: Clave de acceso incorrecta";
            DataRow venta = Documento(p["CedulaEmisor"], clave, proforma);
            if (venta == null)
                return "Error: No existe el documento " + clave;
            DataRow emisor = Emisor(p["CedulaEmisor"]);
            string Monto(object valor) => ((double)valor).ToString("#,##0.00", CultureInfo.InvariantCulture);
            var lineas = new List<string>
            {
                (string)emisor["NombreEmisor"], "Cédula: " + emisor["CedulaEmisor"] + "   Tel: " + emisor["TelefonoEmisor"], (string)emisor["CorreoElectronicoEmisor"], "",
                proforma ? "Proforma" : (string)venta["TipoDocumento"] == "04" ? "Tiquete electrónico" : "Factura electrónica",
                (proforma ? "Consecutivo: " : "Clave: ") + venta["Clave"], "No: " + venta["NumeroInterno"],
                "Fecha: " + ((DateTime)venta["FechaEmision"]).ToString("dd/MM/yyyy HH:mm"), "",
                "Cliente: " + venta["NombreCliente"], "Identificación: " + venta["CedulaCliente"], "Correo: " + venta["CorreoElectronicoCliente"], "",
                "Línea  Código  Descripción  Cantidad x Precio  Total",
            };
            foreach (DataRow linea in Filas(almacen.Tables["VentasLineas"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"] && r["Clave"].Equals(venta["Clave"])).OrderBy(r => r["Linea"]))
                lineas.Add(linea["Linea"] + "  " + linea["CodigoArticulo"] + "  " + linea["DetalleArticulo"] + "  " + linea["Cantidad"] + " x " + Monto(linea["PrecioUnitario"]) + "  " + Monto(linea["MontoTotalLinea"]));
            lineas.AddRange(new[] { "", "Subtotal: " + Monto(venta["TotalVenta"]), "Descuentos: " + Monto(venta["TotalDescuentos"]),
                "Impuestos: " + Monto(venta["TotalImpuesto"]), "Total: " + Monto(venta["TotalComprobante"]) });
            return Convert.ToBase64String(Pdf.DeTexto(lineas));
        }

        /// <summary>A stored sale (or quote) of the issuer by its key; a quote also by the phone's number.</summary>
        private DataRow Documento(string cedula, string clave, bool proforma) =>
            Filas(almacen.Tables["Ventas"], r => (string)r["CedulaEmisor"] == cedula && ((string)r["TipoDocumento"] == "PR") == proforma
                && ((string)r["Clave"] == clave || proforma && r["NumeroInterno"].Equals(clave))).FirstOrDefault();

        /// <summary>Deletes a quote of the issuer with its lines, taxes and references.</summary>
        public string EliminarProforma(Peticion p)
        {
            if (Autorizado(p) == null)
                return NoAutorizado;
            DataRow proforma = Documento(p["CedulaEmisor"], p["Consecutivo"], true);
            if (proforma == null)
                return "Error: No existe la proforma " + p["Consecutivo"];
            BorrarDocumento(p["CedulaEmisor"], proforma);
            Guardar();
            return "Proforma eliminada correctamente";
        }

        private void BorrarDocumento(string cedula, DataRow documento)
        {
            foreach (string tabla in new[] { "VentasLineas", "VentasImpuestos", "VentasReferencias" })
                foreach (DataRow fila in Filas(almacen.Tables[tabla], r => (string)r["CedulaEmisor"] == cedula && r["Clave"].Equals(documento["Clave"])))
                    fila.Delete();
            documento.Delete();
            almacen.AcceptChanges();
        }

        /// <summary>
        /// The amount authorised for a client's credit sale (the first not used), as text; "0"
        /// without one. Asked with MarcaUsado, the authorisation is marked used.
        /// </summary>
        public string ConsultaMontoAutorizacion(Peticion p)
        {
            if (Autorizado(p) == null)
                return NoAutorizado;
            DataRow autorizacion = Filas(almacen.Tables["Autorizaciones"], r => (string)r["CedulaEmisor"] == p["CedulaEmisor"]
                && r["CodigoCliente"].Equals(p["CodigoCliente"]) && !(bool)r["Usado"]).FirstOrDefault();
            if (autorizacion == null)
                return "0";
            if (XmlConvert.ToBoolean(p["MarcaUsado"] ?? "false"))
            {
                autorizacion["Usado"] = true;
                Guardar();
            }
            return ((double)autorizacion["Monto"]).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The purchases the issuer received between two dates (calendar days, both included;
        /// "yyyy/MM/dd"), optionally for an activity and a branch.
        /// </summary>
        public DataSet BuscarListaDocsCompras(Peticion p)
        {
            DateTime inicio = DateTime.ParseExact(p["FechaInicio"], "yyyy/MM/dd", CultureInfo.InvariantCulture);
            DateTime fin = DateTime.ParseExact(p["FechaFin"], "yyyy/MM/dd", CultureInfo.InvariantCulture);
            string actividad = p["ActEconomica"] ?? "", sucursal = p["SucursalFiltro"] ?? "";
            DataTable compras = almacen.Tables["Compras"];
            DataTable respuesta = compras.Clone();
            if (Autorizado(p) != null)
                foreach (DataRow compra in Filas(compras, r => (string)r["CedulaReceptor"] == p["CedulaEmisor"]
                    && ((DateTime)r["FechaEmision"]).Date >= inicio && ((DateTime)r["FechaEmision"]).Date <= fin
                    && (actividad == "" || r["CodigoActividad"].Equals(actividad)) && (sucursal == "" || r["Sucursal"].Equals(sucursal))))
                    respuesta.ImportRow(compra);
            return Respuesta(respuesta);
        }

        private DataRow Compra(string receptor, string clave) =>
            Filas(almacen.Tables["Compras"], r => (string)r["CedulaReceptor"] == receptor && (string)r["Clave"] == clave).FirstOrDefault();

        public DataSet BuscarListaDocsComprasDetalle(Peticion p)
        {
            DataTable lineas = almacen.Tables["ComprasLineas"];
            DataTable respuesta = lineas.Clone();
            if (Autorizado(p) != null && Compra(p["CedulaEmisor"], p["Clave"]) != null)
                foreach (DataRow linea in Filas(lineas, r => (string)r["Clave"] == p["Clave"]))
                    respuesta.ImportRow(linea);
            return Respuesta(respuesta);
        }

        public DataSet BuscarListaTipoCompras(Peticion p) =>
            Respuesta(Autorizado(p) != null ? almacen.Tables["TiposCompra"].Copy() : almacen.Tables["TiposCompra"].Clone());

        public DataSet BuscarListaSucursales(Peticion p) => Lista("Sucursales", p);

        /// <summary>
        /// Stores the classification of a purchase: "Clave•TipoCompra•CodigoActividad•CompraVerificada•Sucursal•TipoCompraActividad".
        /// </summary>
        public string ActualizarDocsCompras(Peticion p)
        {
            if (Autorizado(p) == null)
                return NoAutorizado;
            string[] campos = (p["Documento"] ?? "").Split('•');
            if (campos.Length != 6)
                return "Error: Formato del documento incorrecto";
            DataRow compra = Compra(p["CedulaEmisor"], campos[0]);
            if (compra == null)
                return "Error: No existe la compra " + campos[0];
            compra["TipoCompra"] = campos[1];
            compra["CodigoActividad"] = campos[2];
            compra["CompraVerificada"] = campos[3];
            compra["Sucursal"] = campos[4];
            compra["TipoCompraActividad"] = campos[5];
            Guardar();
            return "Compra actualizada correctamente";
        }

        /// <summary>Attaches an image or PDF ("jpg•base64" or "pdf•base64") to a purchase received.</summary>
        public string CargarCompraPDFbase64(Peticion p)
        {
            if (EmisorConClave(p, p["CedulaReceptor"]) == null)
                return "Error: Clave de acceso incorrecta";
            if (Compra(p["CedulaReceptor"], p["ClaveDocumento"]) == null)
                return "Error: No existe la compra " + p["ClaveDocumento"];
            string[] archivo = (p["StringBase64"] ?? "").Split('•');
            if (archivo.Length != 2 || (archivo[0] != "jpg" && archivo[0] != "pdf"))
                return "Error: El archivo debe ser jpg o pdf";
            try { Convert.FromBase64String(archivo[1]); }
            catch (FormatException) { return "Error: El archivo no está en base64"; }
            foreach (DataRow anterior in Filas(almacen.Tables["ComprasAdjuntos"], r => (string)r["Clave"] == p["ClaveDocumento"]))
                anterior.Delete();
            almacen.Tables["ComprasAdjuntos"].Rows.Add(p["ClaveDocumento"], archivo[0], archivo[1]);
            Guardar();
            return "Documento cargado correctamente";
        }

        /// <summary>
        /// The purchase's attached file as ".jpg•base64" or ".pdf•base64", or a PDF made from the
        /// purchase when it has none.
        /// </summary>
        public string ConsultarCompraPDFbase64(Peticion p)
        {
            if (EmisorConClave(p, p["CedulaReceptor"]) == null)
                return "Error•Clave de acceso incorrecta";
            DataRow compra = Compra(p["CedulaReceptor"], p["ClaveDocumento"]);
            if (compra == null)
                return "Error•No existe el documento " + p["ClaveDocumento"];
            DataRow adjunto = Filas(almacen.Tables["ComprasAdjuntos"], r => (string)r["Clave"] == p["ClaveDocumento"]).FirstOrDefault();
            if (adjunto != null)
                return "." + adjunto["Tipo"] + "•" + adjunto["Base64"];
            string Monto(object valor) => ((decimal)valor).ToString("#,##0.00", CultureInfo.InvariantCulture);
            var lineas = new List<string>
            {
                (string)compra["NombreEmisor"], "Identificación: " + compra["CedulaEmisor"] + "   Tel: " + compra["TelefonoEmisor"], "",
                "Compra recibida", "Clave: " + compra["Clave"], "Consecutivo: " + compra["NumeroConsecutivo"],
                "Fecha: " + ((DateTime)compra["FechaEmision"]).ToString("dd/MM/yyyy HH:mm"), "Receptor: " + compra["CedulaReceptor"], "",
                "Línea  Código  Descripción  Cantidad x Precio  Total",
            };
            foreach (DataRow linea in Filas(almacen.Tables["ComprasLineas"], r => (string)r["Clave"] == (string)compra["Clave"]).OrderBy(r => r["Linea"]))
                lineas.Add(linea["Linea"] + "  " + linea["CodigoArticulo"] + "  " + linea["DetalleArticulo"] + "  " + linea["Cantidad"] + " x " + Monto(linea["PrecioUnitario"]) + "  " + Monto(linea["MontoTotalLinea"]));
            lineas.AddRange(new[] { "", "Impuestos: " + Monto(compra["ImpuestoVentas"]), "Total: " + Monto(compra["Total_Debito"]) });
            return ".pdf•" + Convert.ToBase64String(Pdf.DeTexto(lineas));
        }

        /// <summary>
        /// Stores a purchase typed by hand: the supplier comes in the document's client fields.
        /// Answers with its key.
        /// </summary>
        public string CargarCompra(Peticion p)
        {
            if (Autorizado(p, p["CedulaReceptor"]) == null)
                return NoAutorizado;
            XElement documento = p.Elemento("Documento");
            XElement[] lineas = Hijo(documento, "Lineas")?.Elements().ToArray() ?? new XElement[0];
            if (lineas.Length == 0)
                return "Error: El documento no tiene líneas";
            string proveedor = Hijo(documento, "CedulaCliente")?.Value ?? "";
            if (proveedor == "")
                return "Error: La compra no tiene proveedor";
            DateTime fecha = (DateTime)Valor(typeof(DateTime), Hijo(documento, "FechaDocumento").Value);
            long consecutivo = Filas(almacen.Tables["Compras"], r => (string)r["CedulaReceptor"] == p["CedulaReceptor"] && (string)r["TipoDocumento"] == "08").Length + 1;
            string numero = "00100001" + "08" + consecutivo.ToString("D10");
            string clave = "506" + fecha.ToString("ddMMyy") + proveedor.PadLeft(12, '0') + numero + "1" + new Random().Next(10000000, 99999999);
            decimal impuestos = 0, total = 0, descuentos = 0;
            foreach (XElement linea in lineas)
            {
                decimal montoTotal = (decimal)(Numero(linea, "Cantidad") * Numero(linea, "PrecioUnitario"));
                decimal montoDescuento = Math.Round(montoTotal * (decimal)Numero(linea, "PorcentajeDescuento") / 100, 2);
                decimal montoImpuesto = Hijo(linea, "Impuestos")?.Elements().Sum(i => (decimal)Numero(i, "MontoImpuesto"))
                    ?? Math.Round((montoTotal - montoDescuento) * (decimal)Numero(linea, "PorcentajeImpuesto") / 100, 2);
                Nueva("ComprasLineas", linea, ("Clave", clave), ("MontoTotal", montoTotal), ("MontoDescuento", montoDescuento), ("MontoOtroImpuesto", 0m),
                    ("MontoImpuesto", montoImpuesto), ("MontoTotalLinea", montoTotal - montoDescuento + montoImpuesto), ("UnidadMedida", "Unid"),
                    ("EsServicio", Hijo(linea, "EsServicio")?.Value == "1" ? 1 : 0));
                impuestos += montoImpuesto;
                descuentos += montoDescuento;
                total += montoTotal - montoDescuento + montoImpuesto;
            }
            almacen.Tables["Compras"].Rows.Add(clave, p["CedulaReceptor"], "08", Hijo(documento, "Sucursal")?.Value ?? "", Hijo(documento, "CodigoActividad")?.Value ?? "",
                "No", "aceptado", "Compra", numero, DateTime.Now, fecha, proveedor, Hijo(documento, "NombreCliente")?.Value ?? "",
                Hijo(documento, "TelefonoCliente")?.Value ?? "", Hijo(documento, "CorreoElectronicoCliente")?.Value ?? "", Hijo(documento, "CodigoMoneda")?.Value ?? "CRC",
                descuentos, 0m, impuestos, total, 0m, "", "", "", "", "", "", "", "");
            Guardar();
            return clave;
        }
    }
}
