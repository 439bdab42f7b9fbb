using GalaSoft.MvvmLight.Command;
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
        }
        #endregion
    }
}
