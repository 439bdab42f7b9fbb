/*
 * Defines a popup page, shown through the Rg.Plugins.Popup library, whose layout comes entirely
 * from its compiled XAML.
 */
namespace BrariTor.Views.Popup {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ConsultarDocSinEnviarLineasPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public ConsultarDocSinEnviarLineasPopup() {
            // Builds the XAML-defined visual tree; named elements stay unset until this runs.
            this.InitializeComponent();
        }
    }
}
