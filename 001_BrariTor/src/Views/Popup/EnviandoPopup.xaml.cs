/*
 * A Rg.Plugins.Popup page whose content comes from its compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnviandoPopup : PopupPage
    {
        public EnviandoPopup()
        {
            // Loads the XAML-declared controls into this page.
            InitializeComponent();
        }
    }
}
