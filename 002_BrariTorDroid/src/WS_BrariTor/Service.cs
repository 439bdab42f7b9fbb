namespace BrariTor.Droid.WS_BrariTor {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="https://belrimex.com/WebServiceFEApp/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback VerificaEstadoWSOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerificaAccesoApp_BORRAROperationCompleted;
        
        private System.Threading.SendOrPostCallback VerificaAccesoAppOSOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaClientesOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaProductosOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaPreciosOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaExistenciasOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDocsXUsuarioOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDocsCreditoPendienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDocsSinEnvioERPOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDetalleTipoOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarInfoUsuarioOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActualizaEnvioERPOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarVentaOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarProformaOperationCompleted;
        
        private System.Threading.SendOrPostCallback EliminarProformaOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarReciboOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarPedidoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarCompraOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarDocsCreditoPendienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarDocsCreditoPendienteUnoAUnoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarClientesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarProductosWebOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarClientesStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarProductosStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarPreciosStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarExistenciasStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarAutorizacionCreditoOperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarTipoCambioOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultaClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultaMontoAutorizacionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultaTipoCambioOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultaUbicacionesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultarPDFbase64OperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultarProformaPDFbase64OperationCompleted;
        
        private System.Threading.SendOrPostCallback ConsultarCompraPDFbase64OperationCompleted;
        
        private System.Threading.SendOrPostCallback CargarCompraPDFbase64OperationCompleted;
        
        private System.Threading.SendOrPostCallback ListaCategoriasCabysOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListaCatalogoCabysOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDocsComprasOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaDocsComprasDetalleOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaTipoComprasOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuscarListaSucursalesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActualizarDocsComprasOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActualizarContrasennaOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Service() {
            this.Url = "https://203.0.113.10/WebServiceFEApp/Service.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event VerificaEstadoWSCompletedEventHandler VerificaEstadoWSCompleted;
        
        /// <remarks/>
        public event VerificaAccesoApp_BORRARCompletedEventHandler VerificaAccesoApp_BORRARCompleted;
        
        /// <remarks/>
        public event VerificaAccesoAppOSCompletedEventHandler VerificaAccesoAppOSCompleted;
        
        /// <remarks/>
        public event BuscarListaClientesCompletedEventHandler BuscarListaClientesCompleted;
        
        /// <remarks/>
        public event BuscarListaProductosCompletedEventHandler BuscarListaProductosCompleted;
        
        /// <remarks/>
        public event BuscarListaPreciosCompletedEventHandler BuscarListaPreciosCompleted;
        
        /// <remarks/>
        public event BuscarListaExistenciasCompletedEventHandler BuscarListaExistenciasCompleted;
        
        /// <remarks/>
        public event BuscarListaDocsXUsuarioCompletedEventHandler BuscarListaDocsXUsuarioCompleted;
        
        /// <remarks/>
        public event BuscarListaDocsCreditoPendienteCompletedEventHandler BuscarListaDocsCreditoPendienteCompleted;
        
        /// <remarks/>
        public event BuscarListaDocsSinEnvioERPCompletedEventHandler BuscarListaDocsSinEnvioERPCompleted;
        
        /// <remarks/>
        public event BuscarListaDetalleTipoCompletedEventHandler BuscarListaDetalleTipoCompleted;
        
        /// <remarks/>
        public event BuscarInfoUsuarioCompletedEventHandler BuscarInfoUsuarioCompleted;
        
        /// <remarks/>
        public event ActualizaEnvioERPCompletedEventHandler ActualizaEnvioERPCompleted;
        
        /// <remarks/>
        public event CargarVentaCompletedEventHandler CargarVentaCompleted;
        
        /// <remarks/>
        public event CargarProformaCompletedEventHandler CargarProformaCompleted;
        
        /// <remarks/>
        public event EliminarProformaCompletedEventHandler EliminarProformaCompleted;
        
        /// <remarks/>
        public event CargarReciboCompletedEventHandler CargarReciboCompleted;
        
        /// <remarks/>
        public event CargarPedidoCompletedEventHandler CargarPedidoCompleted;
        
        /// <remarks/>
        public event CargarCompraCompletedEventHandler CargarCompraCompleted;
        
        /// <remarks/>
        public event CargarDocsCreditoPendienteCompletedEventHandler CargarDocsCreditoPendienteCompleted;
        
        /// <remarks/>
        public event CargarDocsCreditoPendienteUnoAUnoCompletedEventHandler CargarDocsCreditoPendienteUnoAUnoCompleted;
        
        /// <remarks/>
        public event CargarClientesCompletedEventHandler CargarClientesCompleted;
        
        /// <remarks/>
        public event CargarProductosWebCompletedEventHandler CargarProductosWebCompleted;
        
        /// <remarks/>
        public event CargarClientesStringCompletedEventHandler CargarClientesStringCompleted;
        
        /// <remarks/>
        public event CargarProductosStringCompletedEventHandler CargarProductosStringCompleted;
        
        /// <remarks/>
        public event CargarPreciosStringCompletedEventHandler CargarPreciosStringCompleted;
        
        /// <remarks/>
        public event CargarExistenciasStringCompletedEventHandler CargarExistenciasStringCompleted;
        
        /// <remarks/>
        public event CargarAutorizacionCreditoCompletedEventHandler CargarAutorizacionCreditoCompleted;
        
        /// <remarks/>
        public event CargarTipoCambioCompletedEventHandler CargarTipoCambioCompleted;
        
        /// <remarks/>
        public event ConsultaClienteCompletedEventHandler ConsultaClienteCompleted;
        
        /// <remarks/>
        public event ConsultaMontoAutorizacionCompletedEventHandler ConsultaMontoAutorizacionCompleted;
        
        /// <remarks/>
        public event ConsultaTipoCambioCompletedEventHandler ConsultaTipoCambioCompleted;
        
        /// <remarks/>
        public event ConsultaUbicacionesCompletedEventHandler ConsultaUbicacionesCompleted;
        
        /// <remarks/>
        public event ConsultarPDFbase64CompletedEventHandler ConsultarPDFbase64Completed;
        
        /// <remarks/>
        public event ConsultarProformaPDFbase64CompletedEventHandler ConsultarProformaPDFbase64Completed;
        
        /// <remarks/>
        public event ConsultarCompraPDFbase64CompletedEventHandler ConsultarCompraPDFbase64Completed;
        
        /// <remarks/>
        public event CargarCompraPDFbase64CompletedEventHandler CargarCompraPDFbase64Completed;
        
        /// <remarks/>
        public event ListaCategoriasCabysCompletedEventHandler ListaCategoriasCabysCompleted;
        
        /// <remarks/>
        public event ListaCatalogoCabysCompletedEventHandler ListaCatalogoCabysCompleted;
        
        /// <remarks/>
        public event BuscarListaDocsComprasCompletedEventHandler BuscarListaDocsComprasCompleted;
        
        /// <remarks/>
        public event BuscarListaDocsComprasDetalleCompletedEventHandler BuscarListaDocsComprasDetalleCompleted;
        
        /// <remarks/>
        public event BuscarListaTipoComprasCompletedEventHandler BuscarListaTipoComprasCompleted;
        
        /// <remarks/>
        public event BuscarListaSucursalesCompletedEventHandler BuscarListaSucursalesCompleted;
        
        /// <remarks/>
        public event ActualizarDocsComprasCompletedEventHandler ActualizarDocsComprasCompleted;
        
        /// <remarks/>
        public event ActualizarContrasennaCompletedEventHandler ActualizarContrasennaCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/VerificaEstadoWS", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string VerificaEstadoWS() {
            object[] results = this.Invoke("VerificaEstadoWS", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void VerificaEstadoWSAsync() {
            this.VerificaEstadoWSAsync(null);
        }
        
        /// <remarks/>
        public void VerificaEstadoWSAsync(object userState) {
            if ((this.VerificaEstadoWSOperationCompleted == null)) {
                this.VerificaEstadoWSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerificaEstadoWSOperationCompleted);
            }
            this.InvokeAsync("VerificaEstadoWS", new object[0], this.VerificaEstadoWSOperationCompleted, userState);
        }
        
        private void OnVerificaEstadoWSOperationCompleted(object arg) {
            if ((this.VerificaEstadoWSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerificaEstadoWSCompleted(this, new VerificaEstadoWSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/VerificaAccesoApp_BORRAR", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VerificaAccesoApp_BORRAR(string Usuario, string Contraseña) {
            object[] results = this.Invoke("VerificaAccesoApp_BORRAR", new object[] {
                        Usuario,
                        Contraseña});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void VerificaAccesoApp_BORRARAsync(string Usuario, string Contraseña) {
            this.VerificaAccesoApp_BORRARAsync(Usuario, Contraseña, null);
        }
        
        /// <remarks/>
        public void VerificaAccesoApp_BORRARAsync(string Usuario, string Contraseña, object userState) {
            if ((this.VerificaAccesoApp_BORRAROperationCompleted == null)) {
                this.VerificaAccesoApp_BORRAROperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerificaAccesoApp_BORRAROperationCompleted);
            }
            this.InvokeAsync("VerificaAccesoApp_BORRAR", new object[] {
                        Usuario,
                        Contraseña}, this.VerificaAccesoApp_BORRAROperationCompleted, userState);
        }
        
        private void OnVerificaAccesoApp_BORRAROperationCompleted(object arg) {
            if ((this.VerificaAccesoApp_BORRARCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerificaAccesoApp_BORRARCompleted(this, new VerificaAccesoApp_BORRARCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/VerificaAccesoAppOS", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet VerificaAccesoAppOS(string Usuario, string Contraseña, string OsApp) {
            object[] results = this.Invoke("VerificaAccesoAppOS", new object[] {
                        Usuario,
                        Contraseña,
                        OsApp});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void VerificaAccesoAppOSAsync(string Usuario, string Contraseña, string OsApp) {
            this.VerificaAccesoAppOSAsync(Usuario, Contraseña, OsApp, null);
        }
        
        /// <remarks/>
        public void VerificaAccesoAppOSAsync(string Usuario, string Contraseña, string OsApp, object userState) {
            if ((this.VerificaAccesoAppOSOperationCompleted == null)) {
                this.VerificaAccesoAppOSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVerificaAccesoAppOSOperationCompleted);
            }
            this.InvokeAsync("VerificaAccesoAppOS", new object[] {
                        Usuario,
                        Contraseña,
                        OsApp}, this.VerificaAccesoAppOSOperationCompleted, userState);
        }
        
        private void OnVerificaAccesoAppOSOperationCompleted(object arg) {
            if ((this.VerificaAccesoAppOSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VerificaAccesoAppOSCompleted(this, new VerificaAccesoAppOSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaClientes", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaClientes(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaClientes", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaClientesAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaClientesAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaClientesAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaClientesOperationCompleted == null)) {
                this.BuscarListaClientesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaClientesOperationCompleted);
            }
            this.InvokeAsync("BuscarListaClientes", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaClientesOperationCompleted, userState);
        }
        
        private void OnBuscarListaClientesOperationCompleted(object arg) {
            if ((this.BuscarListaClientesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaClientesCompleted(this, new BuscarListaClientesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaProductos", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaProductos(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaProductos", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaProductosAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaProductosAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaProductosAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaProductosOperationCompleted == null)) {
                this.BuscarListaProductosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaProductosOperationCompleted);
            }
            this.InvokeAsync("BuscarListaProductos", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaProductosOperationCompleted, userState);
        }
        
        private void OnBuscarListaProductosOperationCompleted(object arg) {
            if ((this.BuscarListaProductosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaProductosCompleted(this, new BuscarListaProductosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaPrecios", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaPrecios(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaPrecios", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaPreciosAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaPreciosAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaPreciosAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaPreciosOperationCompleted == null)) {
                this.BuscarListaPreciosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaPreciosOperationCompleted);
            }
            this.InvokeAsync("BuscarListaPrecios", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaPreciosOperationCompleted, userState);
        }
        
        private void OnBuscarListaPreciosOperationCompleted(object arg) {
            if ((this.BuscarListaPreciosCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaPreciosCompleted(this, new BuscarListaPreciosCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaExistencias", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaExistencias(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaExistencias", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaExistenciasAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaExistenciasAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaExistenciasAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaExistenciasOperationCompleted == null)) {
                this.BuscarListaExistenciasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaExistenciasOperationCompleted);
            }
            this.InvokeAsync("BuscarListaExistencias", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaExistenciasOperationCompleted, userState);
        }
        
        private void OnBuscarListaExistenciasOperationCompleted(object arg) {
            if ((this.BuscarListaExistenciasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaExistenciasCompleted(this, new BuscarListaExistenciasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDocsXUsuario", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDocsXUsuario(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaDocsXUsuario", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDocsXUsuarioAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaDocsXUsuarioAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaDocsXUsuarioAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaDocsXUsuarioOperationCompleted == null)) {
                this.BuscarListaDocsXUsuarioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDocsXUsuarioOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDocsXUsuario", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaDocsXUsuarioOperationCompleted, userState);
        }
        
        private void OnBuscarListaDocsXUsuarioOperationCompleted(object arg) {
            if ((this.BuscarListaDocsXUsuarioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDocsXUsuarioCompleted(this, new BuscarListaDocsXUsuarioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDocsCreditoPendiente", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDocsCreditoPendiente(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaDocsCreditoPendiente", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDocsCreditoPendienteAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaDocsCreditoPendienteAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaDocsCreditoPendienteAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaDocsCreditoPendienteOperationCompleted == null)) {
                this.BuscarListaDocsCreditoPendienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDocsCreditoPendienteOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDocsCreditoPendiente", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaDocsCreditoPendienteOperationCompleted, userState);
        }
        
        private void OnBuscarListaDocsCreditoPendienteOperationCompleted(object arg) {
            if ((this.BuscarListaDocsCreditoPendienteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDocsCreditoPendienteCompleted(this, new BuscarListaDocsCreditoPendienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDocsSinEnvioERP", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDocsSinEnvioERP(string CedulaEmisor, string ClaveAcceso, string Tabla) {
            object[] results = this.Invoke("BuscarListaDocsSinEnvioERP", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Tabla});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDocsSinEnvioERPAsync(string CedulaEmisor, string ClaveAcceso, string Tabla) {
            this.BuscarListaDocsSinEnvioERPAsync(CedulaEmisor, ClaveAcceso, Tabla, null);
        }
        
        /// <remarks/>
        public void BuscarListaDocsSinEnvioERPAsync(string CedulaEmisor, string ClaveAcceso, string Tabla, object userState) {
            if ((this.BuscarListaDocsSinEnvioERPOperationCompleted == null)) {
                this.BuscarListaDocsSinEnvioERPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDocsSinEnvioERPOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDocsSinEnvioERP", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Tabla}, this.BuscarListaDocsSinEnvioERPOperationCompleted, userState);
        }
        
        private void OnBuscarListaDocsSinEnvioERPOperationCompleted(object arg) {
            if ((this.BuscarListaDocsSinEnvioERPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDocsSinEnvioERPCompleted(this, new BuscarListaDocsSinEnvioERPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDetalleTipo", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDetalleTipo(string CedulaEmisor, string Numero, string Usuario, string Tabla) {
            object[] results = this.Invoke("BuscarListaDetalleTipo", new object[] {
                        CedulaEmisor,
                        Numero,
                        Usuario,
                        Tabla});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDetalleTipoAsync(string CedulaEmisor, string Numero, string Usuario, string Tabla) {
            this.BuscarListaDetalleTipoAsync(CedulaEmisor, Numero, Usuario, Tabla, null);
        }
        
        /// <remarks/>
        public void BuscarListaDetalleTipoAsync(string CedulaEmisor, string Numero, string Usuario, string Tabla, object userState) {
            if ((this.BuscarListaDetalleTipoOperationCompleted == null)) {
                this.BuscarListaDetalleTipoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDetalleTipoOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDetalleTipo", new object[] {
                        CedulaEmisor,
                        Numero,
                        Usuario,
                        Tabla}, this.BuscarListaDetalleTipoOperationCompleted, userState);
        }
        
        private void OnBuscarListaDetalleTipoOperationCompleted(object arg) {
            if ((this.BuscarListaDetalleTipoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDetalleTipoCompleted(this, new BuscarListaDetalleTipoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarInfoUsuario", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarInfoUsuario(string CedulaEmisor, string ClaveAcceso, string Usuario) {
            object[] results = this.Invoke("BuscarInfoUsuario", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Usuario});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarInfoUsuarioAsync(string CedulaEmisor, string ClaveAcceso, string Usuario) {
            this.BuscarInfoUsuarioAsync(CedulaEmisor, ClaveAcceso, Usuario, null);
        }
        
        /// <remarks/>
        public void BuscarInfoUsuarioAsync(string CedulaEmisor, string ClaveAcceso, string Usuario, object userState) {
            if ((this.BuscarInfoUsuarioOperationCompleted == null)) {
                this.BuscarInfoUsuarioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarInfoUsuarioOperationCompleted);
            }
            this.InvokeAsync("BuscarInfoUsuario", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Usuario}, this.BuscarInfoUsuarioOperationCompleted, userState);
        }
        
        private void OnBuscarInfoUsuarioOperationCompleted(object arg) {
            if ((this.BuscarInfoUsuarioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarInfoUsuarioCompleted(this, new BuscarInfoUsuarioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ActualizaEnvioERP", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActualizaEnvioERP(string CedulaEmisor, string Numero, string Usuario, string Tabla) {
            object[] results = this.Invoke("ActualizaEnvioERP", new object[] {
                        CedulaEmisor,
                        Numero,
                        Usuario,
                        Tabla});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ActualizaEnvioERPAsync(string CedulaEmisor, string Numero, string Usuario, string Tabla) {
            this.ActualizaEnvioERPAsync(CedulaEmisor, Numero, Usuario, Tabla, null);
        }
        
        /// <remarks/>
        public void ActualizaEnvioERPAsync(string CedulaEmisor, string Numero, string Usuario, string Tabla, object userState) {
            if ((this.ActualizaEnvioERPOperationCompleted == null)) {
                this.ActualizaEnvioERPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActualizaEnvioERPOperationCompleted);
            }
            this.InvokeAsync("ActualizaEnvioERP", new object[] {
                        CedulaEmisor,
                        Numero,
                        Usuario,
                        Tabla}, this.ActualizaEnvioERPOperationCompleted, userState);
        }
        
        private void OnActualizaEnvioERPOperationCompleted(object arg) {
            if ((this.ActualizaEnvioERPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActualizaEnvioERPCompleted(this, new ActualizaEnvioERPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarVenta", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarVenta(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento) {
            object[] results = this.Invoke("CargarVenta", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarVentaAsync(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento) {
            this.CargarVentaAsync(Usuario, Contraseña, CedulaEmisor, Documento, null);
        }
        
        /// <remarks/>
        public void CargarVentaAsync(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento, object userState) {
            if ((this.CargarVentaOperationCompleted == null)) {
                this.CargarVentaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarVentaOperationCompleted);
            }
            this.InvokeAsync("CargarVenta", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento}, this.CargarVentaOperationCompleted, userState);
        }
        
        private void OnCargarVentaOperationCompleted(object arg) {
            if ((this.CargarVentaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarVentaCompleted(this, new CargarVentaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarProforma", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarProforma(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento) {
            object[] results = this.Invoke("CargarProforma", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarProformaAsync(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento) {
            this.CargarProformaAsync(Usuario, Contraseña, CedulaEmisor, Documento, null);
        }
        
        /// <remarks/>
        public void CargarProformaAsync(string Usuario, string Contraseña, string CedulaEmisor, claseDocumento Documento, object userState) {
            if ((this.CargarProformaOperationCompleted == null)) {
                this.CargarProformaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarProformaOperationCompleted);
            }
            this.InvokeAsync("CargarProforma", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento}, this.CargarProformaOperationCompleted, userState);
        }
        
        private void OnCargarProformaOperationCompleted(object arg) {
            if ((this.CargarProformaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarProformaCompleted(this, new CargarProformaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/EliminarProforma", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EliminarProforma(string Usuario, string Contraseña, string CedulaEmisor, string Consecutivo) {
            object[] results = this.Invoke("EliminarProforma", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Consecutivo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void EliminarProformaAsync(string Usuario, string Contraseña, string CedulaEmisor, string Consecutivo) {
            this.EliminarProformaAsync(Usuario, Contraseña, CedulaEmisor, Consecutivo, null);
        }
        
        /// <remarks/>
        public void EliminarProformaAsync(string Usuario, string Contraseña, string CedulaEmisor, string Consecutivo, object userState) {
            if ((this.EliminarProformaOperationCompleted == null)) {
                this.EliminarProformaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEliminarProformaOperationCompleted);
            }
            this.InvokeAsync("EliminarProforma", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Consecutivo}, this.EliminarProformaOperationCompleted, userState);
        }
        
        private void OnEliminarProformaOperationCompleted(object arg) {
            if ((this.EliminarProformaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EliminarProformaCompleted(this, new EliminarProformaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarRecibo", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarRecibo(string Usuario, string Contraseña, string CedulaEmisor, claseRecibo Recibo) {
            object[] results = this.Invoke("CargarRecibo", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Recibo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarReciboAsync(string Usuario, string Contraseña, string CedulaEmisor, claseRecibo Recibo) {
            this.CargarReciboAsync(Usuario, Contraseña, CedulaEmisor, Recibo, null);
        }
        
        /// <remarks/>
        public void CargarReciboAsync(string Usuario, string Contraseña, string CedulaEmisor, claseRecibo Recibo, object userState) {
            if ((this.CargarReciboOperationCompleted == null)) {
                this.CargarReciboOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarReciboOperationCompleted);
            }
            this.InvokeAsync("CargarRecibo", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Recibo}, this.CargarReciboOperationCompleted, userState);
        }
        
        private void OnCargarReciboOperationCompleted(object arg) {
            if ((this.CargarReciboCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarReciboCompleted(this, new CargarReciboCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarPedido", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarPedido(string Usuario, string Contraseña, string CedulaEmisor, clasePedido Pedido) {
            object[] results = this.Invoke("CargarPedido", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Pedido});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarPedidoAsync(string Usuario, string Contraseña, string CedulaEmisor, clasePedido Pedido) {
            this.CargarPedidoAsync(Usuario, Contraseña, CedulaEmisor, Pedido, null);
        }
        
        /// <remarks/>
        public void CargarPedidoAsync(string Usuario, string Contraseña, string CedulaEmisor, clasePedido Pedido, object userState) {
            if ((this.CargarPedidoOperationCompleted == null)) {
                this.CargarPedidoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarPedidoOperationCompleted);
            }
            this.InvokeAsync("CargarPedido", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Pedido}, this.CargarPedidoOperationCompleted, userState);
        }
        
        private void OnCargarPedidoOperationCompleted(object arg) {
            if ((this.CargarPedidoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarPedidoCompleted(this, new CargarPedidoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarCompra", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarCompra(string Usuario, string Contraseña, string CedulaReceptor, claseDocumento Documento) {
            object[] results = this.Invoke("CargarCompra", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaReceptor,
                        Documento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarCompraAsync(string Usuario, string Contraseña, string CedulaReceptor, claseDocumento Documento) {
            this.CargarCompraAsync(Usuario, Contraseña, CedulaReceptor, Documento, null);
        }
        
        /// <remarks/>
        public void CargarCompraAsync(string Usuario, string Contraseña, string CedulaReceptor, claseDocumento Documento, object userState) {
            if ((this.CargarCompraOperationCompleted == null)) {
                this.CargarCompraOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarCompraOperationCompleted);
            }
            this.InvokeAsync("CargarCompra", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaReceptor,
                        Documento}, this.CargarCompraOperationCompleted, userState);
        }
        
        private void OnCargarCompraOperationCompleted(object arg) {
            if ((this.CargarCompraCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarCompraCompleted(this, new CargarCompraCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarDocsCreditoPendiente", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarDocsCreditoPendiente(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente[] DocsCreditoPendiente) {
            object[] results = this.Invoke("CargarDocsCreditoPendiente", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        DocsCreditoPendiente});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarDocsCreditoPendienteAsync(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente[] DocsCreditoPendiente) {
            this.CargarDocsCreditoPendienteAsync(CedulaEmisor, ClaveAcceso, DocsCreditoPendiente, null);
        }
        
        /// <remarks/>
        public void CargarDocsCreditoPendienteAsync(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente[] DocsCreditoPendiente, object userState) {
            if ((this.CargarDocsCreditoPendienteOperationCompleted == null)) {
                this.CargarDocsCreditoPendienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarDocsCreditoPendienteOperationCompleted);
            }
            this.InvokeAsync("CargarDocsCreditoPendiente", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        DocsCreditoPendiente}, this.CargarDocsCreditoPendienteOperationCompleted, userState);
        }
        
        private void OnCargarDocsCreditoPendienteOperationCompleted(object arg) {
            if ((this.CargarDocsCreditoPendienteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarDocsCreditoPendienteCompleted(this, new CargarDocsCreditoPendienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarDocsCreditoPendienteUnoAUno", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarDocsCreditoPendienteUnoAUno(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente DocsCreditoPendiente, int registro, int total) {
            object[] results = this.Invoke("CargarDocsCreditoPendienteUnoAUno", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        DocsCreditoPendiente,
                        registro,
                        total});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarDocsCreditoPendienteUnoAUnoAsync(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente DocsCreditoPendiente, int registro, int total) {
            this.CargarDocsCreditoPendienteUnoAUnoAsync(CedulaEmisor, ClaveAcceso, DocsCreditoPendiente, registro, total, null);
        }
        
        /// <remarks/>
        public void CargarDocsCreditoPendienteUnoAUnoAsync(string CedulaEmisor, string ClaveAcceso, claseDocsCreditoPendiente DocsCreditoPendiente, int registro, int total, object userState) {
            if ((this.CargarDocsCreditoPendienteUnoAUnoOperationCompleted == null)) {
                this.CargarDocsCreditoPendienteUnoAUnoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarDocsCreditoPendienteUnoAUnoOperationCompleted);
            }
            this.InvokeAsync("CargarDocsCreditoPendienteUnoAUno", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        DocsCreditoPendiente,
                        registro,
                        total}, this.CargarDocsCreditoPendienteUnoAUnoOperationCompleted, userState);
        }
        
        private void OnCargarDocsCreditoPendienteUnoAUnoOperationCompleted(object arg) {
            if ((this.CargarDocsCreditoPendienteUnoAUnoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarDocsCreditoPendienteUnoAUnoCompleted(this, new CargarDocsCreditoPendienteUnoAUnoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarClientes", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarClientes(string CedulaEmisor, string ClaveAcceso, claseCliente[] Clientes) {
            object[] results = this.Invoke("CargarClientes", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Clientes});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarClientesAsync(string CedulaEmisor, string ClaveAcceso, claseCliente[] Clientes) {
            this.CargarClientesAsync(CedulaEmisor, ClaveAcceso, Clientes, null);
        }
        
        /// <remarks/>
        public void CargarClientesAsync(string CedulaEmisor, string ClaveAcceso, claseCliente[] Clientes, object userState) {
            if ((this.CargarClientesOperationCompleted == null)) {
                this.CargarClientesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarClientesOperationCompleted);
            }
            this.InvokeAsync("CargarClientes", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Clientes}, this.CargarClientesOperationCompleted, userState);
        }
        
        private void OnCargarClientesOperationCompleted(object arg) {
            if ((this.CargarClientesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarClientesCompleted(this, new CargarClientesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarProductosWeb", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarProductosWeb(string CedulaEmisor, string ClaveAcceso, claseProductoWeb Producto) {
            object[] results = this.Invoke("CargarProductosWeb", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Producto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarProductosWebAsync(string CedulaEmisor, string ClaveAcceso, claseProductoWeb Producto) {
            this.CargarProductosWebAsync(CedulaEmisor, ClaveAcceso, Producto, null);
        }
        
        /// <remarks/>
        public void CargarProductosWebAsync(string CedulaEmisor, string ClaveAcceso, claseProductoWeb Producto, object userState) {
            if ((this.CargarProductosWebOperationCompleted == null)) {
                this.CargarProductosWebOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarProductosWebOperationCompleted);
            }
            this.InvokeAsync("CargarProductosWeb", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Producto}, this.CargarProductosWebOperationCompleted, userState);
        }
        
        private void OnCargarProductosWebOperationCompleted(object arg) {
            if ((this.CargarProductosWebCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarProductosWebCompleted(this, new CargarProductosWebCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarClientesString", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarClientesString(string CedulaEmisor, string ClaveAcceso, string[] Clientes) {
            object[] results = this.Invoke("CargarClientesString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Clientes});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarClientesStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Clientes) {
            this.CargarClientesStringAsync(CedulaEmisor, ClaveAcceso, Clientes, null);
        }
        
        /// <remarks/>
        public void CargarClientesStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Clientes, object userState) {
            if ((this.CargarClientesStringOperationCompleted == null)) {
                this.CargarClientesStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarClientesStringOperationCompleted);
            }
            this.InvokeAsync("CargarClientesString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Clientes}, this.CargarClientesStringOperationCompleted, userState);
        }
        
        private void OnCargarClientesStringOperationCompleted(object arg) {
            if ((this.CargarClientesStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarClientesStringCompleted(this, new CargarClientesStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarProductosString", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarProductosString(string CedulaEmisor, string ClaveAcceso, string[] Productos) {
            object[] results = this.Invoke("CargarProductosString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Productos});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarProductosStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Productos) {
            this.CargarProductosStringAsync(CedulaEmisor, ClaveAcceso, Productos, null);
        }
        
        /// <remarks/>
        public void CargarProductosStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Productos, object userState) {
            if ((this.CargarProductosStringOperationCompleted == null)) {
                this.CargarProductosStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarProductosStringOperationCompleted);
            }
            this.InvokeAsync("CargarProductosString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Productos}, this.CargarProductosStringOperationCompleted, userState);
        }
        
        private void OnCargarProductosStringOperationCompleted(object arg) {
            if ((this.CargarProductosStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarProductosStringCompleted(this, new CargarProductosStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarPreciosString", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarPreciosString(string CedulaEmisor, string ClaveAcceso, string[] Precios, string CodigoTipoPrecioEspecifico) {
            object[] results = this.Invoke("CargarPreciosString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Precios,
                        CodigoTipoPrecioEspecifico});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarPreciosStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Precios, string CodigoTipoPrecioEspecifico) {
            this.CargarPreciosStringAsync(CedulaEmisor, ClaveAcceso, Precios, CodigoTipoPrecioEspecifico, null);
        }
        
        /// <remarks/>
        public void CargarPreciosStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Precios, string CodigoTipoPrecioEspecifico, object userState) {
            if ((this.CargarPreciosStringOperationCompleted == null)) {
                this.CargarPreciosStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarPreciosStringOperationCompleted);
            }
            this.InvokeAsync("CargarPreciosString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Precios,
                        CodigoTipoPrecioEspecifico}, this.CargarPreciosStringOperationCompleted, userState);
        }
        
        private void OnCargarPreciosStringOperationCompleted(object arg) {
            if ((this.CargarPreciosStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarPreciosStringCompleted(this, new CargarPreciosStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarExistenciasString", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarExistenciasString(string CedulaEmisor, string ClaveAcceso, string[] Existencias, string CodigoBodegaEspecifico) {
            object[] results = this.Invoke("CargarExistenciasString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Existencias,
                        CodigoBodegaEspecifico});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarExistenciasStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Existencias, string CodigoBodegaEspecifico) {
            this.CargarExistenciasStringAsync(CedulaEmisor, ClaveAcceso, Existencias, CodigoBodegaEspecifico, null);
        }
        
        /// <remarks/>
        public void CargarExistenciasStringAsync(string CedulaEmisor, string ClaveAcceso, string[] Existencias, string CodigoBodegaEspecifico, object userState) {
            if ((this.CargarExistenciasStringOperationCompleted == null)) {
                this.CargarExistenciasStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarExistenciasStringOperationCompleted);
            }
            this.InvokeAsync("CargarExistenciasString", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Existencias,
                        CodigoBodegaEspecifico}, this.CargarExistenciasStringOperationCompleted, userState);
        }
        
        private void OnCargarExistenciasStringOperationCompleted(object arg) {
            if ((this.CargarExistenciasStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarExistenciasStringCompleted(this, new CargarExistenciasStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarAutorizacionCredito", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarAutorizacionCredito(string CedulaEmisor, string ClaveAcceso, string Autorizacion) {
            object[] results = this.Invoke("CargarAutorizacionCredito", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Autorizacion});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarAutorizacionCreditoAsync(string CedulaEmisor, string ClaveAcceso, string Autorizacion) {
            this.CargarAutorizacionCreditoAsync(CedulaEmisor, ClaveAcceso, Autorizacion, null);
        }
        
        /// <remarks/>
        public void CargarAutorizacionCreditoAsync(string CedulaEmisor, string ClaveAcceso, string Autorizacion, object userState) {
            if ((this.CargarAutorizacionCreditoOperationCompleted == null)) {
                this.CargarAutorizacionCreditoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarAutorizacionCreditoOperationCompleted);
            }
            this.InvokeAsync("CargarAutorizacionCredito", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Autorizacion}, this.CargarAutorizacionCreditoOperationCompleted, userState);
        }
        
        private void OnCargarAutorizacionCreditoOperationCompleted(object arg) {
            if ((this.CargarAutorizacionCreditoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarAutorizacionCreditoCompleted(this, new CargarAutorizacionCreditoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarTipoCambio", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarTipoCambio(string CedulaEmisor, string ClaveAcceso, double TipoCambio, string Fecha) {
            object[] results = this.Invoke("CargarTipoCambio", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        TipoCambio,
                        Fecha});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarTipoCambioAsync(string CedulaEmisor, string ClaveAcceso, double TipoCambio, string Fecha) {
            this.CargarTipoCambioAsync(CedulaEmisor, ClaveAcceso, TipoCambio, Fecha, null);
        }
        
        /// <remarks/>
        public void CargarTipoCambioAsync(string CedulaEmisor, string ClaveAcceso, double TipoCambio, string Fecha, object userState) {
            if ((this.CargarTipoCambioOperationCompleted == null)) {
                this.CargarTipoCambioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarTipoCambioOperationCompleted);
            }
            this.InvokeAsync("CargarTipoCambio", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        TipoCambio,
                        Fecha}, this.CargarTipoCambioOperationCompleted, userState);
        }
        
        private void OnCargarTipoCambioOperationCompleted(object arg) {
            if ((this.CargarTipoCambioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarTipoCambioCompleted(this, new CargarTipoCambioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultaCliente", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public claseCliente1 ConsultaCliente(string CedulaEmisor, string ClaveAcceso, string CedulaCliente) {
            object[] results = this.Invoke("ConsultaCliente", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        CedulaCliente});
            return ((claseCliente1)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultaClienteAsync(string CedulaEmisor, string ClaveAcceso, string CedulaCliente) {
            this.ConsultaClienteAsync(CedulaEmisor, ClaveAcceso, CedulaCliente, null);
        }
        
        /// <remarks/>
        public void ConsultaClienteAsync(string CedulaEmisor, string ClaveAcceso, string CedulaCliente, object userState) {
            if ((this.ConsultaClienteOperationCompleted == null)) {
                this.ConsultaClienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultaClienteOperationCompleted);
            }
            this.InvokeAsync("ConsultaCliente", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        CedulaCliente}, this.ConsultaClienteOperationCompleted, userState);
        }
        
        private void OnConsultaClienteOperationCompleted(object arg) {
            if ((this.ConsultaClienteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultaClienteCompleted(this, new ConsultaClienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultaMontoAutorizacion", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultaMontoAutorizacion(string Usuario, string Contraseña, string CedulaEmisor, string CodigoCliente, bool MarcaUsado) {
            object[] results = this.Invoke("ConsultaMontoAutorizacion", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        CodigoCliente,
                        MarcaUsado});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultaMontoAutorizacionAsync(string Usuario, string Contraseña, string CedulaEmisor, string CodigoCliente, bool MarcaUsado) {
            this.ConsultaMontoAutorizacionAsync(Usuario, Contraseña, CedulaEmisor, CodigoCliente, MarcaUsado, null);
        }
        
        /// <remarks/>
        public void ConsultaMontoAutorizacionAsync(string Usuario, string Contraseña, string CedulaEmisor, string CodigoCliente, bool MarcaUsado, object userState) {
            if ((this.ConsultaMontoAutorizacionOperationCompleted == null)) {
                this.ConsultaMontoAutorizacionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultaMontoAutorizacionOperationCompleted);
            }
            this.InvokeAsync("ConsultaMontoAutorizacion", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        CodigoCliente,
                        MarcaUsado}, this.ConsultaMontoAutorizacionOperationCompleted, userState);
        }
        
        private void OnConsultaMontoAutorizacionOperationCompleted(object arg) {
            if ((this.ConsultaMontoAutorizacionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultaMontoAutorizacionCompleted(this, new ConsultaMontoAutorizacionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultaTipoCambio", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public double ConsultaTipoCambio(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("ConsultaTipoCambio", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((double)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultaTipoCambioAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.ConsultaTipoCambioAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void ConsultaTipoCambioAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.ConsultaTipoCambioOperationCompleted == null)) {
                this.ConsultaTipoCambioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultaTipoCambioOperationCompleted);
            }
            this.InvokeAsync("ConsultaTipoCambio", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.ConsultaTipoCambioOperationCompleted, userState);
        }
        
        private void OnConsultaTipoCambioOperationCompleted(object arg) {
            if ((this.ConsultaTipoCambioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultaTipoCambioCompleted(this, new ConsultaTipoCambioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultaUbicaciones", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ConsultaUbicaciones(string Usuario, string Contraseña, string CedulaEmisor, string Provincia, string Canton, string Distrito) {
            object[] results = this.Invoke("ConsultaUbicaciones", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Provincia,
                        Canton,
                        Distrito});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultaUbicacionesAsync(string Usuario, string Contraseña, string CedulaEmisor, string Provincia, string Canton, string Distrito) {
            this.ConsultaUbicacionesAsync(Usuario, Contraseña, CedulaEmisor, Provincia, Canton, Distrito, null);
        }
        
        /// <remarks/>
        public void ConsultaUbicacionesAsync(string Usuario, string Contraseña, string CedulaEmisor, string Provincia, string Canton, string Distrito, object userState) {
            if ((this.ConsultaUbicacionesOperationCompleted == null)) {
                this.ConsultaUbicacionesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultaUbicacionesOperationCompleted);
            }
            this.InvokeAsync("ConsultaUbicaciones", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Provincia,
                        Canton,
                        Distrito}, this.ConsultaUbicacionesOperationCompleted, userState);
        }
        
        private void OnConsultaUbicacionesOperationCompleted(object arg) {
            if ((this.ConsultaUbicacionesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultaUbicacionesCompleted(this, new ConsultaUbicacionesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultarPDFbase64", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultarPDFbase64(string CedulaEmisor, string ClaveAcceso, string ClaveDocumento) {
            object[] results = this.Invoke("ConsultarPDFbase64", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        ClaveDocumento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultarPDFbase64Async(string CedulaEmisor, string ClaveAcceso, string ClaveDocumento) {
            this.ConsultarPDFbase64Async(CedulaEmisor, ClaveAcceso, ClaveDocumento, null);
        }
        
        /// <remarks/>
        public void ConsultarPDFbase64Async(string CedulaEmisor, string ClaveAcceso, string ClaveDocumento, object userState) {
            if ((this.ConsultarPDFbase64OperationCompleted == null)) {
                this.ConsultarPDFbase64OperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultarPDFbase64OperationCompleted);
            }
            this.InvokeAsync("ConsultarPDFbase64", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        ClaveDocumento}, this.ConsultarPDFbase64OperationCompleted, userState);
        }
        
        private void OnConsultarPDFbase64OperationCompleted(object arg) {
            if ((this.ConsultarPDFbase64Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultarPDFbase64Completed(this, new ConsultarPDFbase64CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultarProformaPDFbase64", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultarProformaPDFbase64(string CedulaEmisor, string ClaveAcceso, string Consecutivo) {
            object[] results = this.Invoke("ConsultarProformaPDFbase64", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Consecutivo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultarProformaPDFbase64Async(string CedulaEmisor, string ClaveAcceso, string Consecutivo) {
            this.ConsultarProformaPDFbase64Async(CedulaEmisor, ClaveAcceso, Consecutivo, null);
        }
        
        /// <remarks/>
        public void ConsultarProformaPDFbase64Async(string CedulaEmisor, string ClaveAcceso, string Consecutivo, object userState) {
            if ((this.ConsultarProformaPDFbase64OperationCompleted == null)) {
                this.ConsultarProformaPDFbase64OperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultarProformaPDFbase64OperationCompleted);
            }
            this.InvokeAsync("ConsultarProformaPDFbase64", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        Consecutivo}, this.ConsultarProformaPDFbase64OperationCompleted, userState);
        }
        
        private void OnConsultarProformaPDFbase64OperationCompleted(object arg) {
            if ((this.ConsultarProformaPDFbase64Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultarProformaPDFbase64Completed(this, new ConsultarProformaPDFbase64CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ConsultarCompraPDFbase64", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento) {
            object[] results = this.Invoke("ConsultarCompraPDFbase64", new object[] {
                        CedulaReceptor,
                        ClaveAcceso,
                        ClaveDocumento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ConsultarCompraPDFbase64Async(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento) {
            this.ConsultarCompraPDFbase64Async(CedulaReceptor, ClaveAcceso, ClaveDocumento, null);
        }
        
        /// <remarks/>
        public void ConsultarCompraPDFbase64Async(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, object userState) {
            if ((this.ConsultarCompraPDFbase64OperationCompleted == null)) {
                this.ConsultarCompraPDFbase64OperationCompleted = new System.Threading.SendOrPostCallback(this.OnConsultarCompraPDFbase64OperationCompleted);
            }
            this.InvokeAsync("ConsultarCompraPDFbase64", new object[] {
                        CedulaReceptor,
                        ClaveAcceso,
                        ClaveDocumento}, this.ConsultarCompraPDFbase64OperationCompleted, userState);
        }
        
        private void OnConsultarCompraPDFbase64OperationCompleted(object arg) {
            if ((this.ConsultarCompraPDFbase64Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConsultarCompraPDFbase64Completed(this, new ConsultarCompraPDFbase64CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/CargarCompraPDFbase64", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CargarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, string StringBase64) {
            object[] results = this.Invoke("CargarCompraPDFbase64", new object[] {
                        CedulaReceptor,
                        ClaveAcceso,
                        ClaveDocumento,
                        StringBase64});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CargarCompraPDFbase64Async(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, string StringBase64) {
            this.CargarCompraPDFbase64Async(CedulaReceptor, ClaveAcceso, ClaveDocumento, StringBase64, null);
        }
        
        /// <remarks/>
        public void CargarCompraPDFbase64Async(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, string StringBase64, object userState) {
            if ((this.CargarCompraPDFbase64OperationCompleted == null)) {
                this.CargarCompraPDFbase64OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCargarCompraPDFbase64OperationCompleted);
            }
            this.InvokeAsync("CargarCompraPDFbase64", new object[] {
                        CedulaReceptor,
                        ClaveAcceso,
                        ClaveDocumento,
                        StringBase64}, this.CargarCompraPDFbase64OperationCompleted, userState);
        }
        
        private void OnCargarCompraPDFbase64OperationCompleted(object arg) {
            if ((this.CargarCompraPDFbase64Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CargarCompraPDFbase64Completed(this, new CargarCompraPDFbase64CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ListaCategoriasCabys", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListaCategoriasCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_anterior) {
            object[] results = this.Invoke("ListaCategoriasCabys", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        categoria_buscar,
                        cod_categoria_anterior});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void ListaCategoriasCabysAsync(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_anterior) {
            this.ListaCategoriasCabysAsync(CedulaEmisor, ClaveAcceso, categoria_buscar, cod_categoria_anterior, null);
        }
        
        /// <remarks/>
        public void ListaCategoriasCabysAsync(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_anterior, object userState) {
            if ((this.ListaCategoriasCabysOperationCompleted == null)) {
                this.ListaCategoriasCabysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListaCategoriasCabysOperationCompleted);
            }
            this.InvokeAsync("ListaCategoriasCabys", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        categoria_buscar,
                        cod_categoria_anterior}, this.ListaCategoriasCabysOperationCompleted, userState);
        }
        
        private void OnListaCategoriasCabysOperationCompleted(object arg) {
            if ((this.ListaCategoriasCabysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListaCategoriasCabysCompleted(this, new ListaCategoriasCabysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ListaCatalogoCabys", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListaCatalogoCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_busca, string texto_busca) {
            object[] results = this.Invoke("ListaCatalogoCabys", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        categoria_buscar,
                        cod_categoria_busca,
                        texto_busca});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void ListaCatalogoCabysAsync(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_busca, string texto_busca) {
            this.ListaCatalogoCabysAsync(CedulaEmisor, ClaveAcceso, categoria_buscar, cod_categoria_busca, texto_busca, null);
        }
        
        /// <remarks/>
        public void ListaCatalogoCabysAsync(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_busca, string texto_busca, object userState) {
            if ((this.ListaCatalogoCabysOperationCompleted == null)) {
                this.ListaCatalogoCabysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListaCatalogoCabysOperationCompleted);
            }
            this.InvokeAsync("ListaCatalogoCabys", new object[] {
                        CedulaEmisor,
                        ClaveAcceso,
                        categoria_buscar,
                        cod_categoria_busca,
                        texto_busca}, this.ListaCatalogoCabysOperationCompleted, userState);
        }
        
        private void OnListaCatalogoCabysOperationCompleted(object arg) {
            if ((this.ListaCatalogoCabysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListaCatalogoCabysCompleted(this, new ListaCatalogoCabysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDocsCompras", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDocsCompras(string Usuario, string Contraseña, string CedulaEmisor, string FechaInicio, string FechaFin, string ActEconomica, string SucursalFiltro) {
            object[] results = this.Invoke("BuscarListaDocsCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        FechaInicio,
                        FechaFin,
                        ActEconomica,
                        SucursalFiltro});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDocsComprasAsync(string Usuario, string Contraseña, string CedulaEmisor, string FechaInicio, string FechaFin, string ActEconomica, string SucursalFiltro) {
            this.BuscarListaDocsComprasAsync(Usuario, Contraseña, CedulaEmisor, FechaInicio, FechaFin, ActEconomica, SucursalFiltro, null);
        }
        
        /// <remarks/>
        public void BuscarListaDocsComprasAsync(string Usuario, string Contraseña, string CedulaEmisor, string FechaInicio, string FechaFin, string ActEconomica, string SucursalFiltro, object userState) {
            if ((this.BuscarListaDocsComprasOperationCompleted == null)) {
                this.BuscarListaDocsComprasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDocsComprasOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDocsCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        FechaInicio,
                        FechaFin,
                        ActEconomica,
                        SucursalFiltro}, this.BuscarListaDocsComprasOperationCompleted, userState);
        }
        
        private void OnBuscarListaDocsComprasOperationCompleted(object arg) {
            if ((this.BuscarListaDocsComprasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDocsComprasCompleted(this, new BuscarListaDocsComprasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaDocsComprasDetalle", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaDocsComprasDetalle(string Usuario, string Contraseña, string CedulaEmisor, string Clave) {
            object[] results = this.Invoke("BuscarListaDocsComprasDetalle", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Clave});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaDocsComprasDetalleAsync(string Usuario, string Contraseña, string CedulaEmisor, string Clave) {
            this.BuscarListaDocsComprasDetalleAsync(Usuario, Contraseña, CedulaEmisor, Clave, null);
        }
        
        /// <remarks/>
        public void BuscarListaDocsComprasDetalleAsync(string Usuario, string Contraseña, string CedulaEmisor, string Clave, object userState) {
            if ((this.BuscarListaDocsComprasDetalleOperationCompleted == null)) {
                this.BuscarListaDocsComprasDetalleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaDocsComprasDetalleOperationCompleted);
            }
            this.InvokeAsync("BuscarListaDocsComprasDetalle", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Clave}, this.BuscarListaDocsComprasDetalleOperationCompleted, userState);
        }
        
        private void OnBuscarListaDocsComprasDetalleOperationCompleted(object arg) {
            if ((this.BuscarListaDocsComprasDetalleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaDocsComprasDetalleCompleted(this, new BuscarListaDocsComprasDetalleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaTipoCompras", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaTipoCompras(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaTipoCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaTipoComprasAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaTipoComprasAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaTipoComprasAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaTipoComprasOperationCompleted == null)) {
                this.BuscarListaTipoComprasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaTipoComprasOperationCompleted);
            }
            this.InvokeAsync("BuscarListaTipoCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaTipoComprasOperationCompleted, userState);
        }
        
        private void OnBuscarListaTipoComprasOperationCompleted(object arg) {
            if ((this.BuscarListaTipoComprasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaTipoComprasCompleted(this, new BuscarListaTipoComprasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/BuscarListaSucursales", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet BuscarListaSucursales(string Usuario, string Contraseña, string CedulaEmisor) {
            object[] results = this.Invoke("BuscarListaSucursales", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void BuscarListaSucursalesAsync(string Usuario, string Contraseña, string CedulaEmisor) {
            this.BuscarListaSucursalesAsync(Usuario, Contraseña, CedulaEmisor, null);
        }
        
        /// <remarks/>
        public void BuscarListaSucursalesAsync(string Usuario, string Contraseña, string CedulaEmisor, object userState) {
            if ((this.BuscarListaSucursalesOperationCompleted == null)) {
                this.BuscarListaSucursalesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBuscarListaSucursalesOperationCompleted);
            }
            this.InvokeAsync("BuscarListaSucursales", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor}, this.BuscarListaSucursalesOperationCompleted, userState);
        }
        
        private void OnBuscarListaSucursalesOperationCompleted(object arg) {
            if ((this.BuscarListaSucursalesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BuscarListaSucursalesCompleted(this, new BuscarListaSucursalesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ActualizarDocsCompras", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActualizarDocsCompras(string Usuario, string Contraseña, string CedulaEmisor, string Documento) {
            object[] results = this.Invoke("ActualizarDocsCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ActualizarDocsComprasAsync(string Usuario, string Contraseña, string CedulaEmisor, string Documento) {
            this.ActualizarDocsComprasAsync(Usuario, Contraseña, CedulaEmisor, Documento, null);
        }
        
        /// <remarks/>
        public void ActualizarDocsComprasAsync(string Usuario, string Contraseña, string CedulaEmisor, string Documento, object userState) {
            if ((this.ActualizarDocsComprasOperationCompleted == null)) {
                this.ActualizarDocsComprasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActualizarDocsComprasOperationCompleted);
            }
            this.InvokeAsync("ActualizarDocsCompras", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        Documento}, this.ActualizarDocsComprasOperationCompleted, userState);
        }
        
        private void OnActualizarDocsComprasOperationCompleted(object arg) {
            if ((this.ActualizarDocsComprasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActualizarDocsComprasCompleted(this, new ActualizarDocsComprasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://belrimex.com/WebServiceFEApp/ActualizarContrasenna", RequestNamespace="https://belrimex.com/WebServiceFEApp/", ResponseNamespace="https://belrimex.com/WebServiceFEApp/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActualizarContrasenna(string Usuario, string Contraseña, string CedulaEmisor, string ContraseñaNueva) {
            object[] results = this.Invoke("ActualizarContrasenna", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        ContraseñaNueva});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ActualizarContrasennaAsync(string Usuario, string Contraseña, string CedulaEmisor, string ContraseñaNueva) {
            this.ActualizarContrasennaAsync(Usuario, Contraseña, CedulaEmisor, ContraseñaNueva, null);
        }
        
        /// <remarks/>
        public void ActualizarContrasennaAsync(string Usuario, string Contraseña, string CedulaEmisor, string ContraseñaNueva, object userState) {
            if ((this.ActualizarContrasennaOperationCompleted == null)) {
                this.ActualizarContrasennaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActualizarContrasennaOperationCompleted);
            }
            this.InvokeAsync("ActualizarContrasenna", new object[] {
                        Usuario,
                        Contraseña,
                        CedulaEmisor,
                        ContraseñaNueva}, this.ActualizarContrasennaOperationCompleted, userState);
        }
        
        private void OnActualizarContrasennaOperationCompleted(object arg) {
            if ((this.ActualizarContrasennaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActualizarContrasennaCompleted(this, new ActualizarContrasennaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
