/*
 * About window that shows the licence holder and the licence limit. On load it rebuilds the
 * licence from the stored serial, takes the user name out of its user data and binds it through a
 * Testo object. A trial shows the remaining runs and hides the new-licence button, while a full
 * licence shows its expiry date. The new-licence button opens LicenseWin in change mode and saves
 * the serial afterwards if a valid one was entered.
 */
using LogicNP.CryptoLicensing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Telaio_equivalente
{
    /// <summary>
    /// Holds one bindable string. Setting Prova raises PropertyChanged so that a bound label
    /// refreshes.
    /// </summary>
    class Testo : INotifyPropertyChanged
    {
        string _prova;
        public string Prova
        {
            get { return _prova; }
            set { _prova = value; OnPropertyChanged("Prova"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// Same notifying pattern, for an Expiration_executions string.
    /// </summary>
    class TestoGenerico1 : INotifyPropertyChanged
    {
        string _prova;
        public string Expiration_executions
        {
            get { return _prova; }
            set { _prova = value; OnPropertyChanged("Expiration_executions"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    class TestoGenerico12 : INotifyPropertyChanged
    {
        string _prova2;
        public string Expiration_days
        {
            get { return _prova2; }
            set { _prova2 = value; OnPropertyChanged("Expiration_days"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// Logica di interazione per info.xaml
    /// </summary>
    public partial class Info : Window
    {
        public Info()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CryptoLicense license = new CryptoLicense(Var.serial, Var.validationKey);
            if (Var.trialversion)
            {
                // Remaining runs are the limit minus the count so far, for example 30 - 12 gives
                // "remaining execution: 18".
                string exec = (license.MaxExecutions - license.CurrentExecutions).ToString();

                string licencedata = license.UserData;//extract username and ID from the license data
                string username, UserID;
                GetNameLicense(licencedata, out username, out UserID);

                this.DataContext = new Testo { Prova = username};
                this.label_Copy2.Content = "remaining execution: " + exec;

                NewlicenseButton.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                string licencedata = license.UserData;//extract username and ID from the license data
                string username, UserID;
                GetNameLicense(licencedata, out username, out UserID);
                this.DataContext = new Testo { Prova = username };

                string date = license.DateExpires.ToString();
                this.label_Copy2.Content = "licensed until: " + date;

            }
        }
        private void NewlicenseButton_Click(object sender, RoutedEventArgs e)
        {
            //open the dialog for the insertion of the serial
            Var.changeLicense = true;
            // Var.changeLicense is set before ShowDialog because LicenseWin reads it on load to
            // show Cancel instead of Trial, then resets it. ShowDialog blocks until that window
            // closes, so Var.licenseprovided is read only after the user's choice.
            LicenseWin licwin = new LicenseWin();
            licwin.ShowDialog();
            //if the license has been provided write serial on file
            if (Var.licenseprovided)
            {
                MainWindow.Writeserial(Var.serial);
            }

        }
        /// <summary>
        /// Drops the first 16 characters, takes the name as the text before the first '#', and
        /// takes the ID as everything from 13 characters past that '#'. Example: remaining text
        /// "abc#" plus 12 other characters plus "42" gives name "abc" and ID "42". Without a '#',
        /// IndexOf returns -1 and Remove throws, as it also does on text shorter than 16.
        /// </summary>
        void GetNameLicense(string data, out string name , out string ID) //find username and ID on the extracted license data
        {
            data=data.Remove(0, 16);
            int indice = data.IndexOf('#');
            name= data.Remove(indice, data.Length - indice);
            ID = data.Remove(0, indice + 13);
        }
    }
}
