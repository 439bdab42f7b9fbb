#pragma warning disable 1591

namespace BrariTor.Droid {
	
	
	/// <summary>
	///  Clase de recurso para manejar recursos específicos de la plataforma.
	/// </summary>
	public class Resource {
	}
}
#pragma warning restore 1591
