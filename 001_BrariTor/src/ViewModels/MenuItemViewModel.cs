/*
 * Turns a menu entry into navigation: NavigateCommand runs Navigate, which closes the side menu,
 * stops if MainViewModel has no user yet, shows the loading popup, builds a fresh view model on
 * the MainViewModel singleton for the chosen PageName, pushes the matching page and then closes
 * the popup. The view model is set on the singleton before its page is created and pushed.
 */
using BrariTor.Views;
using BrariTor.Views.Popup;
using GalaSoft.MvvmLight.Command;
using Rg.Plugins.Popup.Services;
using System.Windows.Input;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// Opción del menú: crea el view model de su página y navega a ella.
    /// </summary>
    public class MenuItemViewModel
    {
        #region Propiedades
        public string Icon { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Must equal one of Navigate's case labels exactly, case included; any other value shows
        /// and closes the popup without navigating.
        /// </summary>
        public string PageName { get; set; }
        #endregion

        #region Comandos
        public ICommand NavigateCommand
        {
            // A new RelayCommand is created on every read, each one wrapping Navigate.
            get { return new RelayCommand(Navigate); }
        }

        /// <summary>
        /// This is async void, so the command starts it without waiting and nothing awaits its
        /// completion.
        /// </summary>
        private async void Navigate()
        {
            // Runs before the user check, so the side menu closes even when navigation is skipped.
            App.Master.IsPresented = false;
            MainViewModel MVM = MainViewModel.GetInstance();
            // El usuario se sigue cargando al iniciar la aplicación.
            if (MVM._Usuario == null)
            {
                return;
            }
            // The popup stays up while the view model and page are built; the PopAsync after the
            // switch removes it.
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            // Each case replaces the previous view model for that page, so reopening a page starts
            // from new state.
            switch (PageName)
            {
                case "FacturaTabbedPage":
                    MVM.Factura = new FacturaViewModel("Factura", null);
                    await App.Navigator.PushAsync(new FacturaTabbedPage());
                    break;
                case "ProformaTabbedPage":
                    MVM.Proforma = new ProformaViewModel();
                    await App.Navigator.PushAsync(new ProformaTabbedPage());
                    break;
                case "ConsultarProformasPage":
                    MVM.ConsultarProformas = new ConsultarProformasViewModel();
                    await App.Navigator.PushAsync(new ConsultarProformasPage());
                    break;
                case "ConsultarVentasPage":
                    MVM.ConsultarVentas = new ConsultarVentasViewModel();
                    await App.Navigator.PushAsync(new ConsultarVentasPage());
                    break;
                case "ConsultarDocSinEnviarPage":
                    MVM.ConsultarDocSinEnviar = new ConsultarDocSinEnviarViewModel();
                    await App.Navigator.PushAsync(new ConsultarDocSinEnviarPage());
                    break;
                case "ConsultarComprasPage":
                    // La primera carga del view model cierra la ventana "Cargando..." que queda aquí.
                    MVM.ConsultarCompras = new ConsultarComprasViewModel();
                    await App.Navigator.PushAsync(new ConsultarComprasPage());
                    return;
                case "ReciboTabbedPage":
                    MVM.Recibo = new ReciboViewModel();
                    await App.Navigator.PushAsync(new ReciboTabbedPage());
                    break;
                case "ProductosPage":
                    MVM.Producto = new ProductosViewModel();
                    await App.Navigator.PushAsync(new ProductosPage());
                    break;
                case "ActualizacionPage":
                    MVM.Actualizacion = new ActualizacionViewModel();
                    await App.Navigator.PushAsync(new ActualizacionPage());
                    break;
                case "ImpresionPage":
                    MVM.Impresion = new ImpresionViewModel();
                    await App.Navigator.PushAsync(new ImpresionPage());
                    break;
                case "ConfiguracionPage":
                    MVM.Configuracion = new ConfiguracionViewModel();
                    await App.Navigator.PushAsync(new ConfiguracionPage());
                    break;
            }
            // Reached for every case except ConsultarComprasPage, and also for an unmatched
            // PageName.
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion
    }
}
