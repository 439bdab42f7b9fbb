/*
 * A popup page from the Rg.Plugins.Popup library, whose content comes wholly from compiled XAML.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using BrariTor.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaClientesPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public FacturaClientesPopup()
        {
            // Builds the controls declared in the paired XAML; without it the popup shows empty.
            InitializeComponent();
        }
    }
}
