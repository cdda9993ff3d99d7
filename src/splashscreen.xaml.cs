/*
 * Splash window with no logic of its own: OnClosing only passes the event on to the base Window,
 * leaving closing unchanged.
 */
using System.ComponentModel;
using System.Windows;
namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per splashscreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            
            base.OnClosing(e);
        }
    }
}
