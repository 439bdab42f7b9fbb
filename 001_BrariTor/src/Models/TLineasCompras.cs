/*
 * Maps one purchase line to TLineasCompras. It is tied to TDocCompras only by sharing a Clave
 * value. Amounts are decimal, whereas the sales line classes use double.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TLineasCompras")]
    public class TLineasCompras
    {
        public string Clave { get; set; }
        public int Linea { get; set; }
        public string CodigoArticulo { get; set; }
        public decimal Cantidad { get; set; }
        public string UnidadMedida { get; set; }
        public string DetalleArticulo { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal MontoTotal { get; set; }
        public decimal MontoDescuento { get; set; }
        public decimal MontoOtroImpuesto { get; set; }
        public decimal MontoImpuesto { get; set; }
        public decimal MontoTotalLinea { get; set; }
        public string TipoDocExoneracion { get; set; }
        public string NumeroDocExoneracion { get; set; }
        public string NombreInstExoneracion { get; set; }
        /// <summary>
        /// Exemption data sits on each line here, since TDocCompras has none. This date is
        /// non-nullable, so a line without an exemption holds DateTime.MinValue unless one is set.
        /// </summary>
        public DateTime FechaEmisionExoneracion { get; set; }
        public decimal MontoExoneracion { get; set; }
        public int PorcentajeExoneracion { get; set; }
        public decimal PorcentajeImpuesto { get; set; }
        public string CodigoCatalogo { get; set; }
        public int EsServicio { get; set; }
    }
}
