/*
 * Page without code-behind logic; its layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProformaInicioPage : ContentPage
	{
		public ProformaInicioPage()
		{
			// Builds the controls declared in the XAML, so it must run before they are used.
			InitializeComponent();
		}
	}
}
