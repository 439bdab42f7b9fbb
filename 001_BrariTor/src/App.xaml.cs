/*
 * Picks the app's first page at startup. If the stored user or password is empty, or the stored
 * version differs from the running app's version, it shows the login page. Otherwise it loads the
 * saved user into the shared main view model and opens the master page.
 */
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrariTor
{
    public partial class App : Application
    {
        #region Propiedades
        /// <summary>
        /// Created in the constructor before either branch uses it, for clearing stored users or
        /// loading the saved one.
        /// </summary>
        private DataService dataService;

        public static NavigationPage Navigator
        {
            get;
            internal set;
        }
        public static MasterPage Master
        {
            get;
            internal set;
        }
        #endregion

        #region Genericas
        public App()
        {
            InitializeComponent();
            dataService = new DataService();

            //Get Version Actual App
            var version = DependencyService.Get<Interfaces.IVersionApp>().GetVersionNumber();

            if (string.IsNullOrEmpty(Settings.Usuario) ||
                     string.IsNullOrEmpty(Settings.Contrasenna) || 
                     version != Settings.Version)
            {
                // Only a version change wipes the stored credentials, permission flags and the
                // shared user. A missing user or password alone leaves the other settings as they
                // are.
                if (version != Settings.Version)
                {
                    Settings.Usuario = string.Empty;
                    Settings.Contrasenna = string.Empty;
                    Settings.Usuario_tem = string.Empty;
                    Settings.Contrasenna_tem = string.Empty;
                    Settings.HaceVentas = string.Empty;
                    Settings.HacePreVentas = string.Empty;
                    Settings.HaceDevoluciones = string.Empty;
                    Settings.HaceRecibos = string.Empty;
                    Settings.ConsultaCompras = string.Empty;
                    Settings.NombreEmisor = string.Empty;
                    Settings.SiguientePago = string.Empty;
                    Settings.AppUsaERP = string.Empty;
                    ViewModels.MainViewModel.GetInstance()._Usuario = null;
                }

                // Stored users are deleted on every path that leads to the login page.
                dataService.DeleteAll<TUsuario>("TUsuario");
                MainPage = new NavigationPage(new LoginPage());
            }
            else
            {
                //obtiene usuario guardado; la página principal se abre con el usuario ya cargado.
                // La carga corre fuera del hilo de la pantalla, que la espera, y un error se lanza
                // aquí.
                Task.Run(CargarUsuario).GetAwaiter().GetResult();
                // Built only after the wait above, so the shared user is already set when the
                // master page is created.
                MainPage = new MasterPage();
            }

        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Stores whatever the data service returns as the main view model's user, unchanged.
        /// </summary>
        private async Task CargarUsuario()
        {
            TUsuario _usuario = await dataService.ObtenerUsuario();
            ViewModels.MainViewModel.GetInstance()._Usuario = _usuario;
        }
        #endregion
    }
}
