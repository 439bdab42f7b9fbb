/*
 * Exposes the remote BrariTor web service to the shared app code through the IWS interface,
 * registered with Xamarin.Forms' DependencyService by the assembly attribute below. Each public
 * method makes one synchronous call on a single proxy instance of WS_BrariTor.Service, passing the
 * caller's credentials and filters through unchanged and returning the service's string, DataSet
 * or double as is. Methods that send documents, orders, receipts or products first copy the app's
 * model objects into the proxy's own types through the private To* mappers. ConsultaCliente does
 * the reverse and copies a proxy result into a TClientes. The constructor may redirect the proxy's
 * URL, and that choice then holds for every call made through this instance.
 */
using System;
using Xamarin.Forms;
using BrariTor.Models;
using BrariTor.Droid;
using System.Data;

[assembly: Dependency(typeof(WSdroid))]

namespace BrariTor.Droid
{
	/// <summary>
	/// Adapter between IWS and the proxy. There is no try/catch here, so any exception raised by a
	/// proxy call or a mapper (network, SOAP fault, null input) reaches the caller of the IWS
	/// method unchanged.
	/// </summary>
	class WSdroid : IWS
	{
		//Instancia del servicio web que esta en Visual Studio
		private WS_BrariTor.Service WS_App = new WS_BrariTor.Service();

		/// <summary>
		/// Runs once per WSdroid instance, before any service call. When the variable is absent the
		/// proxy keeps the default URL it was built with.
		/// </summary>
		public WSdroid()
		{
			// La dirección del servicio web se toma de la variable de entorno BRARITOR_WS_URL
			// cuando está definida.
			string url = Environment.GetEnvironmentVariable("BRARITOR_WS_URL");
			// Both null (variable not defined) and an empty value skip the override, so setting
			// BRARITOR_WS_URL to an empty string does not clear the proxy's URL.
			if (!string.IsNullOrEmpty(url))
			{
				// Every later call on WS_App, from any method in this class, goes to this address.
				// Changing the variable after construction has no effect on an existing instance.
				WS_App.Url = url;
			}
		}

		#region Iws

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarVenta" *********************************/
        /*******************************************************************************/
        public string CargarVenta(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento documento)
        {
            string msj = "";
            WS_BrariTor.claseDocumento doc = new WS_BrariTor.claseDocumento();
            doc = ToDoc(documento);
            // The proxy object is sent together with the credentials, and the service's reply
            // string is returned to the caller without being inspected or parsed.
            msj = WS_App.CargarVenta(Usuario, Contrasenna, CedulaEmisor, doc);
            return msj;
        }


		/****************************************************************************/
		/*******Descripción: Método que se utiliza para consumir el metodo 
		 * ************************** "CargarPedido" *********************************/
		/****************************************************************************/
		public string CargarPedido(string Usuario, string Contrasenna, string CedulaEmisor, clasePedido pedido)
		{
			string msj = "";
			WS_BrariTor.clasePedido doc = new WS_BrariTor.clasePedido();
			// ToPedido copies the header and the Detalle array into the proxy's clasePedido. A
			// pedido with null Detalle throws while mapping, so callers must pass at least an
			// empty array.
			doc = ToPedido(pedido);
			msj = WS_App.CargarPedido(Usuario, Contrasenna, CedulaEmisor, doc);
			return msj;
		}

        /****************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarProforma" *********************************/
        /****************************************************************************/
        public string CargarProforma(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento pedido)
        {
            string msj = "";
            WS_BrariTor.claseDocumento doc = new WS_BrariTor.claseDocumento();
            doc = ToDoc(pedido);
            msj = WS_App.CargarProforma(Usuario, Contrasenna, CedulaEmisor, doc);
            return msj;
        }

