/*
 * Maps an order line to TLineasPedidos, with separate percentage-and-amount pairs for sales tax
 * and other tax. Every property of claseDetallePedido has a same-named, same-typed match here.
 * This class adds NumeroConsecutivo and DetalleArticulo.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TLineasPedidos")]
    public class TLineasPedidos
    {
        public string NumeroConsecutivo { get; set; }
        public int Linea { get; set; }
        public string CodigoArticulo { get; set; }
        public double Cantidad { get; set; }
        public double PrecioUnitario { get; set; }
        public double SubTotal { get; set; }
        public double PorcentajeDescuento { get; set; }
        public double MontoDescuento { get; set; }
        public double PorcentajeImpuestoVenta { get; set; }
        public double MontoImpuestoVenta { get; set; }
        public double PorcentajeImpuestoOtro { get; set; }
        public double MontoImpuestoOtro { get; set; }
        public double TotalLinea { get; set; }
        public string DetalleArticulo { get; set; }
    }
}
