/*
 * Maps a printer's name and size, both strings, to the TImpresora table.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TImpresora")]
    public class TImpresora
    {
        public string NombreImpresora { get; set; }
        public string TamannoImpresora { get; set; }
    }
}
