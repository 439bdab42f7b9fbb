/*
 * Popup page whose layout is defined in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarVentasLineasRecibosPopup : PopupPage
    {
        public ConsultarVentasLineasRecibosPopup()
        {
            // Builds the XAML-defined controls; must run before any of them is used.
            InitializeComponent();
        }
    }
}
