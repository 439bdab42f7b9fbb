/*
 * Describes a receipt. Its Detalle array of claseDetalleRecibo items is a public field, null until
 * assigned. Its number is NumeroConsecutivo, not the NumeroInterno used by TDocRecibos.
 */
using System;

namespace BrariTor.Models
{
    public class claseRecibo
    {
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public string CodigoCliente { get; set; }
        public string CodigoMoneda { get; set; }
        public double TipoCambio { get; set; }
        public double Total { get; set; }
        public string MedioPago { get; set; }
        public string Observacion { get; set; }
        public claseDetalleRecibo[] Detalle;
    }
}
