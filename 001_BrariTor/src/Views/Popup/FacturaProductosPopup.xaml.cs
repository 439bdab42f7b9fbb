/*
 * Code-behind for a popup page from Rg.Plugins.Popup whose layout comes from compiled XAML.
 */
namespace BrariTor.Views.Popup
{
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaProductosPopup : PopupPage
    {
        public FacturaProductosPopup()
        {
            // Loads the XAML-declared controls; skipping it leaves the popup empty.
            this.InitializeComponent();
        }
    }
}
