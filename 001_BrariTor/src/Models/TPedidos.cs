/*
 * Maps the SQLite table TPedidos, one row per document, with header data, totals and the client's
 * details copied into it. NumeroConsecutivo is the primary key, so a second insert with the same
 * number fails unless it is a replace. Money fields are double, and the location is held as
 * Latitud and Longitud strings.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TPedidos")]
    public class TPedidos
    {
        [PrimaryKey]
        public string NumeroConsecutivo { get; set; }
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
        public string Usuario { get; set; } 
        /// <summary>
        /// Boolean flag that SQLite stores as an integer, 0 or 1.
        /// </summary>
        public bool Enviado { get; set; }  
        public string NombreCliente { get; set; }
        public string TipoDocumento { get; set; }
        public string ClaveNumerica { get; set; }
        public string Latitud { get; set; } 
        public string Longitud { get; set; } 
        public string PlazoCreditoCliente { get; set; }
        }
}
