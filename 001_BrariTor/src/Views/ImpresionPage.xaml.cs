/*
 * Xamarin.Forms page, built from its compiled XAML, that swallows the hardware back button so
 * users cannot leave it that way.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImpresionPage : ContentPage
    {
        public ImpresionPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the press as handled, so no back navigation happens, whatever
            // the base call returned.
            return true;
        }
    }
}
