/*
 * Maps the SQLite table TUsuario, one row per user. It holds credentials, the issuer's identity
 * and address data, four numbered activity code and description pairs, four document footers, and
 * many bool permission flags. No column has [PrimaryKey], so the table does not keep Usuario
 * unique. Several fields share names with string settings in Settings but differ in type, so
 * values copied between them must be converted.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TUsuario")]
    public class TUsuario
    {
        public string Usuario { get; set; }
        /// <summary>
        /// Spelled with one n, unlike Settings.Contrasenna, and stored here as a plain string
        /// column with no hashing in this class.
        /// </summary>
        public string Contrasena { get; set; }
        public string Nombre { get; set; }
        public Boolean BloquearVenta { get; set; }
        public string CodigoUsuario { get; set; }
        public string TipoUsuario { get; set; }
        public string CodigoBodega { get; set; }
        public string CedulaEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string TipoCedulaEmisor { get; set; }
        /// <summary>
        /// TipoCedulaEmisor and TipoCedulaEmisor1 are separate columns; neither one is derived from
        /// the other in this class.
        /// </summary>
        public string TipoCedulaEmisor1 { get; set; }
        public string ProvinciaEmisor { get; set; }
        public string CantonEmisor { get; set; }
        public string DistritoEmisor { get; set; }
        public string BarrioEmisor { get; set; }
        public string DireccionEmisor { get; set; }
        public string TelefonoEmisor { get; set; }
        public string CodigoPaisEmisor { get; set; }
        public string CorreoElectronicoEmisor { get; set; }
        public string ClaveAcceso { get; set; }
        public string PiePaginaDocsVentas1 { get; set; }
        public string PiePaginaDocsVentas2 { get; set; }
        public string PiePaginaDocsVentas3 { get; set; }
        public string PiePaginaDocsVentas4 { get; set; }
        public string UsaOtroImpuesto { get; set; }
        /// <summary>
        /// A bool here, while Settings.AppUsaERP stores the same-named value as a string.
        /// </summary>
        public bool AppUsaERP { get; set; }
        public bool AppClientesXUsuario { get; set; }
        public bool Bloqueado { get; set; }
        public bool HaceVentas { get; set; }
        public bool HaceDevoluciones { get; set; }
        public bool HaceRecibos { get; set; }
        public bool HacePreVentas { get; set; }
        public bool VentasSinExistencia { get; set; }
        public bool VentasRestringeCredito { get; set; }
        public bool ModificaPrecio { get; set; }
        public string Sucursal { get; set; }
        public string Terminal { get; set; }
        /// <summary>
        /// Activity codes come in four numbered pairs, 1 to 4, each code with its own description
        /// column.
        /// </summary>
        public string CodigoActividad1 { get; set; }
        public string DescripcionActividad1 { get; set; }
        public string CodigoActividad2 { get; set; }
        public string DescripcionActividad2 { get; set; }
        public string CodigoActividad3 { get; set; }
        public string DescripcionActividad3 { get; set; }
        public string CodigoActividad4 { get; set; }
        public string DescripcionActividad4 { get; set; }
        /// <summary>
        /// Four numbered bool flags, with the same 1 to 4 numbering as the activity columns.
        /// </summary>
        public bool DevuelveIva1 { get; set; }
        public bool DevuelveIva2 { get; set; }
        public bool DevuelveIva3 { get; set; }
        public bool DevuelveIva4 { get; set; }
        public bool ImprimeMontosPedidos { get; set; }
        /// <summary>
        /// A DateTime here, but Settings.SiguientePago is a string, so the date must be formatted
        /// when stored there and parsed when read back.
        /// </summary>
        public DateTime SiguientePago { get; set; }
        public bool PermiteClientesSinRegistrar { get; set; }
        public bool SugiereDescuentoMax { get; set; }
        public bool HaceBonificaciones { get; set; }
        public bool UsarCoordenadas { get; set; }
        public bool PermiteArticuloDuplicado { get; set; }
        public bool ConsultaCompras { get; set; }
    }
}
