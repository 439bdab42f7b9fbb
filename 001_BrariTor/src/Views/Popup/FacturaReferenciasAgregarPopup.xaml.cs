/*
 * Popup page with no code-side logic; its layout comes from its XAML, compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaReferenciasAgregarPopup : PopupPage
    {
        public FacturaReferenciasAgregarPopup()
        {
            // Builds the XAML-defined content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
