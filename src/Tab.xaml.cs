/*
 * Window code-behind that builds its XAML layout when constructed and stops selection changes from
 * a list spreading further.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per Tab.xaml
    /// </summary>
    public partial class Tab : Window
    {
        public Tab()
        {
            InitializeComponent();
        }

        private void Lista_Masch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the bubbling event handled keeps parent handlers from reacting to it.
            e.Handled = true;
        }
    }
}
