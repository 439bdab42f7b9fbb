/*
 * Xamarin.Forms page whose layout comes entirely from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReciboAplicarPage : ContentPage
	{
		public ReciboAplicarPage ()
		{
			// Builds the XAML-declared controls onto this page.
			InitializeComponent ();
		}
	}
}
