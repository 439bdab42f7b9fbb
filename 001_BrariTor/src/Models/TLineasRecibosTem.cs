/*
 * Maps rows of TLineasRecibosTem, which has the same columns as TLineasRecibos except
 * NumeroInterno. Linea is the primary key here, so each line number can appear only once in the
 * table. A plain insert with an existing Linea fails, while insert-or-replace overwrites the row.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TLineasRecibosTem")]
    public class TLineasRecibosTem
    {
        [PrimaryKey]
        public int Linea { get; set; }
        public string NumeroReferencia { get; set; }
        public string TipoMovimiento { get; set; }
        public string DescripMovimiento { get; set; }
        public double SaldoAnterior { get; set; }
        public double Monto { get; set; }
        public double SaldoActual { get; set; }
        public double Interes { get; set; }
        public double MontoTotal { get; set; }
        public DateTime FechaEmision { get; set; }
        public DateTime FechaVence { get; set; }
        public DateTime FechaCalculaInt { get; set; }
        public decimal PorcentajeInteres { get; set; }
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
    }
}
