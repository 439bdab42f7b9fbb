/*
 * Builds the version label for the start page from the platform's IVersionApp service. It also
 * exposes commands that open the information popup, close it, and hand the fixed contact addresses
 * to the operating system through Launcher. The commands keep no state: each getter creates a
 * fresh RelayCommand, and the only stored value is the version text.
 */
using BrariTor.Interfaces;
using BrariTor.Views.Popup;
using GalaSoft.MvvmLight.Command;
using Rg.Plugins.Popup.Services;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model de la página de inicio y de la ventana de información.
    /// </summary>
    public class InicioViewModel : BaseViewModel
    {
        #region Variables
        // Medios de contacto de la ventana de información.
        private const string ContactoWhatsapp = "https://wa.me/50600000000";
        private const string ContactoFacebook = "https://www.facebook.com/examplecorp";
        private const string ContactoInstagram = "https://www.instagram.com/examplecorp";
        private const string ContactoCorreo = "mailto:info@example.com";
        private const string ContactoTelefono = "tel:+50600000000";
        private string att_txt_version;
        #endregion
        #region Propiedades
        public string txt_version
        {
            get { return this.att_txt_version; }
            set { this.SetValue(ref this.att_txt_version, value); }
        }
        #endregion
        #region Constructor
        public InicioViewModel()
        {
            IVersionApp version = DependencyService.Get<IVersionApp>();
            // Resolves the platform implementation once, at construction; for version "1.2.0" and
            // build "15" the label reads "Versión 1.2.0 (15)".
            txt_version = "Versión " + version.GetVersionNumber() + " (" + version.GetBuildNumber() + ")";
        }
        #endregion
        #region Comandos
        public ICommand btn_informacion
        {
            get { return new RelayCommand(btn_informacion_Command); }
        }
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }
        /// <summary>
        /// Launcher passes the URI to the operating system, so the scheme decides what opens: web
        /// links go to a browser or matching app, mailto goes to the mail client and tel goes to
        /// the dialer.
        /// </summary>
        public ICommand btp_whatsapp
        {
            get { return new RelayCommand(() => Launcher.OpenAsync(ContactoWhatsapp)); }
        }
        public ICommand btp_facebook
        {
            get { return new RelayCommand(() => Launcher.OpenAsync(ContactoFacebook)); }
        }
        public ICommand btp_instagram
        {
            get { return new RelayCommand(() => Launcher.OpenAsync(ContactoInstagram)); }
        }
        public ICommand btp_correo
        {
            get { return new RelayCommand(() => Launcher.OpenAsync(ContactoCorreo)); }
        }
        public ICommand btp_telefono
        {
            get { return new RelayCommand(() => Launcher.OpenAsync(ContactoTelefono)); }
        }
        private async void btn_informacion_Command()
        {
            await PopupNavigation.Instance.PushAsync(new InformacionPopup(), true);
        }
        /// <summary>
        /// Pops the topmost popup with animation, which closes the window pushed by
        /// btn_informacion_Command when that window is on top.
        /// </summary>
        private async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion
    }
}
