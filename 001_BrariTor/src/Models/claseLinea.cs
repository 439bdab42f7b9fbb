/*
 * Describes one document line with per-line exemption data and an array of claseImpuestos taxes.
 * It holds no computed subtotal, discount, tax or total; TLineas stores those.
 */
using System;

namespace BrariTor.Models
{
    public class claseLinea
    {
        public int Linea { get; set; }
        public string CodigoArticulo { get; set; }
        public double Cantidad { get; set; }
        public string DetalleArticulo { get; set; }
        public string EsServicio { get; set; }
        public double PrecioUnitario { get; set; }
        public double PorcentajeDescuento { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public string TipoDocExoneracion { get; set; }
        public string NumeroDocExoneracion { get; set; }
        public string NombreInstExoneracion { get; set; }
        public DateTime FechaEmisionExoneracion { get; set; }
        public double MontoExoneracion { get; set; }
        public int PorcentajeExoneracion { get; set; }
        public string CodigoCatalogo { get; set; }
        public string DescripcionCatalogo { get; set; }
        /// <summary>
        /// Impuestos is a public field that stays null until assigned, so callers must check it
        /// before iterating.
        /// </summary>
        public claseImpuestos[] Impuestos;
    }
}
