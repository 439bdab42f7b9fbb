/*
 * Maps a full sales document to the TDocumentos table. It holds the header, a copy of the
 * customer's data, payment terms, ten free Adicional fields, totals, exemption data, and local
 * flags such as Enviado and Editar. Most property names match claseDocumento, but it has no Lineas
 * or Referencias arrays. TLineas and TImpuestos also carry a NumeroInterno column, though no
 * foreign key is declared.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TDocumentos")]
    public class TDocumentos
    {
        /// <summary>
        /// NumeroInterno is the string primary key, so inserting a second document with the same
        /// value violates the key.
        /// </summary>
        [PrimaryKey]
        public string NumeroInterno { get; set; }
        public string ClaveAcceso { get; set; }
        public string CedulaEmisor { get; set; }
        public string TipoDocumento { get; set; }
        public DateTime FechaDocumento { get; set; }       
        public string EsContingencia { get; set; }
        public string NombreCliente { get; set; }
        public string CedulaCliente { get; set; }
        public string TipoCedulaCliente { get; set; }
        /// <summary>
        /// ClienteExtranjero is a string here but a bool in TClientes, so it needs conversion when
        /// a customer's data is copied in.
        /// </summary>
        public string ClienteExtranjero { get; set; }
        public string ProvinciaCliente { get; set; }
        public string CantonCliente { get; set; }
        public string DistritoCliente { get; set; }
        public string BarrioCliente { get; set; }
        /// <summary>
        /// The address is DireccionCliente here but OtrasSeñasCliente in claseDocumento, so copying
        /// by property name leaves it behind.
        /// </summary>
        public string DireccionCliente { get; set; }        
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
        public bool Enviado { get; set; }
        public string ClaveNumerica { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Subtotal, Impuestos, Descuentos and Total are stored values. Nothing here derives them
        /// from line rows.
        /// </summary>
        public double Subtotal { get; set; }
        public double Impuestos { get; set; }
        public double Descuentos { get; set; }
        public double Total { get; set; }
        public string TipoDocExoneracion { get; set; }
        public string NumeroDocExoneracion { get; set; }
        public string NombreInstExoneracion { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so a document without an exemption still stores a date:
        /// DateTime.MinValue unless one is set.
        /// </summary>
        public DateTime FechaEmisionExoneracion { get; set; }
        public int PorcentajeExoneracion { get; set; }
        public string CodigoActividad { get; set; }
        public string CopiaCorreoElectronicoCliente { get; set; }
        public double TotalIVADevuelto { get; set; }
        public string CodigoCliente { get; set; }
        public double LimiteCredito { get; set; }
        public string PlazoCreditoCliente { get; set; }
        public string CodigoTipoPrecio { get; set; }
        public bool Editar { get; set; }
    }
}
