/*
 * Code-behind for a Rg.Plugins.Popup page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarComprasCargarDoc64Popup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ConsultarComprasCargarDoc64Popup()
        {
            // Loads the controls declared in XAML; they are not available before this call.
            InitializeComponent();
        }
    }
}
