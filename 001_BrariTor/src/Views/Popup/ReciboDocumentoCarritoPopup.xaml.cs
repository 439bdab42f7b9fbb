/*
 * Popup page whose content is declared in its compiled XAML; the constructor only loads that
 * layout.
 */
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ReciboDocumentoCarritoPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public ReciboDocumentoCarritoPopup() {
            // Named XAML elements stay null until this call builds them.
            this.InitializeComponent();
        }
    }
}
