/*
 * Xamarin.Forms page, built from compiled XAML, that ignores the hardware back button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarProformasPage : ContentPage
    {
        public ConsultarProformasPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press handled, so the page is not popped, whatever the base
            // call returned.
            return true;
        }
    }
}
