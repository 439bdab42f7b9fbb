/*
 * Code-behind for an Rg.Plugins.Popup popup page whose only work is loading its compiled XAML
 * layout.
 */
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaProductoCarritoPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ProformaProductoCarritoPopup()
        {
            // Builds the controls declared in XAML; without this call the popup would show
            // nothing.
            InitializeComponent();
        }
    }
}
