/*
 * Popup page whose only behaviour is loading its XAML-defined layout when constructed.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformacionPopup : PopupPage
    {
		
        public InformacionPopup()
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            InitializeComponent();
        }
		
    }
}
