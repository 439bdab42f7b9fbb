/*
 * Checks that both credentials are filled in, checks connectivity, then asks the platform web
 * service to verify them on a background thread while a loading popup is shown. A first table with
 * at least one row means success. Its first row becomes the session user, which replaces the
 * stored user row, is set on the shared MainViewModel and has its permissions copied into Settings
 * as text. The menu is then rebuilt and the app switches to MasterPage.
 */
using BrariTor.Helpers;
using BrariTor.Interfaces;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views;
using BrariTor.Views.Popup;
using GalaSoft.MvvmLight.Command;
using Rg.Plugins.Popup.Services;
using System;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model de la pantalla de ingreso.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        #region Variables
        private DataService dataService;
        private string att_txt_usuario;
        private string att_txt_contrasenna;
        private bool att_ena_ingresar;
        #endregion
        #region Propiedades
        public string txt_usuario
        {
            get { return this.att_txt_usuario; }
            set { this.SetValue(ref this.att_txt_usuario, value); }
        }
        public string txt_contrasenna
        {
            get { return this.att_txt_contrasenna; }
            set { this.SetValue(ref this.att_txt_contrasenna, value); }
        }
        public bool ena_ingresar
        {
            get { return this.att_ena_ingresar; }
            set { this.SetValue(ref this.att_ena_ingresar, value); }
        }
        #endregion
        #region Constructor
        public LoginViewModel()
        {
            dataService = new DataService();
            txt_usuario = "";
            txt_contrasenna = "";
            ena_ingresar = true;
        }
        #endregion
        #region Comandos
        public ICommand btn_ingresar
        {
            get { return new RelayCommand(btn_ingresar_Command); }
        }
        private async void btn_ingresar_Command()
        {
            // Both fields are checked before any popup or network work, so a missing value costs
            // only an alert and leaves ena_ingresar untouched.
            if (string.IsNullOrEmpty(txt_usuario))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "Por favor digite el usuario", "Aceptar");
                return;
            }
            if (string.IsNullOrEmpty(txt_contrasenna))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "Por favor digite la contraseña", "Aceptar");
                return;
            }

            // From here ena_ingresar stays false until one of the four exits below (no connection,
            // rejected login, success, exception) pops the loading popup and sets it back to true.
            ena_ingresar = false;
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            try
            {
                if (!await Utility.CheckConnection())
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                    ena_ingresar = true;
                    return;
                }

                // Copies the bound values into locals, so the background call and the stored user
                // use the values from the moment of the tap, even if the fields change while the
                // request runs.
                string usuario = txt_usuario;
                string contrasenna = txt_contrasenna;
                // The service call returns its DataSet directly, so Task.Run keeps it off the UI
                // thread; the platform name, such as "Android" or "iOS", is sent along with the
                // credentials.
                DataSet ds = await Task.Run(() => DependencyService.Get<IWS>().VerificaAccesoAppOS(usuario, contrasenna, Device.RuntimePlatform));

                // El servicio rechaza el ingreso con una tabla sin filas.
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Alerta", "Usuario o contraseña incorrectos", "Aceptar");
                    ena_ingresar = true;
                    return;
                }

                // Only the first row is mapped; the credentials are then set from the typed
                // values, not taken from the row.
                TUsuario _usuario = Utility.ToObject<TUsuario>(ds.Tables[0].Rows[0]);
                _usuario.Usuario = usuario;
                _usuario.Contrasena = contrasenna;

                // La tabla guarda solo el usuario de la sesión.
                await dataService.DeleteAll<TUsuario>("TUsuario");
                await dataService.Insert(_usuario);
                MainViewModel.GetInstance()._Usuario = _usuario;

                Settings.Usuario = usuario;
                Settings.Contrasenna = contrasenna;
                // Permissions are stored as bool.ToString() text, "True" or "False", which
                // MainViewModel.Permiso parses back when building the menu.
                Settings.HaceVentas = _usuario.HaceVentas.ToString();
                Settings.HacePreVentas = _usuario.HacePreVentas.ToString();
                Settings.HaceDevoluciones = _usuario.HaceDevoluciones.ToString();
                Settings.HaceRecibos = _usuario.HaceRecibos.ToString();
                Settings.ConsultaCompras = _usuario.ConsultaCompras.ToString();
                Settings.AppUsaERP = _usuario.AppUsaERP.ToString();
                Settings.NombreEmisor = _usuario.NombreEmisor;
                Settings.SiguientePago = _usuario.SiguientePago.ToString("yyyy-MM-dd");
                // Sin la versión guardada, el siguiente inicio volvería a pedir el ingreso.
                Settings.Version = DependencyService.Get<IVersionApp>().GetVersionNumber();

                // LoadMenu reads Settings, so it must run after the permissions above are written;
                // otherwise the menu would reflect the previous user.
                MainViewModel.GetInstance().LoadMenu();
                // Only the password is cleared, so the user name stays filled in if the login page
                // is shown again.
                txt_contrasenna = "";
                await PopupNavigation.Instance.PopAsync(true);
                ena_ingresar = true;
                Application.Current.MainPage = new MasterPage();
            }
            catch (Exception ex)
            {
                // An exception from any step inside the try, including the service call or the
                // database writes, pops the loading popup and shows the exception message
                // unchanged.
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
                ena_ingresar = true;
            }
        }
        #endregion
    }
}
