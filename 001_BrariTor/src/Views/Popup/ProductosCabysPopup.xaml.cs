/*
 * A popup page whose whole content is declared in its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;
namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductosCabysPopup : PopupPage
    {
        public ProductosCabysPopup()
        {
            // Builds the XAML-declared controls, so it must run before any of them is touched.
            InitializeComponent();
        }
    }
}
