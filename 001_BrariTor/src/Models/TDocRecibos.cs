/*
 * Maps a receipt header to the TDocRecibos table, keyed by the string NumeroInterno. Amounts are
 * stored as double. The customer's name, ID and contact fields are stored on the receipt itself.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TDocRecibos")]
    public class TDocRecibos
    {
        [PrimaryKey]
        public string NumeroInterno { get; set; }
        public DateTime FechaEmision { get; set; }
        public string CodigoCliente { get; set; }
        public string CodigoMoneda { get; set; }
        public double TipoCambio { get; set; }
        public double Monto { get; set; }
        public double Interes { get; set; }
        public double Total { get; set; }
        public string MedioPago { get; set; }
        public string Observacion { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Enviado is a plain flag that nothing in this class sets. claseRecibo has no such flag,
        /// and it calls its number NumeroConsecutivo rather than NumeroInterno.
        /// </summary>
        public bool Enviado { get; set; }
        public string NombreCliente { get; set; }
        public string TipoDocumento { get; set; }
        public string ClaveNumerica { get; set; }
        public string CedulaCliente { get; set; }
        public string TipoCedulaCliente { get; set; }
        public string TelefonoCliente { get; set; }
        public string CorreoElectronicoCliente { get; set; }
    }
}
