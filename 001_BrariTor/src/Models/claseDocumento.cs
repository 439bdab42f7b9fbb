/*
 * Describes a whole document as an object graph. It holds header and customer fields, an array of
 * claseLinea lines (each with its own claseImpuestos taxes), and an array of claseReferencia
 * references. Unlike TDocumentos, it has no totals, no exemption fields and no Enviado flag.
 */
using System;

namespace BrariTor.Models
{
    public class claseDocumento
    {
        public string ClaveAcceso { get; set; }
        public string NumeroInterno { get; set; }
        public string CedulaEmisor { get; set; }
        public string TipoDocumento { get; set; }
        public DateTime FechaDocumento { get; set; }
        public string EsContingencia { get; set; }
        public string NombreCliente { get; set; }
        public string CedulaCliente { get; set; }
        public string TipoCedulaCliente { get; set; }
        /// <summary>
        /// ClienteExtranjero is a string here, as in TDocumentos, but a bool in TClientes.
        /// </summary>
        public string ClienteExtranjero { get; set; }
        public string ProvinciaCliente { get; set; }
        public string CantonCliente { get; set; }
        public string DistritoCliente { get; set; }
        public string BarrioCliente { get; set; }
        /// <summary>
        /// The address is OtrasSeñasCliente here and DireccionCliente in TDocumentos, so copying by
        /// property name misses it.
        /// </summary>
        public string OtrasSeñasCliente { get; set; }
        public string TelefonoCliente { get; set; }
        public string CodigoPaisCliente { get; set; }
        public string CorreoElectronicoCliente { get; set; }
        public string CondicionVenta { get; set; }
        public string PlazoCredito { get; set; }
        public string MedioPago { get; set; }
        public string MedioPago2 { get; set; }
        public string CodigoMoneda { get; set; }
        public double TipoCambio { get; set; }
        public string Observacion { get; set; }
        public string Sucursal { get; set; }
        public string Terminal { get; set; }
        public string Adicional1 { get; set; }
        public string Adicional2 { get; set; }
        public string Adicional3 { get; set; }
        public string Adicional4 { get; set; }
        public string Adicional5 { get; set; }
        public string Adicional6 { get; set; }
        public string Adicional7 { get; set; }
        public string Adicional8 { get; set; }
        public string Adicional9 { get; set; }
        public string Adicional10 { get; set; }
        public string PdfAdicionalBase64 { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Lineas and Referencias are public fields, not properties, so code that reflects only
        /// over properties will not see them. Both are null until assigned.
        /// </summary>
        public claseLinea[] Lineas;
        public claseReferencia[] Referencias;
        public string CodigoActividad { get; set; }
        public string CopiaCorreoElectronicoCliente { get; set; }
        public double TotalIVADevuelto { get; set; }
    }
}
