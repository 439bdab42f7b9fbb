/*
 * Defines data classes and the completion event types used by the web service proxy's event-based
 * asynchronous calls. Each call pairs a delegate with an AsyncCompletedEventArgs subclass that
 * holds the raw results array. Reading Result first rethrows any failure or cancellation, then
 * casts element 0 to the call's return type. The data classes carry only public properties, which
 * XmlSerializer maps to XML elements in the namespace given by their XmlType attribute.
 */
namespace BrariTor.Droid.WS_BrariTor
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    // Tipos del proxy que faltaban: las clases de datos de referencias, otros cargos y recibos,
    // y los delegados y argumentos de los eventos de las llamadas asíncronas.

    [XmlType(Namespace = "http://tempuri.org/")]
    public class claseReferencia
    {
        /// <summary>
        /// XmlSerializer reads and writes only public members like these get/set properties, and
        /// each one maps to an element named after the property.
        /// </summary>
        public string NumeroReferencia { get; set; }
        public string TipoDocReferencia { get; set; }
        /// <summary>
        /// An unset date keeps DateTime.MinValue and is still written, since a DateTime cannot be
        /// null.
        /// </summary>
        public DateTime FechaEmisionReferencia { get; set; }
        public string CodigoReferencia { get; set; }
        public string RazonReferencia { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class claseOtrosCargos
    {
    }

    /// <summary>
    /// Its XmlType namespace differs from claseReferencia's, so its elements are read and written
    /// under that other namespace.
    /// </summary>
    [XmlType(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    public class claseRecibo
    {
        /// <summary>
        /// These are plain strings; a null one is left out of the XML rather than written as an
        /// empty element.
        /// </summary>
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public string CodigoCliente { get; set; }
        public string CodigoMoneda { get; set; }
        /// <summary>
        /// The serializer writes doubles in invariant culture, so a rate like 540.5 appears with a
        /// dot whatever the phone's locale.
        /// </summary>
        public double TipoCambio { get; set; }
        public double Total { get; set; }
        public string MedioPago { get; set; }
        public string Observacion { get; set; }
        /// <summary>
        /// An array becomes a wrapper element with one child per item; a null array is left out of
        /// the XML.
        /// </summary>
        public claseDetalleRecibo[] Detalle { get; set; }
    }

    /// <summary>
    /// Handler signature for the VerificaEstadoWS completed event; e carries the outcome and the
    /// string result.
    /// </summary>
    public delegate void VerificaEstadoWSCompletedEventHandler(object sender, VerificaEstadoWSCompletedEventArgs e);

    /// <summary>
    /// There is one of these per call; it carries the outcome of VerificaEstadoWS, and only the
    /// type of Result differs between the classes below.
    /// </summary>
    public class VerificaEstadoWSCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds the array passed in, not a copy; only element 0, the call's return value, is ever
        /// read.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// This is internal, so only code in this assembly can build these args; exception,
        /// cancelled and userState go to the base class, which exposes them as Error, Cancelled and
        /// UserState.
        /// </summary>
        internal VerificaEstadoWSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled, so results is only read after a
                // successful call.
                this.RaiseExceptionIfNecessary();
                // A null element gives null, and an element of another type throws
                // InvalidCastException.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for VerificaAccesoApp_BORRAR completion; its args return a DataSet instead of a
    /// string.
    /// </summary>
    public delegate void VerificaAccesoApp_BORRARCompletedEventHandler(object sender, VerificaAccesoApp_BORRARCompletedEventArgs e);

    public class VerificaAccesoApp_BORRARCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal VerificaAccesoApp_BORRARCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Nothing is cached: every read repeats the check, so each access after a failure
                // throws again.
                this.RaiseExceptionIfNecessary();
                // Returns the DataSet instance stored in the array, the same object on every read.
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for VerificaAccesoAppOS completion; it is built the same way as the
    /// VerificaAccesoApp_BORRAR pair and also yields a DataSet.
    /// </summary>
    public delegate void VerificaAccesoAppOSCompletedEventHandler(object sender, VerificaAccesoAppOSCompletedEventArgs e);

    public class VerificaAccesoAppOSCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// userState is whatever object the caller supplied when starting the call; the base class
        /// hands it back unchanged through UserState, which lets one handler tell concurrent calls
        /// apart.
        /// </summary>
        internal VerificaAccesoAppOSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // On failure, the original exception is reached through InnerException of the
                // thrown TargetInvocationException, or directly through Error without touching
                // Result.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaClientes completion.
    /// </summary>
    public delegate void BuscarListaClientesCompletedEventHandler(object sender, BuscarListaClientesCompletedEventArgs e);

    public class BuscarListaClientesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaClientesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Reading Error and Cancelled first avoids the throw; Result holds a value only
                // when Error is null and Cancelled is false.
                this.RaiseExceptionIfNecessary();
                // The cast accepts a DataSet or any subclass, and a null element comes back as
                // null.
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaProductos completion, which delivers a DataSet.
    /// </summary>
    public delegate void BuscarListaProductosCompletedEventHandler(object sender, BuscarListaProductosCompletedEventArgs e);

    public class BuscarListaProductosCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Only index 0 is read, so after a successful call the array must have at least one
        /// element, or Result throws IndexOutOfRangeException.
        /// </summary>
        private readonly object[] results;

        internal BuscarListaProductosCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // The check runs before indexing, so on a failed call the array is never read.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaPrecios completion.
    /// </summary>
    public delegate void BuscarListaPreciosCompletedEventHandler(object sender, BuscarListaPreciosCompletedEventArgs e);

    public class BuscarListaPreciosCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// Arguments are stored without validation; a null results array only fails later, when
        /// Result is read after a successful outcome.
        /// </summary>
        internal BuscarListaPreciosCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Follows the same check-then-cast path as the other DataSet results above.
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaExistencias completion.
    /// </summary>
    public delegate void BuscarListaExistenciasCompletedEventHandler(object sender, BuscarListaExistenciasCompletedEventArgs e);

    public class BuscarListaExistenciasCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaExistenciasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // When Error is set and Cancelled is also true, the error wins: the check throws
                // TargetInvocationException before it looks at Cancelled.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDocsXUsuario completion, which returns a DataSet.
    /// </summary>
    public delegate void BuscarListaDocsXUsuarioCompletedEventHandler(object sender, BuscarListaDocsXUsuarioCompletedEventArgs e);

    public class BuscarListaDocsXUsuarioCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Filled once by the constructor; readonly keeps the reference fixed, though whoever holds
        /// the array can still change its elements.
        /// </summary>
        private readonly object[] results;

        internal BuscarListaDocsXUsuarioCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Re-raises the call's failure or cancellation before the result is handed out.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDocsCreditoPendiente completion.
    /// </summary>
    public delegate void BuscarListaDocsCreditoPendienteCompletedEventHandler(object sender, BuscarListaDocsCreditoPendienteCompletedEventArgs e);

    public class BuscarListaDocsCreditoPendienteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaDocsCreditoPendienteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Casts element 0 to DataSet; an element of another type throws
                // InvalidCastException instead of returning null.
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDocsSinEnvioERP completion, with a DataSet result.
    /// </summary>
    public delegate void BuscarListaDocsSinEnvioERPCompletedEventHandler(object sender, BuscarListaDocsSinEnvioERPCompletedEventArgs e);

    public class BuscarListaDocsSinEnvioERPCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// Every args class here shares this signature: the results array, then the exception, the
        /// cancellation flag and the user state.
        /// </summary>
        internal BuscarListaDocsSinEnvioERPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Guards the read below, as in every Result getter in this namespace.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDetalleTipo completion.
    /// </summary>
    public delegate void BuscarListaDetalleTipoCompletedEventHandler(object sender, BuscarListaDetalleTipoCompletedEventArgs e);

    public class BuscarListaDetalleTipoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaDetalleTipoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Typed as DataSet, so a handler needs no cast of its own, only the outcome check inside
        /// the getter.
        /// </summary>
        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarInfoUsuario completion, which yields a DataSet.
    /// </summary>
    public delegate void BuscarInfoUsuarioCompletedEventHandler(object sender, BuscarInfoUsuarioCompletedEventArgs e);

    public class BuscarInfoUsuarioCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarInfoUsuarioCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // With Cancelled true and no Error, this throws InvalidOperationException, so a
                // cancelled call never exposes a partial result.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ActualizaEnvioERP completion; from here on, most results are strings.
    /// </summary>
    public delegate void ActualizaEnvioERPCompletedEventHandler(object sender, ActualizaEnvioERPCompletedEventArgs e);

    public class ActualizaEnvioERPCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Kept as object[]; only the getter below decides that the result is a string.
        /// </summary>
        private readonly object[] results;

        internal ActualizaEnvioERPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// This is the service's reply string, passed through as returned with no parsing here.
        /// </summary>
        public string Result
        {
            get
            {
                // Failure or cancellation surfaces here as an exception rather than as a null
                // string.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarVenta completion.
    /// </summary>
    public delegate void CargarVentaCompletedEventHandler(object sender, CargarVentaCompletedEventArgs e);

    public class CargarVentaCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarVentaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Returns the string in results[0]; a null reply reaches the caller as null, which differs
        /// from a failed call, which throws.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarProforma completion.
    /// </summary>
    public delegate void CargarProformaCompletedEventHandler(object sender, CargarProformaCompletedEventArgs e);

    public class CargarProformaCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// Can be built only inside this assembly, because every args constructor here is internal.
        /// </summary>
        internal CargarProformaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A plain cast to string after the outcome check.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for EliminarProforma completion, which returns a string.
    /// </summary>
    public delegate void EliminarProformaCompletedEventHandler(object sender, EliminarProformaCompletedEventArgs e);

    public class EliminarProformaCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal EliminarProformaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Throws instead of returning when the removal call failed or was cancelled; read
                // Error first to handle that without a try block.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarRecibo completion.
    /// </summary>
    public delegate void CargarReciboCompletedEventHandler(object sender, CargarReciboCompletedEventArgs e);

    public class CargarReciboCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// Stores the results array as given; the other three arguments belong to the base class.
        /// </summary>
        internal CargarReciboCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Follows the same string pattern: the outcome check, then a cast of element 0.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarPedido completion.
    /// </summary>
    public delegate void CargarPedidoCompletedEventHandler(object sender, CargarPedidoCompletedEventArgs e);

    public class CargarPedidoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarPedidoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string result of CargarPedido, available only when Error is null and Cancelled is
        /// false.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarCompra completion.
    /// </summary>
    public delegate void CargarCompraCompletedEventHandler(object sender, CargarCompraCompletedEventArgs e);

    public class CargarCompraCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarCompraCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Any exception thrown here wraps the original one, so catch
                // TargetInvocationException and read InnerException to see the cause.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarDocsCreditoPendiente completion.
    /// </summary>
    public delegate void CargarDocsCreditoPendienteCompletedEventHandler(object sender, CargarDocsCreditoPendienteCompletedEventArgs e);

    public class CargarDocsCreditoPendienteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarDocsCreditoPendienteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string reply from CargarDocsCreditoPendiente, read after the usual outcome check.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarDocsCreditoPendienteUnoAUno completion; it is separate from the
    /// CargarDocsCreditoPendiente pair, though both return strings.
    /// </summary>
    public delegate void CargarDocsCreditoPendienteUnoAUnoCompletedEventHandler(object sender, CargarDocsCreditoPendienteUnoAUnoCompletedEventArgs e);

    public class CargarDocsCreditoPendienteUnoAUnoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarDocsCreditoPendienteUnoAUnoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Uses the same check-then-cast to string as its sibling above.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarClientes completion.
    /// </summary>
    public delegate void CargarClientesCompletedEventHandler(object sender, CargarClientesCompletedEventArgs e);

    public class CargarClientesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarClientesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Checks the outcome on every read, and the string itself is never cached.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarProductosWeb completion.
    /// </summary>
    public delegate void CargarProductosWebCompletedEventHandler(object sender, CargarProductosWebCompletedEventArgs e);

    public class CargarProductosWebCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarProductosWebCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string reply of CargarProductosWeb; a null passes through unchanged.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarClientesString completion; the three other String pairs that follow
    /// share this shape.
    /// </summary>
    public delegate void CargarClientesStringCompletedEventHandler(object sender, CargarClientesStringCompletedEventArgs e);

    public class CargarClientesStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarClientesStringCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Returns the text reply as a string, with no conversion done here.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarProductosString completion.
    /// </summary>
    public delegate void CargarProductosStringCompletedEventHandler(object sender, CargarProductosStringCompletedEventArgs e);

    public class CargarProductosStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarProductosStringCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Raises the stored failure before the array is touched.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarPreciosString completion.
    /// </summary>
    public delegate void CargarPreciosStringCompletedEventHandler(object sender, CargarPreciosStringCompletedEventArgs e);

    public class CargarPreciosStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarPreciosStringCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Gives the string result, or an exception when the call failed or was cancelled.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarExistenciasString completion.
    /// </summary>
    public delegate void CargarExistenciasStringCompletedEventHandler(object sender, CargarExistenciasStringCompletedEventArgs e);

    public class CargarExistenciasStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarExistenciasStringCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // An unchecked cast of element 0 to string, so a non-string element throws
                // InvalidCastException.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarAutorizacionCredito completion.
    /// </summary>
    public delegate void CargarAutorizacionCreditoCompletedEventHandler(object sender, CargarAutorizacionCreditoCompletedEventArgs e);

    public class CargarAutorizacionCreditoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarAutorizacionCreditoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string the service returned for CargarAutorizacionCredito, exposed only after a
        /// successful, uncancelled call.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarTipoCambio completion; its result is a string, unlike
    /// ConsultaTipoCambio below, which returns a double.
    /// </summary>
    public delegate void CargarTipoCambioCompletedEventHandler(object sender, CargarTipoCambioCompletedEventArgs e);

    public class CargarTipoCambioCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarTipoCambioCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Uses the same guard as every getter here, so a cancelled call throws instead of
                // giving a string.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultaCliente completion; this is the only call here whose result is a
    /// claseCliente1.
    /// </summary>
    public delegate void ConsultaClienteCompletedEventHandler(object sender, ConsultaClienteCompletedEventArgs e);

    public class ConsultaClienteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// Stores the array as given; Result later hands out whatever object sits at index 0.
        /// </summary>
        internal ConsultaClienteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Typed as claseCliente1 rather than a DataSet or string, so the handler gets that object
        /// directly.
        /// </summary>
        public claseCliente1 Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null element gives null, and any other type throws InvalidCastException.
                return ((claseCliente1)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultaMontoAutorizacion completion, with a string result.
    /// </summary>
    public delegate void ConsultaMontoAutorizacionCompletedEventHandler(object sender, ConsultaMontoAutorizacionCompletedEventArgs e);

    public class ConsultaMontoAutorizacionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ConsultaMontoAutorizacionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Returned as a string; any conversion to a number is left to the caller.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultaTipoCambio completion; this is the only result here that is a value
    /// type.
    /// </summary>
    public delegate void ConsultaTipoCambioCompletedEventHandler(object sender, ConsultaTipoCambioCompletedEventArgs e);

    public class ConsultaTipoCambioCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds the boxed return value at index 0.
        /// </summary>
        private readonly object[] results;

        internal ConsultaTipoCambioCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The result is a double, so the getter unboxes rather than casting a reference.
        /// </summary>
        public double Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Unboxing needs a boxed double in element 0: a null element throws
                // NullReferenceException, and a boxed float or decimal throws
                // InvalidCastException.
                return ((double)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultaUbicaciones completion; the result goes back to being a DataSet.
    /// </summary>
    public delegate void ConsultaUbicacionesCompletedEventHandler(object sender, ConsultaUbicacionesCompletedEventArgs e);

    public class ConsultaUbicacionesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ConsultaUbicacionesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // The outcome check comes first, then the DataSet cast.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultarPDFbase64 completion.
    /// </summary>
    public delegate void ConsultarPDFbase64CompletedEventHandler(object sender, ConsultarPDFbase64CompletedEventArgs e);

    public class ConsultarPDFbase64CompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ConsultarPDFbase64CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string exactly as returned; no Base64 decoding happens here, so a caller that wants
        /// bytes must convert it, for example with Convert.FromBase64String.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultarProformaPDFbase64 completion.
    /// </summary>
    public delegate void ConsultarProformaPDFbase64CompletedEventHandler(object sender, ConsultarProformaPDFbase64CompletedEventArgs e);

    public class ConsultarProformaPDFbase64CompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ConsultarProformaPDFbase64CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Gives the same undecoded string result as ConsultarPDFbase64.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ConsultarCompraPDFbase64 completion.
    /// </summary>
    public delegate void ConsultarCompraPDFbase64CompletedEventHandler(object sender, ConsultarCompraPDFbase64CompletedEventArgs e);

    public class ConsultarCompraPDFbase64CompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ConsultarCompraPDFbase64CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                // Throws when the call failed or was cancelled, before any text is returned.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for CargarCompraPDFbase64 completion; it is a separate call from
    /// ConsultarCompraPDFbase64 with the same string result.
    /// </summary>
    public delegate void CargarCompraPDFbase64CompletedEventHandler(object sender, CargarCompraPDFbase64CompletedEventArgs e);

    public class CargarCompraPDFbase64CompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CargarCompraPDFbase64CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// A string result that passes a null through and is guarded like the rest.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ListaCategoriasCabys completion, which returns a DataSet.
    /// </summary>
    public delegate void ListaCategoriasCabysCompletedEventHandler(object sender, ListaCategoriasCabysCompletedEventArgs e);

    public class ListaCategoriasCabysCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ListaCategoriasCabysCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Runs the outcome check before the DataSet is handed out.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ListaCatalogoCabys completion.
    /// </summary>
    public delegate void ListaCatalogoCabysCompletedEventHandler(object sender, ListaCatalogoCabysCompletedEventArgs e);

    public class ListaCatalogoCabysCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ListaCatalogoCabysCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The DataSet reply, which is null when element 0 is null.
        /// </summary>
        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDocsCompras completion.
    /// </summary>
    public delegate void BuscarListaDocsComprasCompletedEventHandler(object sender, BuscarListaDocsComprasCompletedEventArgs e);

    public class BuscarListaDocsComprasCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaDocsComprasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// A DataSet, available after a successful, uncancelled call.
        /// </summary>
        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaDocsComprasDetalle completion, separate from the
    /// BuscarListaDocsCompras pair.
    /// </summary>
    public delegate void BuscarListaDocsComprasDetalleCompletedEventHandler(object sender, BuscarListaDocsComprasDetalleCompletedEventArgs e);

    public class BuscarListaDocsComprasDetalleCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaDocsComprasDetalleCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Uses the same guard, so a failure surfaces as TargetInvocationException.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaTipoCompras completion.
    /// </summary>
    public delegate void BuscarListaTipoComprasCompletedEventHandler(object sender, BuscarListaTipoComprasCompletedEventArgs e);

    public class BuscarListaTipoComprasCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal BuscarListaTipoComprasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// A DataSet result, cast from element 0 after the check.
        /// </summary>
        public System.Data.DataSet Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for BuscarListaSucursales completion.
    /// </summary>
    public delegate void BuscarListaSucursalesCompletedEventHandler(object sender, BuscarListaSucursalesCompletedEventArgs e);

    public class BuscarListaSucursalesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        /// <summary>
        /// The base constructor takes the error, the cancellation flag and the user state.
        /// </summary>
        internal BuscarListaSucursalesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Data.DataSet Result
        {
            get
            {
                // Cancellation surfaces here as InvalidOperationException.
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ActualizarDocsCompras completion; the last two pairs return strings.
    /// </summary>
    public delegate void ActualizarDocsComprasCompletedEventHandler(object sender, ActualizarDocsComprasCompletedEventArgs e);

    public class ActualizarDocsComprasCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ActualizarDocsComprasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string reply from ActualizarDocsCompras, after the outcome check.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler type for ActualizarContrasenna completion.
    /// </summary>
    public delegate void ActualizarContrasennaCompletedEventHandler(object sender, ActualizarContrasennaCompletedEventArgs e);

    public class ActualizarContrasennaCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal ActualizarContrasennaCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The string reply of ActualizarContrasenna; the guard below makes a failed call throw
        /// here.
        /// </summary>
        public string Result
        {
            get
            {
                // Runs the same check as every getter: Error first, then Cancelled.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
