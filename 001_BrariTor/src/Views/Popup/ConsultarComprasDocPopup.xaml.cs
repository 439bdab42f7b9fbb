/*
 * Popup page whose content is defined entirely in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarComprasDocPopup : PopupPage
    {
        public ConsultarComprasDocPopup()
        {
            // Loads the XAML layout; without this call the popup has no content.
            InitializeComponent();
        }
    }
}
