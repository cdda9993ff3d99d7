using LogicNP.CryptoLicensing;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
namespace Telaio_equivalente
{
    public partial class LicenseWin : Window
    {
        public LicenseWin()
        {
            InitializeComponent();
        }
        private void TrialButton_Click(object sender, RoutedEventArgs e)//load trial
        {
            this.Close();
        }
        /// <summary>
        /// Only a key whose status is Licensed changes shared state. The window closes either way
        /// and the caller carries on.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            //extract the serial number from the license text box
            string serial = LicenseTextBox.Text;
            //verify the license
            CryptoLicense license = new CryptoLicense(serial, Var.validationKey);
            if (license.Status == LicenseStatus.Licensed)
            {
                MessageBox.Show("License accepted");
                // Callers read these flags after ShowDialog returns. For example, Info writes the
                // serial to file when licenseprovided is true.
                Var.serial = serial;
                Var.licenseprovided = true;
                Var.trialversion = false;
            }
            else
            {
                MessageBox.Show("License validation failed. The application will continue with the trial version");
            }
            this.Close();
        }

        /// <summary>
        /// Trial and Cancel share one close handler. changeLicense picks which one shows and is
        /// reset here, so the next opening gets the startup layout.
        /// </summary>
        private void LicenseManagementWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //text and visibility of the buttons change according to the situation
            if (Var.changeLicense==true)//if asking to a license change
            {
                CancelButton.Visibility = System.Windows.Visibility.Visible;
                TrialButton.Visibility = System.Windows.Visibility.Hidden;
            }
            else//if the program is starting
            {
                CancelButton.Visibility = System.Windows.Visibility.Hidden;
                TrialButton.Visibility = System.Windows.Visibility.Visible;
            }
            Var.changeLicense = false;
        }

    }
}
