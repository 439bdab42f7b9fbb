/*
 * Maps each customer's identity, address, contact details and credit terms to the TClientes table
 * through sqlite-net attributes. No column is marked [PrimaryKey], so the same customer can be
 * inserted twice.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TClientes")]
    public class TClientes
    {
        public string CodigoCliente { get; set; }
        public string CedulaCliente { get; set; }
        public string NombreCliente { get; set; }
        public string TipoCedulaCliente { get; set; }
        public bool ClienteExtranjero { get; set; }
        public string ProvinciaCliente { get; set; }
        public string CantonCliente { get; set; }
        public string DistritoCliente { get; set; }
        public string BarrioCliente { get; set; }
        public string DireccionCliente { get; set; }
        public string TelefonoCliente { get; set; }
        public string CodigoPaisCliente { get; set; }
        public string CorreoElectronicoCliente { get; set; }
        public string CodigoZona { get; set; }
        /// <summary>
        /// LimiteCredito is decimal here but double in TDocumentos. ClienteExtranjero is bool here
        /// but string there. Copying between the two classes needs conversion.
        /// </summary>
        public decimal LimiteCredito { get; set; }
        public int DiasCredito { get; set; }
        public int PorcentajeDescuento { get; set; }
        public string CodigoVendedor { get; set; }
        public string CodigoCobrador { get; set; }
        public string CodigoTipoPrecio { get; set; }
        public string CodigoMoneda { get; set; }
        public string Usuario { get; set; }
        public int PorcentajeIvaEspecial { get; set; }
    }
}
