/*
 * Carries one order line without its order number or item description. clasePedido holds an array
 * of these in Detalle. Each property matches a TLineasPedidos property by name and type.
 */
namespace BrariTor.Models
{
    public class claseDetallePedido
    {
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
    }
}
