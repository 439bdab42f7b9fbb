/*
 * Popup page with no logic of its own beyond building its compiled XAML layout; member-hiding
 * warnings CS0108 and CS0114 are suppressed.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CargandoPopup : PopupPage
    {
        public CargandoPopup()
        {
            InitializeComponent();
        }
    }
}
