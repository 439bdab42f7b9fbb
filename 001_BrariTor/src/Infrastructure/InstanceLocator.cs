/*
 * Creates one MainViewModel in its constructor and exposes it through the settable Main property.
 */
using BrariTor.ViewModels;

namespace BrariTor.Infrastructure
{
    class InstanceLocator
    {
        public MainViewModel Main
        {
            get; set;
        }

        public InstanceLocator()
        {
            //inicializar
          Main = new MainViewModel();
        }
    }
}
