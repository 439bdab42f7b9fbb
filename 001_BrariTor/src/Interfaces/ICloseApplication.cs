namespace BrariTor.Interfaces
{
    //el siguiente código es para con anterioridad poder cerrar la aplicación en ciertas ocasiones
    public interface ICloseApplication
    {
        /// <summary>
        /// Implemented per platform because shared Xamarin.Forms code has no call that ends the
        /// process.
        /// </summary>
        void closeApplication();
    }
}
