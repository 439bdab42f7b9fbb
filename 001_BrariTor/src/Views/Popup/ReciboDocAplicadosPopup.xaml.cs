/*
 * Code-behind for a popup page whose content comes entirely from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboDocAplicadosPopup : PopupPage
    {
        public ReciboDocAplicadosPopup()
        {
            // Loads the paired XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
