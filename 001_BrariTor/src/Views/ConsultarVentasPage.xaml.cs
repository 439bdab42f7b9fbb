/*
 * Code-behind for a compiled XAML page that loads its markup and keeps the hardware back button
 * from leaving.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarVentasPage : ContentPage
    {
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            // Returning true marks the press as handled, so the page is not popped; the base
            // result is discarded.
            return true;
        }

        public ConsultarVentasPage()
        {
            InitializeComponent();
        }
    }
}
