/*
 * Plain class holding only CodigoTipoPrecio, with no [Table] attribute.
 */
namespace BrariTor.Models
{
    public class TTiposPrecios
    {
        public string CodigoTipoPrecio { get; set; }
    }
}