        /****************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarRecibo" *********************************/
        /****************************************************************************/
        public string CargarRecibo(string Usuario, string Contrasenna, string CedulaEmisor, claseRecibo recibo)
		{
			string msj = "";
			
			WS_BrariTor.claseRecibo doc = new WS_BrariTor.claseRecibo();
			// ToRecibo maps the receipt header and each Detalle row. As with orders, Detalle must
			// not be null.
			doc = ToRecibo(recibo);
			msj = WS_App.CargarRecibo(Usuario, Contrasenna, CedulaEmisor, doc);
			return msj;
		}


        /****************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarCompra" *********************************/
        /****************************************************************************/
        public string CargarCompra(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento documento)
        {
            string msj = "";
            WS_BrariTor.claseDocumento doc = new WS_BrariTor.claseDocumento();
            // Same mapping as CargarVenta and CargarProforma, sent to the purchase operation
            // instead.
            doc = ToDoc(documento);
            msj = WS_App.CargarCompra(Usuario, Contrasenna, CedulaEmisor, doc);
            return msj;
        }

  

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "VerificaAccesoAppOS" *********************************/
        /*******************************************************************************/
        public DataSet VerificaAccesoAppOS(string Usuario, string Contrasenna, string OsApp)
        {
            DataSet ds = new DataSet();
            // OsApp is forwarded as a plain string. The DataSet comes straight from the service,
            // and this method applies no check of its own on whether access was granted.
            ds = WS_App.VerificaAccesoAppOS(Usuario, Contrasenna, OsApp);
            return ds;
        }

        /// <summary>
        /// This is the only call that takes no credentials, so it can be used to test whether the
        /// configured URL answers before any login.
        /// </summary>
        public string VerificaEstadoWS()
        {
            string msj = "";
            msj = WS_App.VerificaEstadoWS();
            return msj;
        }

        #region Métodos del servicio web
        #region " Métodos de la lista de clientes "
        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "Buscar listas clientes" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaClientes(string Usuario, string Contrasenna, string CedulaEmisor)
		{
			DataSet ds = new DataSet();
			// Users, passwords and the issuer ID are passed in the order the proxy expects: user,
			// password, issuer.
			ds = WS_App.BuscarListaClientes(Usuario, Contrasenna, CedulaEmisor);
			return ds;
		}
        #endregion

        #region " Métodos de la lista de artículos "

        /// <summary>
        /// Products, prices and stock levels (this method and the next two) are fetched as three
        /// separate DataSets from three remote calls with the same credential triple. Any joining
        /// of them happens in the calling code.
        /// </summary>
        public DataSet BuscarListaProductos(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            DataSet ds = new DataSet();
            ds = WS_App.BuscarListaProductos(Usuario, Contrasenna, CedulaEmisor);

            return ds;
        }

		/// <summary>
		/// Same credential triple as the product list, and the result is returned without any
		/// merging.
		/// </summary>
		public DataSet BuscarListaPrecios(string Usuario, string Contrasenna, string CedulaEmisor)
		{
			DataSet ds = new DataSet();
			ds = WS_App.BuscarListaPrecios(Usuario, Contrasenna, CedulaEmisor);

			return ds;
		}

