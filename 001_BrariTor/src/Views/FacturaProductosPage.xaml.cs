/*
 * Code-behind for a Xamarin.Forms page with compiled XAML that adds no logic beyond loading its
 * markup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaProductosPage : ContentPage
    {
        public FacturaProductosPage()
        {
            // Must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}
