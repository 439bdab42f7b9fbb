/*
 * Defines a popup page, displayed over other pages, whose layout comes from XAML compiled at build
 * time.
 */
namespace BrariTor.Views.Popup {
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ProductosPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public ProductosPopup() {
            // Builds the controls declared in the XAML, so named elements can only be used after
            // this call.
            InitializeComponent();
        }
    }
}
