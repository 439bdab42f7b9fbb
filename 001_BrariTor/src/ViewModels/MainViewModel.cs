using BrariTor.Models;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model principal: guarda el usuario de la sesión y los view models de cada pantalla.
    /// </summary>
    public class MainViewModel
    {
        #region Propiedades
        public TUsuario _Usuario { get; set; }
        public LoginViewModel Login { get; set; }
        #endregion

        #region Constructor
        public MainViewModel()
        {
            // La instancia se guarda primero, porque los view models creados abajo la leen.
            instance = this;
            Login = new LoginViewModel();
        }
        #endregion

        #region Singleton
        private static MainViewModel instance;

        public static MainViewModel GetInstance()
        {
            if (instance == null)
            {
                return new MainViewModel();
            }
            return instance;
        }
        #endregion
    }
}
