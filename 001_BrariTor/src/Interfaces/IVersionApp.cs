namespace BrariTor.Interfaces
{
    //la siguienete interfaz tiene como efecto regresar el número de la versión de la aplicación
    public interface IVersionApp
    {
        /// <summary>
        /// Version and build are separate values, so both can be shown or compared.
        /// </summary>
        string GetVersionNumber();
        string GetBuildNumber();
    }
}
