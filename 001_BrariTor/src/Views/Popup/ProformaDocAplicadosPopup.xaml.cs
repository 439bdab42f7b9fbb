/*
 * Code-behind for a popup page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaDocAplicadosPopup : PopupPage
    {
        public ProformaDocAplicadosPopup()
        {
            // Builds the XAML-defined content; named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
