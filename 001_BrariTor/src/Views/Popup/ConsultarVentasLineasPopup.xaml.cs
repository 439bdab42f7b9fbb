/*
 * Popup page whose layout comes entirely from its XAML, which is compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarVentasLineasPopup : PopupPage
    {
        public ConsultarVentasLineasPopup()
        {
            // Builds the controls declared in the XAML for this page.
            InitializeComponent();
        }
    }
}
