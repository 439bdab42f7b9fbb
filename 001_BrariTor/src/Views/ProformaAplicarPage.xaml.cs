/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using BrariTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaAplicarPage : ContentPage
    {
        public ProformaAplicarPage()
        {
            // Builds the page's controls from its XAML; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
