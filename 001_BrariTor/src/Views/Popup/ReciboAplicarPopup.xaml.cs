/*
 * Popup page whose visible content comes entirely from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboAplicarPopup : PopupPage
    {
        public ReciboAplicarPopup()
        {
            // Builds the XAML layout, so any code added here must follow this call.
            InitializeComponent();
        }
    }
}
