/*
 * Xamarin.Forms content page whose constructor builds its layout from XAML that is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FacturaReferenciasPage : ContentPage
	{
		public FacturaReferenciasPage()
		{
			// This must run before any control declared in the XAML is used.
			InitializeComponent();
		}

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
           
        }
    }
}
