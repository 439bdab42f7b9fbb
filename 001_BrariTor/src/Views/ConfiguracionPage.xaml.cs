/*
 * Code-behind page that builds its compiled XAML layout and keeps the hardware back button from
 * closing it.
 */
using BrariTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfiguracionPage : ContentPage
    {
        public ConfiguracionPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so Xamarin.Forms does not pop this page.
            return true;
        }
    }
}
