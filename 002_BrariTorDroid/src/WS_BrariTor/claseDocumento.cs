namespace BrariTor.Droid.WS_BrariTor
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseDocumento
    {
        private string claveAccesoField;

        private string numeroInternoField;

        private string cedulaEmisorField;

        private string tipoDocumentoField;

        private System.DateTime fechaDocumentoField;

        private string esContingenciaField;

        private string nombreClienteField;

        private string cedulaClienteField;

        private string tipoCedulaClienteField;

        private string clienteExtranjeroField;

        private string provinciaClienteField;

        private string cantonClienteField;

        private string distritoClienteField;

        private string barrioClienteField;

        private string otrasSeñasClienteField;

        private string otrasSenasClienteField;

        private string telefonoClienteField;

        private string codigoPaisClienteField;

        private string correoElectronicoClienteField;

        private string condicionVentaField;

        private string plazoCreditoField;

        private string medioPagoField;

        private string medioPago2Field;

        private string codigoMonedaField;

        private double tipoCambioField;

        private string observacionField;

        private string sucursalField;

        private string terminalField;

        private string adicional1Field;

        private string adicional2Field;

        private string adicional3Field;

        private string adicional4Field;

        private string adicional5Field;

        private string adicional6Field;

        private string adicional7Field;

        private string adicional8Field;

        private string adicional9Field;

        private string adicional10Field;

        private string pdfAdicionalBase64Field;

        private string usuarioField;

        private string codigoActividadField;

        private string copiaCorreoElectronicoClienteField;

        private double totalIVADevueltoField;

        private claseLinea[] lineasField;

        private claseReferencia[] referenciasField;

        private claseOtrosCargos[] otrosCargosField;

        public string ClaveAcceso
        {
            get
            {
                return this.claveAccesoField;
            }
            set
            {
                this.claveAccesoField = value;
            }
        }

        public string NumeroInterno
        {
            get
            {
                return this.numeroInternoField;
            }
            set
            {
                this.numeroInternoField = value;
            }
        }

        public string CedulaEmisor
        {
            get
            {
                return this.cedulaEmisorField;
            }
            set
            {
                this.cedulaEmisorField = value;
            }
        }

        public string TipoDocumento
        {
            get
            {
                return this.tipoDocumentoField;
            }
            set
            {
                this.tipoDocumentoField = value;
            }
        }

        public System.DateTime FechaDocumento
        {
            get
            {
                return this.fechaDocumentoField;
            }
            set
            {
                this.fechaDocumentoField = value;
            }
        }

        public string EsContingencia
        {
            get
            {
                return this.esContingenciaField;
            }
            set
            {
                this.esContingenciaField = value;
            }
        }

        public string NombreCliente
        {
            get
            {
                return this.nombreClienteField;
            }
            set
            {
                this.nombreClienteField = value;
            }
        }

        public string CedulaCliente
        {
            get
            {
                return this.cedulaClienteField;
            }
            set
            {
                this.cedulaClienteField = value;
            }
        }

        public string TipoCedulaCliente
        {
            get
            {
                return this.tipoCedulaClienteField;
            }
            set
            {
                this.tipoCedulaClienteField = value;
            }
        }

        public string ClienteExtranjero
        {
            get
            {
                return this.clienteExtranjeroField;
            }
            set
            {
                this.clienteExtranjeroField = value;
            }
        }

        public string ProvinciaCliente
        {
            get
            {
                return this.provinciaClienteField;
            }
            set
            {
                this.provinciaClienteField = value;
            }
        }

        public string CantonCliente
        {
            get
            {
                return this.cantonClienteField;
            }
            set
            {
                this.cantonClienteField = value;
            }
        }

        public string DistritoCliente
        {
            get
            {
                return this.distritoClienteField;
            }
            set
            {
                this.distritoClienteField = value;
            }
        }

        public string BarrioCliente
        {
            get
            {
                return this.barrioClienteField;
            }
            set
            {
                this.barrioClienteField = value;
            }
        }

        public string OtrasSeñasCliente
        {
            get
            {
                return this.otrasSeñasClienteField;
            }
            set
            {
                this.otrasSeñasClienteField = value;
            }
        }

        public string OtrasSenasCliente
        {
            get
            {
                return this.otrasSenasClienteField;
            }
            set
            {
                this.otrasSenasClienteField = value;
            }
        }

        public string TelefonoCliente
        {
            get
            {
                return this.telefonoClienteField;
            }
            set
            {
                this.telefonoClienteField = value;
            }
        }

        public string CodigoPaisCliente
        {
            get
            {
                return this.codigoPaisClienteField;
            }
            set
            {
                this.codigoPaisClienteField = value;
            }
        }

        public string CorreoElectronicoCliente
        {
            get
            {
                return this.correoElectronicoClienteField;
            }
            set
            {
                this.correoElectronicoClienteField = value;
            }
        }

        public string CondicionVenta
        {
            get
            {
                return this.condicionVentaField;
            }
            set
            {
                this.condicionVentaField = value;
            }
        }

        public string PlazoCredito
        {
            get
            {
                return this.plazoCreditoField;
            }
            set
            {
                this.plazoCreditoField = value;
            }
        }

        public string MedioPago
        {
            get
            {
                return this.medioPagoField;
            }
            set
            {
                this.medioPagoField = value;
            }
        }

        public string MedioPago2
        {
            get
            {
                return this.medioPago2Field;
            }
            set
            {
                this.medioPago2Field = value;
            }
        }

        public string CodigoMoneda
        {
            get
            {
                return this.codigoMonedaField;
            }
            set
            {
                this.codigoMonedaField = value;
            }
        }

        public double TipoCambio
        {
            get
            {
                return this.tipoCambioField;
            }
            set
            {
                this.tipoCambioField = value;
            }
        }

        public string Observacion
        {
            get
            {
                return this.observacionField;
            }
            set
            {
                this.observacionField = value;
            }
        }

        public string Sucursal
        {
            get
            {
                return this.sucursalField;
            }
            set
            {
                this.sucursalField = value;
            }
        }

        public string Terminal
        {
            get
            {
                return this.terminalField;
            }
            set
            {
                this.terminalField = value;
            }
        }

        public string Adicional1
        {
            get
            {
                return this.adicional1Field;
            }
            set
            {
                this.adicional1Field = value;
            }
        }

        public string Adicional2
        {
            get
            {
                return this.adicional2Field;
            }
            set
            {
                this.adicional2Field = value;
            }
        }

        public string Adicional3
        {
            get
            {
                return this.adicional3Field;
            }
            set
            {
                this.adicional3Field = value;
            }
        }

        public string Adicional4
        {
            get
            {
                return this.adicional4Field;
            }
            set
            {
                this.adicional4Field = value;
            }
        }

        public string Adicional5
        {
            get
            {
                return this.adicional5Field;
            }
            set
            {
                this.adicional5Field = value;
            }
        }

        public string Adicional6
        {
            get
            {
                return this.adicional6Field;
            }
            set
            {
                this.adicional6Field = value;
            }
        }

        public string Adicional7
        {
            get
            {
                return this.adicional7Field;
            }
            set
            {
                this.adicional7Field = value;
            }
        }

        public string Adicional8
        {
            get
            {
                return this.adicional8Field;
            }
            set
            {
                this.adicional8Field = value;
            }
        }

        public string Adicional9
        {
            get
            {
                return this.adicional9Field;
            }
            set
            {
                this.adicional9Field = value;
            }
        }

        public string Adicional10
        {
            get
            {
                return this.adicional10Field;
            }
            set
            {
                this.adicional10Field = value;
            }
        }

        public string PdfAdicionalBase64
        {
            get
            {
                return this.pdfAdicionalBase64Field;
            }
            set
            {
                this.pdfAdicionalBase64Field = value;
            }
        }

        public string Usuario
        {
            get
            {
                return this.usuarioField;
            }
            set
            {
                this.usuarioField = value;
            }
        }

        public string CodigoActividad
        {
            get
            {
                return this.codigoActividadField;
            }
            set
            {
                this.codigoActividadField = value;
            }
        }

        public string CopiaCorreoElectronicoCliente
        {
            get
            {
                return this.copiaCorreoElectronicoClienteField;
            }
            set
            {
                this.copiaCorreoElectronicoClienteField = value;
            }
        }

        public double TotalIVADevuelto
        {
            get
            {
                return this.totalIVADevueltoField;
            }
            set
            {
                this.totalIVADevueltoField = value;
            }
        }

        public claseLinea[] Lineas
        {
            get
            {
                return this.lineasField;
            }
            set
            {
                this.lineasField = value;
            }
        }

        public claseReferencia[] Referencias
        {
            get
            {
                return this.referenciasField;
            }
            set
            {
                this.referenciasField = value;
            }
        }

        public claseOtrosCargos[] OtrosCargos
        {
            get
            {
                return this.otrosCargosField;
            }
            set
            {
                this.otrosCargosField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseLinea
    {
        private int lineaField;

        private string codigoArticuloField;

        private double cantidadField;

        private string detalleArticuloField;

        private string esServicioField;

        private double precioUnitarioField;

        private double porcentajeDescuentoField;

        private double porcentajeImpuestoField;

        private string tipoDocExoneracionField;

        private string numeroDocExoneracionField;

        private string nombreInstExoneracionField;

        private System.DateTime fechaEmisionExoneracionField;

        private double montoExoneracionField;

        private int porcentajeExoneracionField;

        private string codigoCatalogoField;

        private string unidadMedidaField;

        private claseImpuestos[] impuestosField;

        public int Linea
        {
            get
            {
                return this.lineaField;
            }
            set
            {
                this.lineaField = value;
            }
        }

        public string CodigoArticulo
        {
            get
            {
                return this.codigoArticuloField;
            }
            set
            {
                this.codigoArticuloField = value;
            }
        }

        public double Cantidad
        {
            get
            {
                return this.cantidadField;
            }
            set
            {
                this.cantidadField = value;
            }
        }

        public string DetalleArticulo
        {
            get
            {
                return this.detalleArticuloField;
            }
            set
            {
                this.detalleArticuloField = value;
            }
        }

        public string EsServicio
        {
            get
            {
                return this.esServicioField;
            }
            set
            {
                this.esServicioField = value;
            }
        }

        public double PrecioUnitario
        {
            get
            {
                return this.precioUnitarioField;
            }
            set
            {
                this.precioUnitarioField = value;
            }
        }

        public double PorcentajeDescuento
        {
            get
            {
                return this.porcentajeDescuentoField;
            }
            set
            {
                this.porcentajeDescuentoField = value;
            }
        }

        public double PorcentajeImpuesto
        {
            get
            {
                return this.porcentajeImpuestoField;
            }
            set
            {
                this.porcentajeImpuestoField = value;
            }
        }

        public string TipoDocExoneracion
        {
            get
            {
                return this.tipoDocExoneracionField;
            }
            set
            {
                this.tipoDocExoneracionField = value;
            }
        }

        public string NumeroDocExoneracion
        {
            get
            {
                return this.numeroDocExoneracionField;
            }
            set
            {
                this.numeroDocExoneracionField = value;
            }
        }

        public string NombreInstExoneracion
        {
            get
            {
                return this.nombreInstExoneracionField;
            }
            set
            {
                this.nombreInstExoneracionField = value;
            }
        }

        public System.DateTime FechaEmisionExoneracion
        {
            get
            {
                return this.fechaEmisionExoneracionField;
            }
            set
            {
                this.fechaEmisionExoneracionField = value;
            }
        }

        public double MontoExoneracion
        {
            get
            {
                return this.montoExoneracionField;
            }
            set
            {
                this.montoExoneracionField = value;
            }
        }

        public int PorcentajeExoneracion
        {
            get
            {
                return this.porcentajeExoneracionField;
            }
            set
            {
                this.porcentajeExoneracionField = value;
            }
        }

        public string CodigoCatalogo
        {
            get
            {
                return this.codigoCatalogoField;
            }
            set
            {
                this.codigoCatalogoField = value;
            }
        }

        public string UnidadMedida
        {
            get
            {
                return this.unidadMedidaField;
            }
            set
            {
                this.unidadMedidaField = value;
            }
        }

        public claseImpuestos[] Impuestos
        {
            get
            {
                return this.impuestosField;
            }
            set
            {
                this.impuestosField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseImpuestos
    {
        private string codigoImpuestoField;

        private double porcentajeImpuestoField;

        private double montoImpuestoField;

        public string CodigoImpuesto
        {
            get
            {
                return this.codigoImpuestoField;
            }
            set
            {
                this.codigoImpuestoField = value;
            }
        }

        public double PorcentajeImpuesto
        {
            get
            {
                return this.porcentajeImpuestoField;
            }
            set
            {
                this.porcentajeImpuestoField = value;
            }
        }

        public double MontoImpuesto
        {
            get
            {
                return this.montoImpuestoField;
            }
            set
            {
                this.montoImpuestoField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "claseCliente", Namespace = "http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseCliente1
    {
        private string nombreClienteField;

        private string cedulaClienteField;

        private string tipoCedulaClienteField;

        private string clienteExtranjeroField;

        private string provinciaClienteField;

        private string cantonClienteField;

        private string distritoClienteField;

        private string barrioClienteField;

        private string otrasSeñasClienteField;

        private string telefonoClienteField;

        private string codigoPaisClienteField;

        private string correoElectronicoClienteField;

        private string esClienteAgropecuarioField;

        private string mensajeErrorField;

        public string NombreCliente
        {
            get
            {
                return this.nombreClienteField;
            }
            set
            {
                this.nombreClienteField = value;
            }
        }

        public string CedulaCliente
        {
            get
            {
                return this.cedulaClienteField;
            }
            set
            {
                this.cedulaClienteField = value;
            }
        }

        public string TipoCedulaCliente
        {
            get
            {
                return this.tipoCedulaClienteField;
            }
            set
            {
                this.tipoCedulaClienteField = value;
            }
        }

        public string ClienteExtranjero
        {
            get
            {
                return this.clienteExtranjeroField;
            }
            set
            {
                this.clienteExtranjeroField = value;
            }
        }

        public string ProvinciaCliente
        {
            get
            {
                return this.provinciaClienteField;
            }
            set
            {
                this.provinciaClienteField = value;
            }
        }

        public string CantonCliente
        {
            get
            {
                return this.cantonClienteField;
            }
            set
            {
                this.cantonClienteField = value;
            }
        }

        public string DistritoCliente
        {
            get
            {
                return this.distritoClienteField;
            }
            set
            {
                this.distritoClienteField = value;
            }
        }

        public string BarrioCliente
        {
            get
            {
                return this.barrioClienteField;
            }
            set
            {
                this.barrioClienteField = value;
            }
        }

        public string OtrasSeñasCliente
        {
            get
            {
                return this.otrasSeñasClienteField;
            }
            set
            {
                this.otrasSeñasClienteField = value;
            }
        }

        public string TelefonoCliente
        {
            get
            {
                return this.telefonoClienteField;
            }
            set
            {
                this.telefonoClienteField = value;
            }
        }

        public string CodigoPaisCliente
        {
            get
            {
                return this.codigoPaisClienteField;
            }
            set
            {
                this.codigoPaisClienteField = value;
            }
        }

        public string CorreoElectronicoCliente
        {
            get
            {
                return this.correoElectronicoClienteField;
            }
            set
            {
                this.correoElectronicoClienteField = value;
            }
        }

        public string EsClienteAgropecuario
        {
            get
            {
                return this.esClienteAgropecuarioField;
            }
            set
            {
                this.esClienteAgropecuarioField = value;
            }
        }

        public string MensajeError
        {
            get
            {
                return this.mensajeErrorField;
            }
            set
            {
                this.mensajeErrorField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseProductoWeb
    {
        private string codigoArticuloField;

        private string detalleArticuloField;

        private string esServicioField;

        private double precioUnitarioField;

        private double porcentajeDescuentoField;

        private double porcentajeImpuestoField;

        private string codigoCatalogoField;

        public string CodigoArticulo
        {
            get
            {
                return this.codigoArticuloField;
            }
            set
            {
                this.codigoArticuloField = value;
            }
        }

        public string DetalleArticulo
        {
            get
            {
                return this.detalleArticuloField;
            }
            set
            {
                this.detalleArticuloField = value;
            }
        }

        public string EsServicio
        {
            get
            {
                return this.esServicioField;
            }
            set
            {
                this.esServicioField = value;
            }
        }

        public double PrecioUnitario
        {
            get
            {
                return this.precioUnitarioField;
            }
            set
            {
                this.precioUnitarioField = value;
            }
        }

        public double PorcentajeDescuento
        {
            get
            {
                return this.porcentajeDescuentoField;
            }
            set
            {
                this.porcentajeDescuentoField = value;
            }
        }

        public double PorcentajeImpuesto
        {
            get
            {
                return this.porcentajeImpuestoField;
            }
            set
            {
                this.porcentajeImpuestoField = value;
            }
        }

        public string CodigoCatalogo
        {
            get
            {
                return this.codigoCatalogoField;
            }
            set
            {
                this.codigoCatalogoField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseCliente
    {
        private string codigoClienteField;

        private string cedulaClienteField;

        private string nombreClienteField;

        private string tipoCedulaClienteField;

        private string clienteExtranjeroField;

        private string provinciaClienteField;

        private string cantonClienteField;

        private string distritoClienteField;

        private string barrioClienteField;

        private string otrasSeñasClienteField;

        private string telefonoClienteField;

        private string codigoPaisClienteField;

        private string correoElectronicoClienteField;

        private string codigoZonaField;

        private double limiteCreditoField;

        private int diasCreditoField;

        private int porcentajeDescuentoField;

        private string codigoVendedorField;

        private string codigoCobradorField;

        private string codigoTipoPrecioField;

        private string codigoMonedaField;

        public string CodigoCliente
        {
            get
            {
                return this.codigoClienteField;
            }
            set
            {
                this.codigoClienteField = value;
            }
        }

        public string CedulaCliente
        {
            get
            {
                return this.cedulaClienteField;
            }
            set
            {
                this.cedulaClienteField = value;
            }
        }

        public string NombreCliente
        {
            get
            {
                return this.nombreClienteField;
            }
            set
            {
                this.nombreClienteField = value;
            }
        }

        public string TipoCedulaCliente
        {
            get
            {
                return this.tipoCedulaClienteField;
            }
            set
            {
                this.tipoCedulaClienteField = value;
            }
        }

        public string ClienteExtranjero
        {
            get
            {
                return this.clienteExtranjeroField;
            }
            set
            {
                this.clienteExtranjeroField = value;
            }
        }

        public string ProvinciaCliente
        {
            get
            {
                return this.provinciaClienteField;
            }
            set
            {
                this.provinciaClienteField = value;
            }
        }

        public string CantonCliente
        {
            get
            {
                return this.cantonClienteField;
            }
            set
            {
                this.cantonClienteField = value;
            }
        }

        public string DistritoCliente
        {
            get
            {
                return this.distritoClienteField;
            }
            set
            {
                this.distritoClienteField = value;
            }
        }

        public string BarrioCliente
        {
            get
            {
                return this.barrioClienteField;
            }
            set
            {
                this.barrioClienteField = value;
            }
        }

        public string OtrasSeñasCliente
        {
            get
            {
                return this.otrasSeñasClienteField;
            }
            set
            {
                this.otrasSeñasClienteField = value;
            }
        }

        public string TelefonoCliente
        {
            get
            {
                return this.telefonoClienteField;
            }
            set
            {
                this.telefonoClienteField = value;
            }
        }

        public string CodigoPaisCliente
        {
            get
            {
                return this.codigoPaisClienteField;
            }
            set
            {
                this.codigoPaisClienteField = value;
            }
        }

        public string CorreoElectronicoCliente
        {
            get
            {
                return this.correoElectronicoClienteField;
            }
            set
            {
                this.correoElectronicoClienteField = value;
            }
        }

        public string CodigoZona
        {
            get
            {
                return this.codigoZonaField;
            }
            set
            {
                this.codigoZonaField = value;
            }
        }

        public double LimiteCredito
        {
            get
            {
                return this.limiteCreditoField;
            }
            set
            {
                this.limiteCreditoField = value;
            }
        }

        public int DiasCredito
        {
            get
            {
                return this.diasCreditoField;
            }
            set
            {
                this.diasCreditoField = value;
            }
        }

        public int PorcentajeDescuento
        {
            get
            {
                return this.porcentajeDescuentoField;
            }
            set
            {
                this.porcentajeDescuentoField = value;
            }
        }

        public string CodigoVendedor
        {
            get
            {
                return this.codigoVendedorField;
            }
            set
            {
                this.codigoVendedorField = value;
            }
        }

        public string CodigoCobrador
        {
            get
            {
                return this.codigoCobradorField;
            }
            set
            {
                this.codigoCobradorField = value;
            }
        }

        public string CodigoTipoPrecio
        {
            get
            {
                return this.codigoTipoPrecioField;
            }
            set
            {
                this.codigoTipoPrecioField = value;
            }
        }

        public string CodigoMoneda
        {
            get
            {
                return this.codigoMonedaField;
            }
            set
            {
                this.codigoMonedaField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseDocsCreditoPendiente
    {
        private string numeroInternoField;

        private string tipoMovimientoField;

        private string descripMovimientoField;

        private string signoMovField;

        private string codigoClienteField;

        private System.DateTime fechaEmisionField;

        private System.DateTime fechaVenceField;

        private System.DateTime fechaCalculaIntField;

        private string codigoZonaField;

        private string codigoVendedorField;

        private string codigoCobradorField;

        private double saldoPendienteField;

        private double montoOriginalField;

        private double porcentajeInteresField;

        private string claveField;

        private string numeroConsecutivoField;

        public string NumeroInterno
        {
            get
            {
                return this.numeroInternoField;
            }
            set
            {
                this.numeroInternoField = value;
            }
        }

        public string TipoMovimiento
        {
            get
            {
                return this.tipoMovimientoField;
            }
            set
            {
                this.tipoMovimientoField = value;
            }
        }

        public string DescripMovimiento
        {
            get
            {
                return this.descripMovimientoField;
            }
            set
            {
                this.descripMovimientoField = value;
            }
        }

        public string SignoMov
        {
            get
            {
                return this.signoMovField;
            }
            set
            {
                this.signoMovField = value;
            }
        }

        public string CodigoCliente
        {
            get
            {
                return this.codigoClienteField;
            }
            set
            {
                this.codigoClienteField = value;
            }
        }

        public System.DateTime FechaEmision
        {
            get
            {
                return this.fechaEmisionField;
            }
            set
            {
                this.fechaEmisionField = value;
            }
        }

        public System.DateTime FechaVence
        {
            get
            {
                return this.fechaVenceField;
            }
            set
            {
                this.fechaVenceField = value;
            }
        }

        public System.DateTime FechaCalculaInt
        {
            get
            {
                return this.fechaCalculaIntField;
            }
            set
            {
                this.fechaCalculaIntField = value;
            }
        }

        public string CodigoZona
        {
            get
            {
                return this.codigoZonaField;
            }
            set
            {
                this.codigoZonaField = value;
            }
        }

        public string CodigoVendedor
        {
            get
            {
                return this.codigoVendedorField;
            }
            set
            {
                this.codigoVendedorField = value;
            }
        }

        public string CodigoCobrador
        {
            get
            {
                return this.codigoCobradorField;
            }
            set
            {
                this.codigoCobradorField = value;
            }
        }

        public double SaldoPendiente
        {
            get
            {
                return this.saldoPendienteField;
            }
            set
            {
                this.saldoPendienteField = value;
            }
        }

        public double MontoOriginal
        {
            get
            {
                return this.montoOriginalField;
            }
            set
            {
                this.montoOriginalField = value;
            }
        }

        public double PorcentajeInteres
        {
            get
            {
                return this.porcentajeInteresField;
            }
            set
            {
                this.porcentajeInteresField = value;
            }
        }

        public string Clave
        {
            get
            {
                return this.claveField;
            }
            set
            {
                this.claveField = value;
            }
        }

        public string NumeroConsecutivo
        {
            get
            {
                return this.numeroConsecutivoField;
            }
            set
            {
                this.numeroConsecutivoField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseDetallePedido
    {
        private int lineaField;

        private string codigoArticuloField;

        private double cantidadField;

        private double precioUnitarioField;

        private double subTotalField;

        private double porcentajeDescuentoField;

        private double montoDescuentoField;

        private double porcentajeImpuestoVentaField;

        private double montoImpuestoVentaField;

        private double porcentajeImpuestoOtroField;

        private double montoImpuestoOtroField;

        private double totalLineaField;

        public int Linea
        {
            get
            {
                return this.lineaField;
            }
            set
            {
                this.lineaField = value;
            }
        }

        public string CodigoArticulo
        {
            get
            {
                return this.codigoArticuloField;
            }
            set
            {
                this.codigoArticuloField = value;
            }
        }

        public double Cantidad
        {
            get
            {
                return this.cantidadField;
            }
            set
            {
                this.cantidadField = value;
            }
        }

        public double PrecioUnitario
        {
            get
            {
                return this.precioUnitarioField;
            }
            set
            {
                this.precioUnitarioField = value;
            }
        }

        public double SubTotal
        {
            get
            {
                return this.subTotalField;
            }
            set
            {
                this.subTotalField = value;
            }
        }

        public double PorcentajeDescuento
        {
            get
            {
                return this.porcentajeDescuentoField;
            }
            set
            {
                this.porcentajeDescuentoField = value;
            }
        }

        public double MontoDescuento
        {
            get
            {
                return this.montoDescuentoField;
            }
            set
            {
                this.montoDescuentoField = value;
            }
        }

        public double PorcentajeImpuestoVenta
        {
            get
            {
                return this.porcentajeImpuestoVentaField;
            }
            set
            {
                this.porcentajeImpuestoVentaField = value;
            }
        }

        public double MontoImpuestoVenta
        {
            get
            {
                return this.montoImpuestoVentaField;
            }
            set
            {
                this.montoImpuestoVentaField = value;
            }
        }

        public double PorcentajeImpuestoOtro
        {
            get
            {
                return this.porcentajeImpuestoOtroField;
            }
            set
            {
                this.porcentajeImpuestoOtroField = value;
            }
        }

        public double MontoImpuestoOtro
        {
            get
            {
                return this.montoImpuestoOtroField;
            }
            set
            {
                this.montoImpuestoOtroField = value;
            }
        }

        public double TotalLinea
        {
            get
            {
                return this.totalLineaField;
            }
            set
            {
                this.totalLineaField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class clasePedido
    {
        private string numeroConsecutivoField;

        private string tipoDocumentoField;

        private System.DateTime fechaEmisionField;

        private string codigoClienteField;

        private string codigoMonedaField;

        private double tipoCambioField;

        private string condicionVentaField;

        private string plazoCreditoField;

        private double subTotalField;

        private double descuentosField;

        private double impuestosField;

        private double totalField;

        private string observacionField;

        private string latitudField;

        private string longitudField;

        private claseDetallePedido[] detalleField;

        public string NumeroConsecutivo
        {
            get
            {
                return this.numeroConsecutivoField;
            }
            set
            {
                this.numeroConsecutivoField = value;
            }
        }

        public string TipoDocumento
        {
            get
            {
                return this.tipoDocumentoField;
            }
            set
            {
                this.tipoDocumentoField = value;
            }
        }

        public System.DateTime FechaEmision
        {
            get
            {
                return this.fechaEmisionField;
            }
            set
            {
                this.fechaEmisionField = value;
            }
        }

        public string CodigoCliente
        {
            get
            {
                return this.codigoClienteField;
            }
            set
            {
                this.codigoClienteField = value;
            }
        }

        public string CodigoMoneda
        {
            get
            {
                return this.codigoMonedaField;
            }
            set
            {
                this.codigoMonedaField = value;
            }
        }

        public double TipoCambio
        {
            get
            {
                return this.tipoCambioField;
            }
            set
            {
                this.tipoCambioField = value;
            }
        }

        public string CondicionVenta
        {
            get
            {
                return this.condicionVentaField;
            }
            set
            {
                this.condicionVentaField = value;
            }
        }

        public string PlazoCredito
        {
            get
            {
                return this.plazoCreditoField;
            }
            set
            {
                this.plazoCreditoField = value;
            }
        }

        public double SubTotal
        {
            get
            {
                return this.subTotalField;
            }
            set
            {
                this.subTotalField = value;
            }
        }

        public double Descuentos
        {
            get
            {
                return this.descuentosField;
            }
            set
            {
                this.descuentosField = value;
            }
        }

        public double Impuestos
        {
            get
            {
                return this.impuestosField;
            }
            set
            {
                this.impuestosField = value;
            }
        }

        public double Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }

        public string Observacion
        {
            get
            {
                return this.observacionField;
            }
            set
            {
                this.observacionField = value;
            }
        }

        public string Latitud
        {
            get
            {
                return this.latitudField;
            }
            set
            {
                this.latitudField = value;
            }
        }

        public string Longitud
        {
            get
            {
                return this.longitudField;
            }
            set
            {
                this.longitudField = value;
            }
        }

        public claseDetallePedido[] Detalle
        {
            get
            {
                return this.detalleField;
            }
            set
            {
                this.detalleField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://fe-service.example/WebServiceFEApp/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class claseDetalleRecibo
    {
        private string numeroReferenciaField;

        private string tipoMovimientoField;

        private double montoField;

        private double interesField;

        public string NumeroReferencia
        {
            get
            {
                return this.numeroReferenciaField;
            }
            set
            {
                this.numeroReferenciaField = value;
            }
        }

        public string TipoMovimiento
        {
            get
            {
                return this.tipoMovimientoField;
            }
            set
            {
                this.tipoMovimientoField = value;
            }
        }

        public double Monto
        {
            get
            {
                return this.montoField;
            }
            set
            {
                this.montoField = value;
            }
        }

        public double Interes
        {
            get
            {
                return this.interesField;
            }
            set
            {
                this.interesField = value;
            }
        }
    }
}
