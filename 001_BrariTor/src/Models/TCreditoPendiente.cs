/*
 * Maps a credit entry to the TCreditoPendiente table, with its original amount, pending balance,
 * dates and interest rate.
 */
using System;
using SQLite;

namespace BrariTor.Models
{
    [Table("TCreditoPendiente")]
    public class TCreditoPendiente
    {
        /// <summary>
        /// SQLite assigns this number on insert, and sqlite-net writes the new value back onto the
        /// inserted object.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int NumDocCreditoPendiente { get; set; }
        public string NumeroInterno { get; set; }
        public string TipoMovimiento { get; set; }
        public string DescripMovimiento { get; set; }
        public string CodigoCliente { get; set; }
        public decimal SaldoPendiente { get; set; }
        public decimal MontoOriginal { get; set; }
        public DateTime FechaEmision { get; set; }
        public DateTime FechaVence { get; set; }
        public DateTime FechaCalculaInt { get; set; }
        public decimal PorcentajeInteres { get; set; }
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// This is a string form of the due date. Nothing here keeps it in step with FechaVence.
        /// </summary>
        public string FechaVenceStr { get; set; }
    }
}
