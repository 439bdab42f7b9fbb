/*
 * Code-behind for a popup page whose layout comes from its compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaAplicarPopup : PopupPage
    {
        public ProformaAplicarPopup()
        {
            // Builds the XAML-declared controls; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
