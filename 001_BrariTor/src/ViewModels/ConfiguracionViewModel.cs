/*
 * Backs the settings screen, where only the password change option is visible. That option is
 * placed in the first grid cell by the fila and columna counters, which advance in threes. The
 * password flow works in three steps. Opening the popup empties the three text fields. Saving
 * checks them, then calls the web service on a worker thread. When the reply is accepted, the new
 * password is stored in Settings, in the shared user held by MainViewModel and in the local
 * TUsuario table. ena_actualizar is false while the request runs and true again afterwards.
 */
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using GalaSoft.MvvmLight.Command;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model de la pantalla de configuración. Solo el cambio de contraseña tiene servicio;
    /// las demás opciones quedan ocultas.
    /// </summary>
    public class ConfiguracionViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Created in the constructor. It is used only after an accepted password change, to
        /// rewrite the stored TUsuario row with the updated user.
        /// </summary>
        private DataService dataService;
        /// <summary>
        /// Shared instance. Its _Usuario supplies the user name and issuer id sent with the
        /// request, and it receives the new password once the service accepts it.
        /// </summary>
        private MainViewModel MVM = MainViewModel.GetInstance();
        /// <summary>
        /// fila and columna hold the next free cell of the menu grid. CargarPosicionMenu reads them
        /// for each visible option, and SumarFilaColumna moves them forward afterwards.
        /// </summary>
        private int fila = 0;
        private int columna = 0;
        private bool att_ena_actualizar;
        private bool att_vi_info_principal;
        private bool att_vi_cambio_pass;
        private bool att_vi_direccion_exacta;
        private bool att_vi_disenno_pdf;
        private bool att_vi_actividades_economicas;
        private int att_gr_ro_info_principal;
        private int att_gr_co_info_principal;
        private int att_gr_ro_cambio_pass;
        private int att_gr_co_cambio_pass;
        private int att_gr_ro_direccion_exacta;
        private int att_gr_co_direccion_exacta;
        private int att_gr_ro_disenno_pdf;
        private int att_gr_co_disenno_pdf;
        private int att_gr_ro_actividades_economicas;
        private int att_gr_co_actividades_economicas;
        private string att_txt_pass_actual;
        private string att_txt_pass_nueva;
        private string att_txt_pass_repetir;
        #endregion
        #region Propiedades
        /// <summary>
        /// Bound flag that is false only while a password request is being processed. Validation
        /// failures return before it is cleared, so it stays true in those cases.
        /// </summary>
        public bool ena_actualizar
        {
            get { return this.att_ena_actualizar; }
            set { this.SetValue(ref this.att_ena_actualizar, value); }
        }
        public bool vi_info_principal
        {
            get { return this.att_vi_info_principal; }
            set { this.SetValue(ref this.att_vi_info_principal, value); }
        }
        public bool vi_cambio_pass
        {
            get { return this.att_vi_cambio_pass; }
            set { this.SetValue(ref this.att_vi_cambio_pass, value); }
        }
        public bool vi_direccion_exacta
        {
            get { return this.att_vi_direccion_exacta; }
            set { this.SetValue(ref this.att_vi_direccion_exacta, value); }
        }
        public bool vi_disenno_pdf
        {
            get { return this.att_vi_disenno_pdf; }
            set { this.SetValue(ref this.att_vi_disenno_pdf, value); }
        }
        public bool vi_actividades_economicas
        {
            get { return this.att_vi_actividades_economicas; }
            set { this.SetValue(ref this.att_vi_actividades_economicas, value); }
        }
        public int gr_ro_info_principal
        {
            get { return this.att_gr_ro_info_principal; }
            set { this.SetValue(ref this.att_gr_ro_info_principal, value); }
        }
        public int gr_co_info_principal
        {
            get { return this.att_gr_co_info_principal; }
            set { this.SetValue(ref this.att_gr_co_info_principal, value); }
        }
        public int gr_ro_cambio_pass
        {
            get { return this.att_gr_ro_cambio_pass; }
            set { this.SetValue(ref this.att_gr_ro_cambio_pass, value); }
        }
        public int gr_co_cambio_pass
        {
            get { return this.att_gr_co_cambio_pass; }
            set { this.SetValue(ref this.att_gr_co_cambio_pass, value); }
        }
        public int gr_ro_direccion_exacta
        {
            get { return this.att_gr_ro_direccion_exacta; }
            set { this.SetValue(ref this.att_gr_ro_direccion_exacta, value); }
        }
        public int gr_co_direccion_exacta
        {
            get { return this.att_gr_co_direccion_exacta; }
            set { this.SetValue(ref this.att_gr_co_direccion_exacta, value); }
        }
        public int gr_ro_disenno_pdf
        {
            get { return this.att_gr_ro_disenno_pdf; }
            set { this.SetValue(ref this.att_gr_ro_disenno_pdf, value); }
        }
        public int gr_co_disenno_pdf
        {
            get { return this.att_gr_co_disenno_pdf; }
            set { this.SetValue(ref this.att_gr_co_disenno_pdf, value); }
        }
        public int gr_ro_actividades_economicas
        {
            get { return this.att_gr_ro_actividades_economicas; }
            set { this.SetValue(ref this.att_gr_ro_actividades_economicas, value); }
        }
        public int gr_co_actividades_economicas
        {
            get { return this.att_gr_co_actividades_economicas; }
            set { this.SetValue(ref this.att_gr_co_actividades_economicas, value); }
        }
        public string txt_pass_actual
        {
            get { return this.att_txt_pass_actual; }
            set { this.SetValue(ref this.att_txt_pass_actual, value); }
        }
        public string txt_pass_nueva
        {
            get { return this.att_txt_pass_nueva; }
            set { this.SetValue(ref this.att_txt_pass_nueva, value); }
        }
        public string txt_pass_repetir
        {
            get { return this.att_txt_pass_repetir; }
            set { this.SetValue(ref this.att_txt_pass_repetir, value); }
        }
        #endregion
        #region Constructor
        public ConfiguracionViewModel()
        {
            // The data service must exist before any command runs, because a successful change
            // writes through it.
            dataService = new DataService();
            ena_actualizar = true;
            // The fields start empty, so the popup never opens with stale text from a previous
            // instance.
            LimpiarContrasennas();
            // The layout is computed once, when the view model is created. With fresh counters,
            // the password option lands in cell 0, 0.
            CargarPosicionMenu();
        }
        #endregion
        #region Comandos
        public ICommand btn_info_principal
        {
            get { return new RelayCommand(() => { }); }
        }
        public ICommand btn_cambio_pass
        {
            get { return new RelayCommand(btn_cambio_pass_Command); }
        }
        public ICommand btn_direccion_exacta
        {
            get { return new RelayCommand(() => { }); }
        }
        public ICommand btn_disenno_pdf
        {
            get { return new RelayCommand(() => { }); }
        }
        public ICommand btn_actividades_economicas
        {
            get { return new RelayCommand(() => { }); }
        }
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }
        public ICommand btp_gua_pass_nueva
        {
            get { return new RelayCommand(btp_gua_pass_nueva_Command); }
        }
        /// <summary>
        /// The fields are emptied before the popup is pushed, so text from a previous cancelled or
        /// failed attempt is never shown.
        /// </summary>
        private async void btn_cambio_pass_Command()
        {
            LimpiarContrasennas();
            await PopupNavigation.Instance.PushAsync(new ConfiguracionCambioPassPopup(), true);
        }
        /// <summary>
        /// The popup is closed first and the fields are emptied afterwards. The next opening clears
        /// them again, so either order leaves them blank.
        /// </summary>
        private async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            LimpiarContrasennas();
        }
        /// <summary>
        /// The checks run in order and only the first failure is shown: all three fields filled,
        /// then new equal to repeated. Example: "abc", "x1", "x2" fails the second check. A failed
        /// check returns before the loading popup is pushed and keeps the typed text.
        /// </summary>
        private async void btp_gua_pass_nueva_Command()
        {
            if (string.IsNullOrEmpty(txt_pass_actual) || string.IsNullOrEmpty(txt_pass_nueva) || string.IsNullOrEmpty(txt_pass_repetir))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "Por favor complete todos los campos", "Aceptar");
                return;
            }
            if (txt_pass_nueva != txt_pass_repetir)
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "La contraseña nueva y la repetida no coinciden", "Aceptar");
                return;
            }

            // From here on, every path pops this loading popup once before showing its message.
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            ena_actualizar = false;
            try
            {
                // Without a connection, no request is made and the typed fields are kept for
                // another try.
                if (await Utility.CheckConnection())
                {
                    // The values are copied into locals, so the background lambda captures fixed
                    // strings instead of reading bound properties from another thread.
                    string usuario = MVM._Usuario.Usuario;
                    string actual = txt_pass_actual;
                    string cedula = MVM._Usuario.CedulaEmisor;
                    string nueva = txt_pass_nueva;
                    // IWS is resolved through DependencyService and called on a worker thread. Its
                    // text reply is shown to the user whatever it contains.
                    string resp = await Task.Run(() => DependencyService.Get<IWS>().ActualizarContrasenna(usuario, actual, cedula, nueva));

                    // This pop removes the loading popup, leaving the password popup on top while
                    // the reply is shown.
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Cambiar Contraseña", resp, "Aceptar");

                    // Si el servicio aceptó el cambio, la nueva contraseña se guarda en el teléfono
                    // para las siguientes llamadas y se cierra la ventana.
                    if (!string.IsNullOrEmpty(resp) && !resp.Contains("Error"))
                    {
                        // Order matters here: Settings and the shared user are updated first. The
                        // table is then emptied and the updated user inserted, so it ends with
                        // that single row.
                        Settings.Contrasenna = nueva;
                        MVM._Usuario.Contrasena = nueva;
                        await dataService.DeleteAll<TUsuario>("TUsuario");
                        await dataService.Insert(MVM._Usuario);
                        // This second pop closes the password popup itself. It runs only when the
                        // reply had no "Error".
                        await PopupNavigation.Instance.PopAsync(true);
                        LimpiarContrasennas();
                    }
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                // The loading popup is removed and the exception message is shown. The typed
                // fields are kept.
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
            // Reached after success, a rejected reply, no connection or an exception, so the
            // action is always enabled again once the request ends.
            ena_actualizar = true;
        }
        #endregion
        #region Metodos
        private void LimpiarContrasennas()
        {
            txt_pass_actual = "";
            txt_pass_nueva = "";
            txt_pass_repetir = "";
        }

        //Cargar La Posicion y visualizacion de Menu
        void CargarPosicionMenu()
        {
            // Solo el cambio de contraseña tiene servicio; una opción oculta no ocupa lugar.
            vi_info_principal = false;
            // Only this option is visible. The hidden options get no cell, so they do not advance
            // the counters.
            vi_cambio_pass = true;
            vi_direccion_exacta = false;
            vi_disenno_pdf = false;
            vi_actividades_economicas = false;

            // On a fresh instance this gives row 0 and column 0. SumarFilaColumna then moves
            // columna to 1 for any later option.
            gr_ro_cambio_pass = fila;
            gr_co_cambio_pass = columna;
            SumarFilaColumna();
        }

        private void SumarFilaColumna()
        {
            // Avanza de izquierda a derecha en tres columnas y luego pasa a la siguiente fila.
            columna++;
            // Example: from fila 0 and columna 2, the increment makes columna 3, which resets it
            // to 0 and moves fila to 1.
            if (columna == 3)
            {
                columna = 0;
                fila++;
            }
        }
        #endregion
    }
}
