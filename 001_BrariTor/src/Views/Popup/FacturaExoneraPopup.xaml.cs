/*
 * Popup page, built on the Rg.Plugins.Popup base class, whose layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BrariTor.Views.Popup {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    
    public partial class FacturaExoneraPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public FacturaExoneraPopup() {
            // Builds the XAML-defined controls, so it must run before they are used.
            this.InitializeComponent();
        }
    }
}