		/// <summary>
		/// Stock levels come back as a separate DataSet from the product and price lists.
		/// </summary>
		public DataSet BuscarListaExistencias(string Usuario, string Contrasenna, string CedulaEmisor)
		{
			DataSet ds = new DataSet();
			ds = WS_App.BuscarListaExistencias(Usuario, Contrasenna, CedulaEmisor);

			return ds;
		}
        #endregion

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
        * ************************** "Consultar Cliente" *********************************/
        /*******************************************************************************/
        public TClientes ConsultaCliente(string CedulaEmisor, string ClaveAcceso, string CedulaCliente)
        {
            WS_BrariTor.claseCliente1 claseCliente = new WS_BrariTor.claseCliente1();
            // Unlike the list methods, this call takes the issuer ID and an access key instead of
            // user and password, and the issuer comes first. The proxy returns its own
            // claseCliente1 type, which is then copied field by field.
            claseCliente = WS_App.ConsultaCliente(CedulaEmisor, ClaveAcceso, CedulaCliente);
            // The result is a new TClientes built from the proxy object, so later changes to it do
            // not touch the proxy result. Fields that are not assigned below keep the TClientes
            // defaults.
            TClientes cliente = new TClientes();
            cliente.CedulaCliente = claseCliente.CedulaCliente;
            cliente.NombreCliente = claseCliente.NombreCliente;
            cliente.TipoCedulaCliente = claseCliente.TipoCedulaCliente;
            // The proxy value is passed through Convert.ToBoolean rather than assigned directly.
            // For a string, "True" or "false" parse in any letter case, a null string gives false,
            // and any other text throws FormatException.
            cliente.ClienteExtranjero = Convert.ToBoolean(claseCliente.ClienteExtranjero);
            cliente.ProvinciaCliente = claseCliente.ProvinciaCliente;
            cliente.CantonCliente = claseCliente.CantonCliente;
            cliente.DistritoCliente = claseCliente.DistritoCliente;
            cliente.BarrioCliente = claseCliente.BarrioCliente;
            // The proxy's OtrasSeñasCliente (free-text address details) is stored in
            // DireccionCliente. Search for this pairing when renaming address fields on either
            // side.
            cliente.DireccionCliente = claseCliente.OtrasSeñasCliente;
            cliente.TelefonoCliente = claseCliente.TelefonoCliente;
            cliente.CodigoPaisCliente = claseCliente.CodigoPaisCliente;
            cliente.CorreoElectronicoCliente = claseCliente.CorreoElectronicoCliente;
            return cliente;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "BuscarListaDocsCreditoPendiente" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaDocsCreditoPendiente(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            DataSet ds = new DataSet();
            // Returns the pending credit documents for the issuer exactly as the service builds
            // the DataSet.
            ds = WS_App.BuscarListaDocsCreditoPendiente(Usuario, Contrasenna, CedulaEmisor);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "BuscarListaDocsXUsuario" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaDocsXUsuario(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            DataSet ds = new DataSet();
            // Documents are listed per the user given in the first argument. No filtering happens
            // here.
            ds = WS_App.BuscarListaDocsXUsuario(Usuario, Contrasenna, CedulaEmisor);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "BuscarListaDetalleTipo" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaDetalleTipo(string CedulaEmisor, string ClaveNumerica, string Usuario, string Tabla)
        {
            DataSet ds = new DataSet();
            // Argument order here is issuer, numeric key, user, table, which differs from the
            // user-first order of most other methods. Tabla selects which detail list the service
            // returns and is passed through as given.
            ds = WS_App.BuscarListaDetalleTipo(CedulaEmisor, ClaveNumerica, Usuario, Tabla);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
        * ************************** "BuscarListaDocsCompras" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaDocsCompras(string Usuario, string Contrasenna, string CedulaEmisor, string FechaInicio, string FechaFin, string ActEconomica, string SucursalFiltro)
        {
            DataSet ds = new DataSet();
            // Dates, economic activity and branch filter are all forwarded as strings. Their
            // format is whatever the service accepts, because nothing is parsed or validated here.
            ds = WS_App.BuscarListaDocsCompras(Usuario, Contrasenna, CedulaEmisor, FechaInicio, FechaFin, ActEconomica, SucursalFiltro);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
        * ************************** "BuscarListaDocsComprasDetalle" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaDocsComprasDetalle(string Usuario, string Contrasenna, string CedulaEmisor, string Clave)
        {
            DataSet ds = new DataSet();
            // Clave identifies one purchase document whose detail rows are requested.
            ds = WS_App.BuscarListaDocsComprasDetalle(Usuario, Contrasenna, CedulaEmisor,Clave);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "BuscarListaTipoCompras" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaTipoCompras(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            DataSet ds = new DataSet();
            // Returns the purchase type list as the service builds it.
            ds = WS_App.BuscarListaTipoCompras(Usuario, Contrasenna, CedulaEmisor);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "BuscarListaSucursales" *********************************/
        /*******************************************************************************/
        public DataSet BuscarListaSucursales(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            DataSet ds = new DataSet();
            // Returns the issuer's branch list, whose values callers can pass as SucursalFiltro to
            // BuscarListaDocsCompras.
            ds = WS_App.BuscarListaSucursales(Usuario, Contrasenna, CedulaEmisor);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "ActualizarDocsCompras" *********************************/
        /*******************************************************************************/
        public string ActualizarDocsCompras(string Usuario, string Contrasenna, string CedulaEmisor, string documento)
        {
            string msj = "";
            // The purchase update is sent as a single string in documento rather than as a mapped
            // object, so its content and encoding are up to the caller.
            msj = WS_App.ActualizarDocsCompras(Usuario, Contrasenna, CedulaEmisor, documento);
            return msj;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "ConsultarPDFbase64" *********************************/
        /*******************************************************************************/
        public string ConsultarPDFbase64(string CedulaEmisor, string ClaveAcceso, string ClaveDocumento)
        {
            string msj = "";
            // The reply is a string named as Base64 PDF content. It is returned without decoding,
            // so the caller must turn it into bytes.
            msj = WS_App.ConsultarPDFbase64(CedulaEmisor, ClaveAcceso , ClaveDocumento);
            return msj;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
        * ************************** "ConsultarProformaPDFbase64" *********************************/
        /*******************************************************************************/
        public string ConsultarProformaPDFbase64(string CedulaEmisor, string ClaveAcceso, string Consecutivo)
        {
            string msj = "";
            // Proforma PDFs are looked up by consecutive number rather than by document key.
            msj = WS_App.ConsultarProformaPDFbase64(CedulaEmisor, ClaveAcceso, Consecutivo);
            return msj;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "ConsultarCompraPDFbase64" *********************************/
        /*******************************************************************************/
        public string ConsultarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento)
        {
            string msj = "";
            // For purchases the first argument is the receiver's ID, since the document belongs to
            // the receiving party.
            msj = WS_App.ConsultarCompraPDFbase64(CedulaReceptor, ClaveAcceso, ClaveDocumento);
            return msj;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarCompraPDFbase64" *********************************/
        /*******************************************************************************/
        public string CargarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, string StringBase64)
        {
            string msj = "";
            // Uploads caller-encoded Base64 text for the given purchase key. No size or format
            // check happens before the call.
            msj = WS_App.CargarCompraPDFbase64(CedulaReceptor, ClaveAcceso, ClaveDocumento, StringBase64);
            return msj;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
       * ************************** "ConsultaMontoAutorizacion" *********************************/
        /*******************************************************************************/
        public string ConsultaMontoAutorizacion(string Usuario, string Contrasenna, string CedulaEmisor, string CodigoCliente, bool MarcaUsado)
        {
            string msj = "";
            // MarcaUsado is forwarded as a flag on the remote call. Whether the service records
            // anything when it is true is decided remotely, not here.
            msj = WS_App.ConsultaMontoAutorizacion(Usuario, Contrasenna, CedulaEmisor, CodigoCliente, MarcaUsado);
            return msj;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
        * ************************** "ConsultaTipoCambio" *********************************/
        /*******************************************************************************/
        public double ConsultaTipoCambio(string Usuario, string Contrasenna, string CedulaEmisor)
        {
            double TCUsd = 0;
            // Returns the service's double unchanged. The 0 initial value is replaced by the
            // call's result before the return.
            TCUsd = WS_App.ConsultaTipoCambio(Usuario, Contrasenna, CedulaEmisor);
            return TCUsd;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "ConsultaUbicaciones" *********************************/
        /*******************************************************************************/
        public DataSet ConsultaUbicaciones(string Usuario, string Contrasenna, string CedulaEmisor, string Provincia,string Canton,string Distrito)
        {
            DataSet ds = new DataSet();
            // Province, canton and district are passed together so the service can narrow the
            // location list. The caller decides which of them to fill.
            ds = WS_App.ConsultaUbicaciones(Usuario, Contrasenna, CedulaEmisor,Provincia, Canton, Distrito);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "ListaCatalogoCabys" *********************************/
        /*******************************************************************************/
        public DataSet ListaCatalogoCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_busca, string texto_busca)
        {
            DataSet ds = new DataSet();
            // Searches the CABYS catalog by category and free text. All search values are
            // forwarded as given.
            ds = WS_App.ListaCatalogoCabys(CedulaEmisor, ClaveAcceso, categoria_buscar, cod_categoria_busca, texto_busca);
            return ds;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "ListaCategoriasCabys" *********************************/
        /*******************************************************************************/
        public DataSet ListaCategoriasCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_anterior)
        {
            DataSet ds = new DataSet();
            // cod_categoria_anterior carries the parent category code, so callers can browse the
            // catalog one level at a time.
            ds = WS_App.ListaCategoriasCabys(CedulaEmisor, ClaveAcceso, categoria_buscar, cod_categoria_anterior);
            return ds;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "CargarProductosWeb" *********************************/
        /*******************************************************************************/
        public string CargarProductosWeb(string CedulaEmisor, string ClaveAcceso, claseProductoWeb producto)
        {
            string msj= "";
            WS_BrariTor.claseProductoWeb product = new WS_BrariTor.claseProductoWeb();
            // ToProductoWeb copies seven product fields into the proxy type. A null producto
            // throws inside the mapper.
            product = ToProductoWeb(producto);
            msj = WS_App.CargarProductosWeb(CedulaEmisor, ClaveAcceso, product);
            return msj;
        }

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
     * ************************** "ActualizarContrasenna" *********************************/
        /*******************************************************************************/
        public string ActualizarContrasenna(string Usuario, string Contrasenna, string CedulaEmisor, string ContrasennaNueva)
        {
            string msj = "";
            // The current password is sent along with the new one. The service's reply string
            // carries the outcome and is returned without interpretation.
            msj = WS_App.ActualizarContrasenna(Usuario, Contrasenna, CedulaEmisor, ContrasennaNueva);
            return msj;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para consumir el metodo 
         * ************************** "EliminarProforma" *********************************/
        /*******************************************************************************/
        public string EliminarProforma(string Usuario, string Contrasenna, string CedulaEmisor, string Consecutivo)
        {
            string msj = "";
            // Deletes a proforma identified by its consecutive number and returns the service's
            // message.
            msj = WS_App.EliminarProforma(Usuario, Contrasenna, CedulaEmisor, Consecutivo);
            return msj;
        }
        #endregion
        #region Métodos para mapear objetos

        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para para mapear los 
        * objetos del documento "claseDocumento" *********************************/
        /*******************************************************************************/
        private WS_BrariTor.claseDocumento ToDoc(claseDocumento documento)
		{
			// Header fields are copied one to one. Both model and proxy share the field name
			// OtrasSeñasCliente, so no renaming happens for documents, unlike in ConsultaCliente.
			WS_BrariTor.claseDocumento doc = new WS_BrariTor.claseDocumento();
			doc.ClaveAcceso = documento.ClaveAcceso;
			doc.NumeroInterno = documento.NumeroInterno;
			doc.CedulaEmisor = documento.CedulaEmisor;
			doc.TipoDocumento = documento.TipoDocumento;
			doc.FechaDocumento = documento.FechaDocumento;
			doc.EsContingencia = documento.EsContingencia;
			doc.NombreCliente = documento.NombreCliente;
			doc.CedulaCliente = documento.CedulaCliente;
			doc.TipoCedulaCliente = documento.TipoCedulaCliente;
			doc.ClienteExtranjero = documento.ClienteExtranjero;
			doc.ProvinciaCliente = documento.ProvinciaCliente;
			doc.CantonCliente = documento.CantonCliente;
			doc.DistritoCliente = documento.DistritoCliente;
			doc.BarrioCliente = documento.BarrioCliente;
			doc.OtrasSeñasCliente = documento.OtrasSeñasCliente;
			doc.TelefonoCliente = documento.TelefonoCliente;
			doc.CodigoPaisCliente = documento.CodigoPaisCliente;
			doc.CorreoElectronicoCliente = documento.CorreoElectronicoCliente;
			doc.CondicionVenta = documento.CondicionVenta;
			doc.PlazoCredito = documento.PlazoCredito;
			doc.MedioPago = documento.MedioPago;
			doc.MedioPago2 = documento.MedioPago2;
			doc.CodigoMoneda = documento.CodigoMoneda;
			doc.TipoCambio = documento.TipoCambio;
			doc.Observacion = documento.Observacion;
			doc.Sucursal = documento.Sucursal;
			doc.Terminal = documento.Terminal;
			doc.Adicional1 = documento.Adicional1;
			doc.Adicional2 = documento.Adicional2;
			doc.Adicional3 = documento.Adicional3;
			doc.Adicional4 = documento.Adicional4;
			doc.Adicional5 = documento.Adicional5;
			doc.Adicional6 = documento.Adicional6;
			doc.Adicional7 = documento.Adicional7;
			doc.Adicional8 = documento.Adicional8;
			doc.Adicional9 = documento.Adicional9;
			doc.Adicional10 = documento.Adicional10;
            doc.PdfAdicionalBase64 = documento.PdfAdicionalBase64;
			doc.Usuario = documento.Usuario;
			doc.CodigoActividad = documento.CodigoActividad;
            doc.CopiaCorreoElectronicoCliente = documento.CopiaCorreoElectronicoCliente;
            doc.TotalIVADevuelto = documento.TotalIVADevuelto;

			// The proxy array has exactly as many slots as the model has lines, and each slot is
			// filled in the loop. An empty Lineas array produces an empty proxy array, which is
			// still assigned to doc.Lineas.
			WS_BrariTor.claseLinea[] lineas = new WS_BrariTor.claseLinea[documento.Lineas.Length];

			for (int i = 0; i<documento.Lineas.Length; i++)
			{
				lineas[i] = new WS_BrariTor.claseLinea();
				lineas[i].Linea = documento.Lineas[i].Linea;
				lineas[i].CodigoArticulo = documento.Lineas[i].CodigoArticulo;
				lineas[i].Cantidad = documento.Lineas[i].Cantidad;
				lineas[i].DetalleArticulo = documento.Lineas[i].DetalleArticulo;
				lineas[i].EsServicio = documento.Lineas[i].EsServicio;
				lineas[i].PrecioUnitario = documento.Lineas[i].PrecioUnitario;
				lineas[i].PorcentajeDescuento = documento.Lineas[i].PorcentajeDescuento;
				lineas[i].PorcentajeImpuesto = documento.Lineas[i].PorcentajeImpuesto;
				lineas[i].TipoDocExoneracion = documento.Lineas[i].TipoDocExoneracion;
				lineas[i].NumeroDocExoneracion = documento.Lineas[i].NumeroDocExoneracion;
				lineas[i].NombreInstExoneracion = documento.Lineas[i].NombreInstExoneracion;
				lineas[i].FechaEmisionExoneracion = documento.Lineas[i].FechaEmisionExoneracion;
				lineas[i].MontoExoneracion = documento.Lineas[i].MontoExoneracion;
				lineas[i].PorcentajeExoneracion = documento.Lineas[i].PorcentajeExoneracion;
				lineas[i].CodigoCatalogo = documento.Lineas[i].CodigoCatalogo;

				// Taxes are optional per line. The proxy line's Impuestos is only assigned when
				// the model line has a non-null, non-empty array.
				if (documento.Lineas[i].Impuestos != null)
				{
					// An empty tax array is treated like null: the proxy line keeps its default
					// Impuestos instead of getting a zero-length array.
					if (documento.Lineas[i].Impuestos.Length != 0)
					{
						// Each tax is copied into a new proxy object at the same index. For
						// example, a line with two taxes produces a two-element proxy array with
						// the codes, percentages and amounts in the same order.
						WS_BrariTor.claseImpuestos[] impuestos = new WS_BrariTor.claseImpuestos[documento.Lineas[i].Impuestos.Length];
						for (int j = 0; j < documento.Lineas[i].Impuestos.Length; j++)
						{
							impuestos[j] = new WS_BrariTor.claseImpuestos();
							impuestos[j].CodigoImpuesto = documento.Lineas[i].Impuestos[j].CodigoImpuesto;
							impuestos[j].PorcentajeImpuesto = documento.Lineas[i].Impuestos[j].PorcentajeImpuesto;
							impuestos[j].MontoImpuesto = documento.Lineas[i].Impuestos[j].MontoImpuesto;
						}
						lineas[i].Impuestos = impuestos;

					}
				}
				else
				{
					documento.Lineas[i].Impuestos = null;
				}


			}

			// Assigned after the loop so every element is already built when the document holds
			// the array.
			doc.Lineas = lineas;

			// References are optional. A null array sets doc.Referencias to null explicitly, while
			// an empty array leaves the proxy's default in place.
			if (documento.Referencias != null)
			{
				if(documento.Referencias.Length !=0)
				{
					// One proxy reference per model reference, index for index, copying number,
					// type, date, code and reason.
					WS_BrariTor.claseReferencia[] referencia = new WS_BrariTor.claseReferencia[documento.Referencias.Length];

					for (int i = 0; i < documento.Referencias.Length; i++)
					{
						referencia[i] = new WS_BrariTor.claseReferencia();
						referencia[i].NumeroReferencia = documento.Referencias[i].NumeroReferencia;
						referencia[i].TipoDocReferencia = documento.Referencias[i].TipoDocReferencia;
						referencia[i].FechaEmisionReferencia = documento.Referencias[i].FechaEmisionReferencia;
						referencia[i].CodigoReferencia = documento.Referencias[i].CodigoReferencia;
						referencia[i].RazonReferencia = documento.Referencias[i].RazonReferencia;

					}

					doc.Referencias = referencia;

				}
			}
			else
			{
				// A null Referencias on the model yields a null proxy value, not an empty array.
				doc.Referencias = null;
			}

			return doc;
		}


		/*******************************************************************************/
		/*******Descripción: Método que se utiliza para para mapear los 
        * objetos del documento "clasePedido" *********************************/
		/*******************************************************************************/
		private WS_BrariTor.clasePedido ToPedido(clasePedido documento)
		{
			// Header amounts (SubTotal, Descuentos, Impuestos, Total) are copied as given and not
			// recomputed from Detalle, so the caller must keep them consistent with the detail
			// lines. Latitud and Longitud travel with the order header.
			WS_BrariTor.clasePedido doc = new WS_BrariTor.clasePedido();
			doc.NumeroConsecutivo = documento.NumeroConsecutivo;
			doc.TipoDocumento = documento.TipoDocumento;
			doc.FechaEmision = documento.FechaEmision;
			doc.CodigoCliente = documento.CodigoCliente;
			doc.CodigoMoneda = documento.CodigoMoneda;
			doc.TipoCambio = documento.TipoCambio;
			doc.CondicionVenta = documento.CondicionVenta;
			doc.PlazoCredito = documento.PlazoCredito;
			doc.SubTotal = documento.SubTotal;
			doc.Descuentos = documento.Descuentos;
			doc.Impuestos = documento.Impuestos;
			doc.Total = documento.Total;
            doc.Observacion = documento.Observacion;
            doc.Latitud = documento.Latitud;
            doc.Longitud = documento.Longitud;

			// documento.Detalle must not be null, because its Length is read here. An empty array
			// gives an order with no detail rows.
			WS_BrariTor.claseDetallePedido[] detalle = new WS_BrariTor.claseDetallePedido[documento.Detalle.Length];

			for (int i = 0; i < documento.Detalle.Length; i++)
			{
				// Every detail row is copied field by field, including amounts that could be
				// derived from others. For example, TotalLinea is sent as the caller computed it,
				// not as SubTotal minus discount plus taxes.
				detalle[i] = new WS_BrariTor.claseDetallePedido();
				detalle[i].Linea = documento.Detalle[i].Linea;
				detalle[i].CodigoArticulo = documento.Detalle[i].CodigoArticulo;
				detalle[i].Cantidad = documento.Detalle[i].Cantidad;
				detalle[i].PrecioUnitario = documento.Detalle[i].PrecioUnitario;
				detalle[i].SubTotal = documento.Detalle[i].SubTotal;
				detalle[i].PorcentajeDescuento = documento.Detalle[i].PorcentajeDescuento;
				detalle[i].MontoDescuento = documento.Detalle[i].MontoDescuento;
				detalle[i].PorcentajeImpuestoVenta = documento.Detalle[i].PorcentajeImpuestoVenta;
				detalle[i].MontoImpuestoVenta = documento.Detalle[i].MontoImpuestoVenta;
				detalle[i].PorcentajeImpuestoOtro = documento.Detalle[i].PorcentajeImpuestoOtro;
				detalle[i].MontoImpuestoOtro = documento.Detalle[i].MontoImpuestoOtro;
				detalle[i].TotalLinea = documento.Detalle[i].TotalLinea;

			}

			doc.Detalle = detalle;

			return doc;
		}


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para para mapear los 
        * objetos del documento "claseRecibo" *********************************/
        /*******************************************************************************/
        private WS_BrariTor.claseRecibo ToRecibo(claseRecibo documento)
		{
			// Only these header fields cross to the service. Any other properties of claseRecibo
			// are not sent.
			WS_BrariTor.claseRecibo doc = new WS_BrariTor.claseRecibo();
			doc.NumeroConsecutivo = documento.NumeroConsecutivo;
			doc.FechaEmision = documento.FechaEmision;
			doc.CodigoCliente = documento.CodigoCliente;
			doc.CodigoMoneda = documento.CodigoMoneda;
			doc.TipoCambio = documento.TipoCambio;
			doc.Total = documento.Total;
			doc.MedioPago = documento.MedioPago;
            doc.Observacion = documento.Observacion;

			// Each Detalle row maps to one proxy row at the same index. A null Detalle throws, and
			// an empty one yields a receipt with no rows.
			WS_BrariTor.claseDetalleRecibo[] detalle = new WS_BrariTor.claseDetalleRecibo[documento.Detalle.Length];

			for (int i = 0; i < documento.Detalle.Length; i++)
			{
				detalle[i] = new WS_BrariTor.claseDetalleRecibo();
				// Each row carries the referenced document, movement type, amount and interest as
				// separate values. Nothing is totalled here, so doc.Total is whatever the caller
				// set.
				detalle[i].NumeroReferencia = documento.Detalle[i].NumeroReferencia;
				detalle[i].TipoMovimiento = documento.Detalle[i].TipoMovimiento;
				detalle[i].Monto = documento.Detalle[i].Monto;
				detalle[i].Interes = documento.Detalle[i].Interes;

			}

			doc.Detalle = detalle;

			return doc;
        }


        /*******************************************************************************/
        /*******Descripción: Método que se utiliza para para mapear los 
        * objetos de la clase "claseProductoWeb" *********************************/
        /*******************************************************************************/
        private WS_BrariTor.claseProductoWeb ToProductoWeb(claseProductoWeb producto)
        {
            // Seven product fields are copied in one object initializer. Fields of
            // claseProductoWeb not listed here are not sent.
            var doc = new WS_BrariTor.claseProductoWeb
            {
                CodigoArticulo = producto.CodigoArticulo,
                DetalleArticulo = producto.DetalleArticulo,
                EsServicio = producto.EsServicio,
                PrecioUnitario = producto.PrecioUnitario,
                PorcentajeDescuento = producto.PorcentajeDescuento,
                PorcentajeImpuesto = producto.PorcentajeImpuesto,
                CodigoCatalogo = producto.CodigoCatalogo,
            };

            // Returns a new proxy object, so the caller's producto is not changed by the mapping.
            return doc;
        }
        #endregion
        #endregion
    }
}
