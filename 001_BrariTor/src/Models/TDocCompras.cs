/*
 * Maps a purchase document to the TDocCompras table: issuer details, dates, currency, taxes and
 * debit/credit totals. It also holds three status-and-message string pairs: EstadoDocHacienda,
 * EstadoRespHacienda and EstadoDocReceptor, each with its Mensaje counterpart.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TDocCompras")]
    public class TDocCompras
    {
        /// <summary>
        /// Clave is the primary key, so a second insert with the same Clave violates the key.
        /// TLineasCompras also has a Clave column, but no foreign key ties the two tables.
        /// </summary>
        [PrimaryKey]
        public string Clave { get; set; }
        public string CedulaReceptor { get; set; }
        public string TipoDocumento { get; set; }
        public string Sucursal { get; set; }
        public string CodigoActividad { get; set; }
        public string CompraVerificada { get; set; }
        public string EstadoDocHacienda { get; set; }
        public string Tipo { get; set; }
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaRecepcion { get; set; }
        public DateTime FechaEmision { get; set; }
        public string CedulaEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string TelefonoEmisor { get; set; }
        public string CorreoElectronicoEmisor { get; set; }
        public string Moneda { get; set; }
        public decimal Descuentos { get; set; }
        public decimal OtrosImpuestos { get; set; }
        public decimal ImpuestoVentas { get; set; }
        /// <summary>
        /// Debit and credit totals are separate decimal columns. Status fields such as
        /// CompraVerificada are free strings with no enforced set of values.
        /// </summary>
        public decimal Total_Debito { get; set; }
        public decimal Total_Credito { get; set; }
        public string EstadoRespHacienda { get; set; }
        public string MensajeRespHacienda { get; set; }
        public string EstadoDocReceptor { get; set; }
        public string MensajeDocReceptor { get; set; }
        public string NumeroConsecutivoResp { get; set; }
        public string TipoCompra { get; set; }
        public string MensajeDocHacienda { get; set; }
        public string TipoCompraActividad { get; set; }
    }
}
