/*
 * Code-behind for a popup page from Rg.Plugins.Popup whose layout comes from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaImprimirPopup : PopupPage
    {
        public FacturaImprimirPopup()
        {
            // Builds the XAML-declared controls, so they exist before any other code uses them.
            InitializeComponent();
        }
    }
}
