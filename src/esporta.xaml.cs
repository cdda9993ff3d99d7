/*
 * Export window: the export button asks for a project name, builds the mesh and load data, then
 * writes each ticked format to that name and closes. The two format check boxes enable or clear
 * their own pair of sub-options. export() reads a sub-option only when its parent is ticked, so a
 * Seismo or Midas variant is written only when both boxes are on.
 */
using Microsoft.Win32;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Serialization;
using Telaio_equivalente.Utility;
using Telaio_equivalente.Export;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per esporta.xaml
    /// </summary>
    public partial class Esporta : Window
    {
        public Esporta()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The dialog's result is not read. A cancelled dialog leaves FileName empty, which the
        /// check below treats as no export, and the window stays open.
        /// </summary>
        void export()
        {
            //
            //finestra di dialogo per la selezione della cartella e nome del progetto
            //

            SaveFileDialog expname = new SaveFileDialog();
            expname.Title = "Export";
            expname.CheckPathExists = true;
            expname.Filter = "Project name (*)|*";
            expname.FilterIndex = 1;
            expname.RestoreDirectory = false;
            expname.ShowDialog();

            System.Windows.Forms.FolderBrowserDialog expfolder = new System.Windows.Forms.FolderBrowserDialog();

            if (expname.FileName != "") 
            {
                // The mesh, node and edge steps run in this fixed order on every export, whichever
                // formats are ticked, and they run before any writer is called.
                CreaMesh mshex = new CreaMesh();
                mshex.creaMesh();
                mshex.crea_nodi();
                mshex.crea_nodi_M();
                mshex.crea_nodi_S_AVG();
                mshex.crea_nodi_M_AVG();

                Test_bordo testb2 = new Test_bordo();
                testb2.test_bordo();
                testb2.assegnocarico();

                string path = expname.FileName;

                // The sub-option checks are independent ifs, so ticking both variants writes both
                // to the same path.
                if (exp_Seismo.IsChecked == true)
                {
                    if (exp_Seismo_30.IsChecked == true)
                    { XMLEx xmlxp = new XMLEx(); xmlxp.xmlexp(path); }
                    if (exp_Seismo_AVG.IsChecked == true)
                    { XMLEx_AVG xmlxp = new XMLEx_AVG(); xmlxp.xmlexp_AVG(path); }                   
                }

                if (exp_Midas.IsChecked == true)
                {
                    // Each Midas variant runs its own node check on the mesh object built above
                    // before its writer runs.
                    if (exp_Midas_30.IsChecked == true)
                    { mshex.Checknodi_M(); MGT mgtxp = new MGT(); mgtxp.mgtexp(path); }
                    if (exp_Midas_AVG.IsChecked == true)
                    { mshex.Checknodi_M_AVG(); MGT_AVG mgtxp = new MGT_AVG(); mgtxp.mgtexp_AVG(path); }
                }
                this.Close();
            }


        }

        private void esporta_Click(object sender, RoutedEventArgs e)
        {
            export();
        }
        /// <summary>
        /// Handles both ticking and unticking of the parent box. The null checks matter because
        /// this can run while InitializeComponent is still setting initial states, before the
        /// sub-option fields are assigned. Unticking also clears the sub-options, so ticking the
        /// parent again never brings back an old choice.
        /// </summary>
        private void Seismo_Checked(object sender, RoutedEventArgs e)
        {
            if (exp_Seismo.IsChecked == true)
            {
                if (exp_Seismo_30 != null)
                    exp_Seismo_30.IsEnabled = true;
                if (exp_Seismo_AVG != null)
                    exp_Seismo_AVG.IsEnabled = true;
            }
            else
            {
                if (exp_Seismo_30 != null)
                {
                    exp_Seismo_30.IsChecked = false;
                    exp_Seismo_30.IsEnabled = false;
                }
                if (exp_Seismo_AVG != null)
                {
                    exp_Seismo_AVG.IsChecked = false;
                    exp_Seismo_AVG.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Same rule as Seismo_Checked, for the Midas box and its two sub-options.
        /// </summary>
        private void Midas_Checked(object sender, RoutedEventArgs e)
        {
            if (exp_Midas.IsChecked == true)
            {
                if (exp_Midas_30 != null)
                    exp_Midas_30.IsEnabled = true;
                if (exp_Midas_AVG != null)
                    exp_Midas_AVG.IsEnabled = true;
            }
            else
            {
                if (exp_Midas_30 != null)
                {
                    exp_Midas_30.IsChecked = false;
                    exp_Midas_30.IsEnabled = false;
                }
                if (exp_Midas_AVG != null)
                {
                    exp_Midas_AVG.IsChecked = false;
                    exp_Midas_AVG.IsEnabled = false;
                }
            }
        }

        private void Seismo_30_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void Seismo_AVG_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void Midas_30_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void Midas_AVG_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
