/*
 * Describes an order: header terms, totals, position as Latitud and Longitud strings, and a
 * Detalle array of claseDetallePedido lines.
 */
using System;

namespace BrariTor.Models
{
    public class clasePedido
    {
        public string NumeroConsecutivo { get; set; }
        public string TipoDocumento { get; set; }
        public DateTime FechaEmision { get; set; }
        public string CodigoCliente { get; set; }
        public string CodigoMoneda { get; set; }
        public double TipoCambio { get; set; }
        public string CondicionVenta { get; set; }
        public string PlazoCredito { get; set; }
        public double SubTotal { get; set; }
        public double Descuentos { get; set; }
        public double Impuestos { get; set; }
        public double Total { get; set; }
        public string Observacion { get; set; }
        public string Latitud { get; set; }
        public string Longitud { get; set; }
        /// <summary>
        /// Detalle is a public field that stays null until assigned. Nothing here checks that the
        /// totals equal the sum of the lines.
        /// </summary>
        public claseDetallePedido[] Detalle;
    }
}
