/*
 * Edits the masonry, concrete and steel materials, the ring-beam sections and the storey levels of
 * the model, and previews the selected ring-beam section. On load it copies the committed lists in
 * Variables into working lists in TempVar. Every Add, Modify and Delete handler changes only those
 * working lists, then rebuilds its combo box and reloads the form fields from them. ok_tab_Click
 * copies the working lists back into Variables and into this class's static lists before closing,
 * while cancel just closes. Levels, wall references and the in-use name list are different:
 * handlers change them in place on shared static lists as soon as they run. Every close recomputes
 * level elevations and wall heights and asks the main window to refresh its combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telaio_equivalente
{
    public partial class Definizione_Parametri : Window
    {
        /// <summary>
        /// Committed masonry list, held statically so it outlives the window. ok_tab_Click clears
        /// it and refills it with the same objects it puts into Variables.Mat_murList, so the two
        /// lists share those instances.
        /// </summary>
        public static List<Objects.Mat_mur> listmur = new List<Objects.Mat_mur>();
        /// <summary>
        /// Committed concrete list, filled the same way as listmur and only in ok_tab_Click.
        /// </summary>
        public static List<Objects.Mat_cls> listcls = new List<Objects.Mat_cls>();
        /// <summary>
        /// Committed steel list, filled the same way as listmur and only in ok_tab_Click.
        /// </summary>
        public static List<Objects.Mat_acc> listacc = new List<Objects.Mat_acc>();
        /// <summary>
        /// Storey levels in order from the bottom. Each Quota is the running sum of the Altezza of
        /// that level and of all levels below it (see change_level). Unlike the material lists it
        /// is edited in place and bound directly as the ItemsSource of LivelliGrid, so changes
        /// appear only after Items.Refresh.
        /// </summary>
        public static List<Objects.Livelli> listliv = new List<Objects.Livelli>();
        /// <summary>
        /// Committed ring-beam sections. The Closing handler reads them to subtract beam height
        /// from wall heights, and Window_Loaded reads them to mark each beam's concrete and steel
        /// as in use.
        /// </summary>
        public static List<Objects.Cordoli> listcord = new List<Objects.Cordoli>();
        private Objects.Livelli ultimo_liv;

        /// <summary>
        /// Choices for the masonry shear formulation combo box. The chosen string is stored
        /// unchanged in Mat_mur.FormTagl and matched back by string value in UpdateValMasonry and
        /// defaultmat_tab_Click.
        /// </summary>
        public string[] Formulazioni = new string[] { "Turnsek-Cacovic", "Mohr-Coulumb" };

        public Definizione_Parametri()
        {
            InitializeComponent();
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            model2.Unlock("EYESHOT-LICENSE-KEY");
            // With the origin symbol and grid hidden and a trimetric view set, the section preview
            // shows only the entities that DrawKerb adds.
            model2.GetOriginSymbol().Visible = false;
            model2.SetView(devDept.Eyeshot.viewType.Trimetric);
            model2.GetGrid().Visible = false;
        }

        //DEFINIZIONE MATERIALI

        private void Add_Masonry_Click(object sender, RoutedEventArgs e)
        {
            string SelectedName = n_mur.Text;
            Objects.Mat_mur muratura = new Objects.Mat_mur();
            muratura.Name = n_mur.Text;
            muratura.Fm = Convert.ToDouble(fm_mur.Text);
            muratura.Ft = Convert.ToDouble(ft_mur.Text);
            muratura.E = Convert.ToDouble(E_mur.Text);
            muratura.Strain = Convert.ToDouble(strain_mur.Text);
            muratura.Poiss = Convert.ToDouble(poisson_mur.Text);
            muratura.Dens = Convert.ToDouble(dens_mur.Text);
            muratura.Tau = Convert.ToDouble(tau_mur.Text);
            // The as cast leaves FormTagl null when no formulation is selected.
            muratura.FormTagl = Lista_Formulazioni.SelectedItem as string;
            muratura.FC = Convert.ToDouble(FC_mur.Text);

            bool match = false;
            foreach (Objects.Mat_mur i in TempVar.Mat_murListTemp)
            {
                if (SelectedName == i.Name)
                {
                    match = true;
                    break;
                }
            }
            if (match == false)
            {
                TempVar.Mat_murListTemp.Add(muratura);
                Dialog.Text = muratura.Name + " has been added";
                // Rebuilding the combo box selects the new entry and reloads its fields, which
                // also records it in Variables.Mat_selected[0].
                UpdateComboBoxMasonry(SelectedName);
            }
            else
            {
                Dialog.Text = "ATTENTION: " + muratura.Name + " has not been added since already exists";
            }
        }

        private void Mod_Masonry_Click(object sender, RoutedEventArgs e)
        {
            // The combo selection names the entry being replaced, and n_mur.Text gives the name it
            // takes, so Modify can also rename. A selection must exist or ToString() throws.
            string OldSelected = Lista_MatMur.SelectedItem.ToString();
            string SelectedName = n_mur.Text;
            Objects.Mat_mur muratura = new Objects.Mat_mur();
            muratura.Name = n_mur.Text;
            muratura.Fm = Convert.ToDouble(fm_mur.Text);
            muratura.Ft = Convert.ToDouble(ft_mur.Text);
            muratura.E = Convert.ToDouble(E_mur.Text);
            muratura.Strain = Convert.ToDouble(strain_mur.Text);
            muratura.Poiss = Convert.ToDouble(poisson_mur.Text);
            muratura.Dens = Convert.ToDouble(dens_mur.Text);
            muratura.Tau = Convert.ToDouble(tau_mur.Text);
            muratura.FormTagl = Lista_Formulazioni.SelectedItem.ToString();
            muratura.FC = Convert.ToDouble(FC_mur.Text);

            bool match = false;
            int count = -1;
            int index = -1;
            // The loop does not break, so if several entries share the old name the last one is
            // replaced. If none matches, index stays -1.
            foreach (Objects.Mat_mur i in TempVar.Mat_murListTemp)
            {
                count += 1;
                if (OldSelected == i.Name)
                {
                    match = true;
                    index = count;
                }
            }
            // The slot receives a new Mat_mur made by the one-argument constructor from the object
            // built from the form.
            TempVar.Mat_murListTemp[index] = new Objects.Mat_mur(muratura);
            if (match)
            {
                // Walls that refer to the old name are switched to the new one, so they keep
                // pointing at this material, and the in-use list follows them.
                foreach (Objects.Pareti i in MainWindow.listapareti)
                {
                    if (i.MatPar == OldSelected)
                    {
                        i.MatPar = n_mur.Text;
                    }
                }
                // Both renames act on MainWindow's shared lists, not on TempVar. They stay in
                // place even if the dialog is then closed with cancel.
                foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
                {
                    if (item.Name_mat == OldSelected)
                    {
                        item.Name_mat = n_mur.Text;
                    }
                }
                muratura.Name = n_mur.Text;
            }
            // The message uses the old name, while the rebuilt combo selects the new one taken
            // from n_mur.Text.
            Dialog.Text = OldSelected + " has been modified";
            UpdateComboBoxMasonry(SelectedName);
        }

        private void Rem_Masonry_Click(object sender, RoutedEventArgs e)
        {
            // Delete is refused when the selected name appears in MainWindow.listelem_usati, which
            // Window_Loaded rebuilds from the walls and the committed ring beams. That one list
            // holds names of every kind, so any matching in-use name blocks deletion.
            string OldSelected = Lista_MatMur.SelectedItem.ToString();
            bool matching = false;
            foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
            {
                if (item.Name_mat == OldSelected)
                {
                    matching = true;
                }
            }
            int count = -1;
            int index;
            if (matching == false)
            {
                foreach (Objects.Mat_mur i in TempVar.Mat_murListTemp)
                {
                    count += 1;
                    // The Count > 1 test keeps at least one masonry in the list. With a single
                    // entry nothing is removed and the Dialog text is left unchanged. Example:
                    // with entries A and B, deleting B removes index 1 and the combo then selects
                    // A.
                    if (OldSelected == i.Name && TempVar.Mat_murListTemp.Count > 1)
                    {
                        index = count;
                        TempVar.Mat_murListTemp.RemoveAt(index);
                        Dialog.Text = OldSelected + " has been removed";
                        break;
                    }
                }
            }
            else
            {
                Dialog.Text = OldSelected + " has not been removed since it is currently used";
            }
            // Whatever the outcome, the combo is rebuilt with the first entry selected, so the
            // form shows a material that exists.
            UpdateComboBoxMasonry(TempVar.Mat_murListTemp[0].Name);
        }

        private void Lista_MatMur_DropDownClosed(object sender, EventArgs e)
        {
            // Loads the fields of the entry chosen when the drop-down closes. A selection must
            // exist, or ToString() throws.
            UpdateValMasonry(Lista_MatMur.SelectedItem.ToString());
        }

        private void UpdateComboBoxMasonry(string SelectedName)
        {
            // Items are rebuilt from scratch in list order, so after each edit the combo mirrors
            // TempVar.Mat_murListTemp.
            Lista_MatMur.Items.Clear();
            for (int i = 0; i < TempVar.Mat_murListTemp.Count; i++)
            {
                string n = TempVar.Mat_murListTemp[i].Name;
                Lista_MatMur.Items.Add(n);
            }
            Lista_MatMur.SelectedItem = SelectedName;
            UpdateValMasonry(SelectedName);
        }

        private void UpdateValMasonry(string SelectedName)
        {
            // The loop does not break, so every entry with this name is written into the fields
            // and the last one wins. With no match, the fields and Mat_selected are left as they
            // were.
            for (int i = 0; i < TempVar.Mat_murListTemp.Count; i++)
            {
                if (TempVar.Mat_murListTemp[i].Name == SelectedName)
                {
                    n_mur.Text = SelectedName;
                    fm_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Fm);
                    ft_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Ft);
                    E_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].E);
                    dens_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Dens);
                    poisson_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Poiss);
                    strain_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Strain);
                    tau_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].Tau);
                    FC_mur.Text = Convert.ToString(TempVar.Mat_murListTemp[i].FC);
                    Lista_Formulazioni.SelectedItem = TempVar.Mat_murListTemp[i].FormTagl;
                    // Slots 0 to 3 of Mat_selected remember the masonry, concrete, steel and ring
                    // beam last shown, and Window_Loaded reads them to preselect. The slot is
                    // written straight away, not only when OK is pressed.
                    Variables.Mat_selected[0] = SelectedName;
                }
            }
        }

        private void Tab_NTC_mur_Click(object sender, RoutedEventArgs e)
        {
            // Opens the table window without blocking, owned by this one so it stays above it.
            // Agg_ntc below copies its tab_value into the masonry fields.
            Parametri_NTC18 wndNTC18 = new Parametri_NTC18();
            wndNTC18.Owner = this;
            wndNTC18.Show();
        }

        private void Add_Cls_Click(object sender, RoutedEventArgs e)
        {
            // Same add rule as for masonry, applied to the concrete working list: exact name
            // check, and parse errors throw before anything changes.
            string SelectedName = n_cls.Text;
            Objects.Mat_cls calcestruzzo = new Objects.Mat_cls();
            calcestruzzo.Name = n_cls.Text;
            calcestruzzo.Fm = Convert.ToDouble(fm_cls.Text);
            calcestruzzo.Ft = Convert.ToDouble(ft_cls.Text);
            calcestruzzo.E = Convert.ToDouble(E_cls.Text);
            calcestruzzo.Strain = Convert.ToDouble(strain_cls.Text);
            calcestruzzo.Dens = Convert.ToDouble(dens_cls.Text);
            calcestruzzo.FC = Convert.ToDouble(FC_cls.Text);

            bool match = false;
            foreach (Objects.Mat_cls i in TempVar.Mat_clsListTemp)
            {
                if (SelectedName == i.Name)
                {
                    match = true;
                    break;
                }
            }
            if (match == false)
            {
                TempVar.Mat_clsListTemp.Add(calcestruzzo);
                Dialog.Text = calcestruzzo.Name + " has been added";
                // UpdateComboBoxCls also refills the concrete selector on the ring-beam tab, so a
                // new concrete can be chosen there at once.
                UpdateComboBoxCls(SelectedName);
            }
            else
            {
                Dialog.Text = "ATTENTION: " + calcestruzzo.Name + " has not been added since already exists";
            }
        }

        private void Mod_Cls_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the entry named by the combo selection with the form values. No wall or
            // in-use name is renamed here, so references elsewhere keep the old name.
            string OldSelected = Lista_MatCls.SelectedItem.ToString();
            string SelectedName = n_cls.Text;
            Objects.Mat_cls calcestruzzo = new Objects.Mat_cls();
            calcestruzzo.Name = n_cls.Text;
            calcestruzzo.Fm = Convert.ToDouble(fm_cls.Text);
            calcestruzzo.Ft = Convert.ToDouble(ft_cls.Text);
            calcestruzzo.E = Convert.ToDouble(E_cls.Text);
            calcestruzzo.Strain = Convert.ToDouble(strain_cls.Text);
            calcestruzzo.Dens = Convert.ToDouble(dens_cls.Text);
            calcestruzzo.FC = Convert.ToDouble(FC_cls.Text);

            int count = -1;
            int index = -1;
            // Last match wins; index stays -1 when no entry has the old name.
            foreach (Objects.Mat_cls i in TempVar.Mat_clsListTemp)
            {
                count += 1;
                if (OldSelected == i.Name)
                {
                    index = count;
                }
            }
            TempVar.Mat_clsListTemp[index] = new Objects.Mat_cls(calcestruzzo);

            Dialog.Text = OldSelected + " has been modified";
            UpdateComboBoxCls(SelectedName);
        }

        private void Rem_Cls_Click(object sender, RoutedEventArgs e)
        {
            // Checked against the same shared in-use list as masonry, so a name blocks deletion
            // whichever kind of element it came from.
            string OldSelected = Lista_MatCls.SelectedItem.ToString();
            bool matching = false;
            foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
            {
                if (item.Name_mat == OldSelected)
                {
                    matching = true;
                }
            }
            int count = -1;
            int index;

            if (matching == false)
            {
                foreach (Objects.Mat_cls i in TempVar.Mat_clsListTemp)
                {
                    count += 1;
                    // Count > 1 keeps at least one concrete in the list; with a single entry
                    // nothing is removed.
                    if (OldSelected == i.Name && TempVar.Mat_clsListTemp.Count > 1)
                    {
                        index = count;
                        TempVar.Mat_clsListTemp.RemoveAt(index);
                        Dialog.Text = OldSelected + " has been removed";
                        break;
                    }
                }
            }
            else
            {
                Dialog.Text = OldSelected + " has not been removed since it is currently used";
            }
            // The combo is rebuilt with the first entry selected, whether or not anything was
            // removed.
            UpdateComboBoxCls(TempVar.Mat_clsListTemp[0].Name);
        }

        private void Lista_MatCls_DropDownClosed(object sender, EventArgs e)
        {
            UpdateValCls(Lista_MatCls.SelectedItem.ToString());
        }

        private void UpdateComboBoxCls(string SelectedName)
        {
            // Both the concrete tab's combo and the concrete selector on the ring-beam tab are
            // refilled from the same list, so a ring beam can pick only concrete that exists.
            // Clearing Lista_MatClsC drops its selection until a ring beam's fields are loaded
            // again.
            Lista_MatCls.Items.Clear();
            Lista_MatClsC.Items.Clear();
            for (int i = 0; i < TempVar.Mat_clsListTemp.Count; i++)
            {
                string n = TempVar.Mat_clsListTemp[i].Name;
                Lista_MatCls.Items.Add(n);
                Lista_MatClsC.Items.Add(n);
            }
            Lista_MatCls.SelectedItem = SelectedName;
            UpdateValCls(SelectedName);
        }

        private void UpdateValCls(string SelectedName)
        {
            // Last match wins; with no match, the fields and Mat_selected[1] are unchanged.
            for (int i = 0; i < TempVar.Mat_clsListTemp.Count; i++)
            {
                if (TempVar.Mat_clsListTemp[i].Name == SelectedName)
                {
                    n_cls.Text = SelectedName;
                    fm_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].Fm);
                    ft_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].Ft);
                    E_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].E);
                    dens_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].Dens);
                    strain_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].Strain);
                    FC_cls.Text = Convert.ToString(TempVar.Mat_clsListTemp[i].FC);
                    Variables.Mat_selected[1] = SelectedName;
                }
            }
        }

        private void Add_Acc_Click(object sender, RoutedEventArgs e)
        {
            // Same add rule as the other materials, applied to the steel working list.
            string SelectedName = n_acc.Text;
            Objects.Mat_acc acciaio = new Objects.Mat_acc();
            acciaio.Name = n_acc.Text;
            acciaio.Fy = Convert.ToDouble(fy_acc.Text);
            acciaio.E = Convert.ToDouble(E_acc.Text);
            acciaio.Dens = Convert.ToDouble(dens_acc.Text);
            acciaio.FC = Convert.ToDouble(FC_acc.Text);

            bool match = false;
            foreach (Objects.Mat_acc i in TempVar.Mat_accListTemp)
            {
                if (SelectedName == i.Name)
                {
                    match = true;
                    break;
                }
            }
            if (match == false)
            {
                TempVar.Mat_accListTemp.Add(acciaio);
                Dialog.Text = acciaio.Name + " has been added";
                // UpdateComboBoxAcc also refills the steel selector on the ring-beam tab.
                UpdateComboBoxAcc(SelectedName);
            }
            else
            {
                Dialog.Text = "ATTENTION: " + acciaio.Name + " has not been added since already exists";
            }
        }

        private void Mod_Acc_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the steel named by the combo selection. As with concrete, no reference
            // elsewhere is renamed.
            string OldSelected = Lista_MatAcc.SelectedItem.ToString();
            string SelectedName = n_acc.Text;
            Objects.Mat_acc acciaio = new Objects.Mat_acc();
            acciaio.Name = n_acc.Text;
            acciaio.Fy = Convert.ToDouble(fy_acc.Text);
            acciaio.E = Convert.ToDouble(E_acc.Text);
            acciaio.Dens = Convert.ToDouble(dens_acc.Text);
            acciaio.FC = Convert.ToDouble(FC_acc.Text);

            int count = -1;
            int index = -1;
            // Last match wins; index stays -1 when no entry has the old name.
            foreach (Objects.Mat_acc i in TempVar.Mat_accListTemp)
            {
                count += 1;
                if (OldSelected == i.Name)
                {
                    index = count;
                }
            }
            TempVar.Mat_accListTemp[index] = new Objects.Mat_acc(acciaio);
            Dialog.Text = OldSelected + " has been modified";
            UpdateComboBoxAcc(SelectedName);
        }

        private void Rem_Acc_Click(object sender, RoutedEventArgs e)
        {
            // Same in-use check as the other groups against the shared name list.
            string OldSelected = Lista_MatAcc.SelectedItem.ToString();
            bool matching = false;
            foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
            {
                if (item.Name_mat == OldSelected)
                {
                    matching = true;
                }
            }
            int count = -1;
            int index;
            if (matching == false)
            {
                foreach (Objects.Mat_acc i in TempVar.Mat_accListTemp)
                {
                    count += 1;
                    // Count > 1 keeps at least one steel in the list.
                    if (OldSelected == i.Name && TempVar.Mat_accListTemp.Count > 1)
                    {
                        index = count;
                        TempVar.Mat_accListTemp.RemoveAt(index);
                        Dialog.Text = OldSelected + " has been removed";
                        break;
                    }
                }
            }
            else
            {
                Dialog.Text = OldSelected + " has not been removed since it is currently used";
            }
            // The combo is rebuilt with the first entry selected.
            UpdateComboBoxAcc(TempVar.Mat_accListTemp[0].Name);
        }

        private void Lista_MatAcc_DropDownClosed(object sender, EventArgs e)
        {
            UpdateValAcc(Lista_MatAcc.SelectedItem.ToString());
        }

        private void UpdateComboBoxAcc(string SelectedName)
        {
            // Keeps the steel tab combo and the ring-beam steel selector in step; the latter loses
            // its selection until UpdateValCord sets it.
            Lista_MatAcc.Items.Clear();
            Lista_MatAccC.Items.Clear();
            for (int i = 0; i < TempVar.Mat_accListTemp.Count; i++)
            {
                string n = TempVar.Mat_accListTemp[i].Name;
                Lista_MatAcc.Items.Add(n);
                Lista_MatAccC.Items.Add(n);
            }
            Lista_MatAcc.SelectedItem = SelectedName;
            UpdateValAcc(SelectedName);
        }

        private void UpdateValAcc(string SelectedName)
        {
            // Last match wins; Mat_selected[2] records the steel shown.
            for (int i = 0; i < TempVar.Mat_accListTemp.Count; i++)
            {
                if (TempVar.Mat_accListTemp[i].Name == SelectedName)
                {
                    n_acc.Text = SelectedName;
                    fy_acc.Text = Convert.ToString(TempVar.Mat_accListTemp[i].Fy);
                    E_acc.Text = Convert.ToString(TempVar.Mat_accListTemp[i].E);
                    dens_acc.Text = Convert.ToString(TempVar.Mat_accListTemp[i].Dens);
                    FC_acc.Text = Convert.ToString(TempVar.Mat_accListTemp[i].FC);
                    Variables.Mat_selected[2] = SelectedName;
                }
            }
        }

        //CORDOLI

        private void Add_Cord_Click(object sender, RoutedEventArgs e)
        {
            // Builds a ring-beam section from the form. Bar counts are parsed as doubles like the
            // other fields. The concrete and steel names come from the ring-beam tab's selectors
            // and are null when nothing is selected there.
            string SelectedName = n_Cord.Text;
            Objects.Cordoli cord = new Objects.Cordoli();
            cord.Name = n_Cord.Text;
            cord.Altezza = Convert.ToDouble(H_Cord.Text);
            cord.Base = Convert.ToDouble(B_Cord.Text);
            cord.Copriferro = Convert.ToDouble(C_Cord.Text);
            cord.Nfinf = Convert.ToDouble(nferri_inf.Text);
            cord.Fiinf = Convert.ToDouble(dferri_inf.Text);
            cord.Nfsup = Convert.ToDouble(nferri_sup.Text);
            cord.Fisup = Convert.ToDouble(dferri_sup.Text);
            cord.Nbr = Convert.ToDouble(n_bracc.Text);
            cord.Pstaff = Convert.ToDouble(p_staff.Text);
            cord.Fistaff = Convert.ToDouble(d_staff.Text);
            cord.MaterialeCls = Lista_MatClsC.SelectedItem as string;
            cord.MaterialeAcc = Lista_MatAccC.SelectedItem as string;

            bool match = false;
            foreach (Objects.Cordoli i in TempVar.Mat_cordoliListTemp)
            {
                if (SelectedName == i.Name)
                {
                    match = true;
                    break;
                }
            }
            if (match == false)
            {
                TempVar.Mat_cordoliListTemp.Add(cord);
                Dialog2.Text = cord.Name + " has been added";
                // Dialog2 is the message line of the ring-beam tab. The refresh selects the new
                // section, loads it and redraws the preview through UpdateValCord.
                UpdateComboBoxCord(SelectedName);
            }
            else
            {
                Dialog2.Text = "ATTENTION: " + cord.Name + " has not been added since already exists";
            }
        }

        private void Mod_Cord_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the section named by the combo selection with the form values and can
            // rename it. Walls that refer to it through SezCord keep the old name.
            string OldSelected = Lista_Cord.SelectedItem.ToString();
            string SelectedName = n_Cord.Text;
            Objects.Cordoli cord = new Objects.Cordoli();
            cord.Name = n_Cord.Text;
            cord.Altezza = Convert.ToDouble(H_Cord.Text);
            cord.Base = Convert.ToDouble(B_Cord.Text);
            cord.Copriferro = Convert.ToDouble(C_Cord.Text);
            cord.Nfinf = Convert.ToDouble(nferri_inf.Text);
            cord.Fiinf = Convert.ToDouble(dferri_inf.Text);
            cord.Nfsup = Convert.ToDouble(nferri_sup.Text);
            cord.Fisup = Convert.ToDouble(dferri_sup.Text);
            cord.Nbr = Convert.ToDouble(n_bracc.Text);
            cord.Pstaff = Convert.ToDouble(p_staff.Text);
            cord.Fistaff = Convert.ToDouble(d_staff.Text);
            cord.MaterialeCls = Lista_MatClsC.SelectedItem as string;
            cord.MaterialeAcc = Lista_MatAccC.SelectedItem as string;

            int count = -1;
            int index = -1;
            // Last match wins; index stays -1 when no section has the old name.
            foreach (Objects.Cordoli i in TempVar.Mat_cordoliListTemp)
            {
                count += 1;
                if (OldSelected == i.Name)
                {
                    index = count;
                }
            }
            TempVar.Mat_cordoliListTemp[index] = new Objects.Cordoli(cord);
            Dialog2.Text = OldSelected + " has been modified";
            UpdateComboBoxCord(SelectedName);
        }

        private void Rem_Cord_Click(object sender, RoutedEventArgs e)
        {
            // A section name is in use when some wall with a ring beam lists it in SezCord, as
            // gathered by Window_Loaded.
            string OldSelected = Lista_Cord.SelectedItem.ToString();
            bool matching = false;
            foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
            {
                if (item.Name_mat == OldSelected)
                {
                    matching = true;
                }
            }
            int count = -1;
            int index;
            if (matching == false)
            {
                foreach (Objects.Cordoli i in TempVar.Mat_cordoliListTemp)
                {
                    count += 1;
                    // Count > 1 keeps at least one section in the list.
                    if (OldSelected == i.Name && TempVar.Mat_cordoliListTemp.Count > 1)
                    {
                        index = count;
                        TempVar.Mat_cordoliListTemp.RemoveAt(index);
                        Dialog2.Text = OldSelected + " has been removed";
                        break;
                    }
                }
            }
            else
            {
                Dialog2.Text = OldSelected + " has not been removed since it is currently used";
            }
            // The combo is rebuilt with the first section selected and drawn.
            UpdateComboBoxCord(TempVar.Mat_cordoliListTemp[0].Name);
        }

        private void Lista_Cord_DropDownClosed(object sender, EventArgs e)
        {
            UpdateValCord(Lista_Cord.SelectedItem.ToString());
        }

        private void UpdateComboBoxCord(string SelectedName)
        {
            // Rebuilds the section combo in list order, then selects and draws the requested
            // section.
            Lista_Cord.Items.Clear();
            for (int i = 0; i < TempVar.Mat_cordoliListTemp.Count; i++)
            {
                string n = TempVar.Mat_cordoliListTemp[i].Name;
                Lista_Cord.Items.Add(n);
            }
            Lista_Cord.SelectedItem = SelectedName;
            UpdateValCord(SelectedName);
        }

        private void UpdateValCord(string SelectedName)
        {
            for (int i = 0; i < TempVar.Mat_cordoliListTemp.Count; i++)
            {
                // Every entry with this name fills the fields, and each one also triggers a full
                // redraw; the last match is what remains on screen.
                if (TempVar.Mat_cordoliListTemp[i].Name == SelectedName)
                {
                    n_Cord.Text = SelectedName;
                    H_Cord.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Altezza);
                    B_Cord.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Base);
                    C_Cord.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Copriferro);
                    nferri_inf.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Nfinf);
                    dferri_inf.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Fiinf);
                    nferri_sup.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Nfsup);
                    dferri_sup.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Fisup);
                    n_bracc.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Nbr);
                    p_staff.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Pstaff);
                    d_staff.Text = Convert.ToString(TempVar.Mat_cordoliListTemp[i].Fistaff);
                    // Shows the materials this section refers to in the ring-beam selectors,
                    // matched by name string.
                    Lista_MatClsC.SelectedItem = TempVar.Mat_cordoliListTemp[i].MaterialeCls;
                    Lista_MatAccC.SelectedItem = TempVar.Mat_cordoliListTemp[i].MaterialeAcc;
                    // Slot 3 remembers the section for the next opening of the window.
                    Variables.Mat_selected[3] = SelectedName;
                    DrawKerb(SelectedName);
                }
            }
        }

        /// <summary>
        /// GotFocus bubbles up from child controls, so this redraws whenever anything in the tab
        /// takes focus. With no ring beam selected in Lista_Cord nothing is drawn.
        /// </summary>
        private void def_cord_GotFocus(object sender, RoutedEventArgs e)
        {
            DrawKerb(Lista_Cord.SelectedItem?.ToString());
        }

        private void DrawKerb(string SelectedName)
        {
            // Does nothing when no section has the name, which includes the null passed by
            // def_cord_GotFocus when nothing is selected. Each match clears the model first, so
            // only one section is ever shown.
            for (int i = 0; i < TempVar.Mat_cordoliListTemp.Count; i++)
            {
                if (TempVar.Mat_cordoliListTemp[i].Name == SelectedName)
                {
                    model2.Clear();

                    // The outline runs from the origin up the left side, across the top and down
                    // the right side. The section therefore spans x from 0 to Base and y from 0 to
                    // Altezza, in the same units as the cover.
                    devDept.Geometry.Point2D[] vertici = new devDept.Geometry.Point2D[4];
                    vertici[0] = new devDept.Geometry.Point2D(0, 0);
                    vertici[1] = new devDept.Geometry.Point2D(0, TempVar.Mat_cordoliListTemp[i].Altezza);
                    vertici[2] = new devDept.Geometry.Point2D(TempVar.Mat_cordoliListTemp[i].Base, TempVar.Mat_cordoliListTemp[i].Altezza);
                    vertici[3] = new devDept.Geometry.Point2D(TempVar.Mat_cordoliListTemp[i].Base, 0);
                    devDept.Eyeshot.Entities.Region section = devDept.Eyeshot.Entities.Region.CreatePolygon(vertici);

                    // An alpha of 100 out of 255 makes the section a semi-transparent grey, so the
                    // red bars drawn over it stand out.
                    model2.Entities.Add(section, System.Drawing.Color.FromArgb(100, 90, 90, 90));

                    // Nfinf is a double, so the loop draws one bar for each integer p below it. A
                    // count of 2 gives p = 0 and 1, and zero or a negative count draws no bottom
                    // bars.
                    for (int p = 0; p < TempVar.Mat_cordoliListTemp[i].Nfinf; p++)
                    {
                        // For bar p of Nfinf bottom bars the centre is x = cover + d/2 + p·(Base −
                        // 2·cover − d)/max(Nfinf − 1, 1) and y = cover + d/2, where d =
                        // Fiinf/1000. The first and last centres therefore sit d/2 inside the
                        // cover on each side, and the others are evenly spaced between them; a
                        // single bar sits at the first position. Example with the default
                        // section (Base 0.25, cover 0.025, Fiinf 12, two bars): d = 0.012, the
                        // first x is 0.031, the spacing is 0.188, the second x is 0.219 and y is
                        // 0.031. The third argument passed to CreateCircle is Fiinf/1000.
                        devDept.Eyeshot.Entities.Region rebar = devDept.Eyeshot.Entities.Region.CreateCircle
                            (TempVar.Mat_cordoliListTemp[i].Copriferro + TempVar.Mat_cordoliListTemp[i].Fiinf / 2000 + p * (TempVar.Mat_cordoliListTemp[i].Base - 2 * TempVar.Mat_cordoliListTemp[i].Copriferro - TempVar.Mat_cordoliListTemp[i].Fiinf / 1000) / Math.Max(TempVar.Mat_cordoliListTemp[i].Nfinf - 1, 1), TempVar.Mat_cordoliListTemp[i].Copriferro + TempVar.Mat_cordoliListTemp[i].Fiinf / 2000, TempVar.Mat_cordoliListTemp[i].Fiinf / 1000);

                        model2.Entities.Add(rebar, System.Drawing.Color.Red);
                    }
                    // Top bars use the same x spacing with Nfsup and Fisup, but y is measured down
                    // from the top: Altezza − cover − Fisup/2000. With the default section this is
                    // 0.25 − 0.025 − 0.006 = 0.219, mirroring the bottom row at 0.031.
                    for (int p = 0; p < TempVar.Mat_cordoliListTemp[i].Nfsup; p++)
                    {
                        devDept.Eyeshot.Entities.Region rebar = devDept.Eyeshot.Entities.Region.CreateCircle
                            (TempVar.Mat_cordoliListTemp[i].Copriferro + TempVar.Mat_cordoliListTemp[i].Fisup / 2000 + p * (TempVar.Mat_cordoliListTemp[i].Base - 2 * TempVar.Mat_cordoliListTemp[i].Copriferro - TempVar.Mat_cordoliListTemp[i].Fisup / 1000) / Math.Max(TempVar.Mat_cordoliListTemp[i].Nfsup - 1, 1), TempVar.Mat_cordoliListTemp[i].Altezza - TempVar.Mat_cordoliListTemp[i].Copriferro - TempVar.Mat_cordoliListTemp[i].Fisup / 2000, TempVar.Mat_cordoliListTemp[i].Fisup / 1000);

                        model2.Entities.Add(rebar, System.Drawing.Color.Red);
                    }
                    // Regen prepares the newly added entities for display, ZoomFit frames the
                    // section whatever its size, and Invalidate asks the control to repaint.
                    model2.Entities.Regen();
                    model2.ZoomFit();
                    model2.Invalidate();
                }
            }
        }

        //LIVELLI

        private void agg_liv_Click(object sender, RoutedEventArgs e)
        {
            // The new level is numbered one past the current count, so names run Level_1, Level_2
            // and on in list order, as long as deletions renumber the levels above. Its elevation
            // adds its height to the top level's Quota: with levels at 3.0 and 6.0, a new height
            // of 2.8 gives 8.8.
            Objects.Livelli liv = new Objects.Livelli();
            liv.Name = "Level_" + Convert.ToString(listliv.Count + 1);
            liv.Altezza = Convert.ToDouble(h_liv.Text);
            if (listliv.Count > 0)
            {
                liv.Quota = listliv[listliv.Count - 1].Quota + liv.Altezza;
            }
            else
            {
                liv.Quota = liv.Altezza;
            }
            listliv.Add(liv);
            // ItemsSource is already listliv after Window_Loaded, so Refresh is what makes the new
            // row appear. Assigning the same list again keeps the binding.
            LivelliGrid.Items.Refresh();
            LivelliGrid.ItemsSource = listliv;
            ultimo_liv = listliv.LastOrDefault();
        }

        private void Definizione_Parametri_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow).refresh_all_combobox();
            // Runs on OK, on cancel and on the window's own close box. Elevations are recomputed
            // before the loop below assigns each wall a height from its level.
            change_level();

            // A wall with a ring beam gets H = level height − height of the committed section
            // named in SezCord. For example, 3.0 − 0.25 = 2.75. A wall without one gets the full
            // level height. A wall whose level or section name matches nothing keeps its H.
            foreach (Objects.Pareti i in MainWindow.listapareti)
            {
                foreach (Objects.Livelli item in listliv)
                {
                    if (i.Livello == item.Name)
                    {
                        if (i.Cord)
                        {
                            // The lookup uses listcord, the committed list. On OK, Close runs
                            // after the working lists are copied, so newly confirmed section
                            // heights are already used here.
                            foreach (Objects.Cordoli j in listcord)
                            {
                                if (j.Name == i.SezCord)
                                {
                                    i.H = item.Altezza - j.Altezza;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            i.H = item.Altezza;
                        }
                    }
                }
            }

            // Leaves the close in effect.
            e.Cancel = false;
        }


        //NTC

        public void Agg_ntc()
        {
            // fm, t and E from the table are multiplied by 1000 before display, while w and FC are
            // copied unchanged. Only the text boxes change; nothing is stored until Add or Modify
            // is pressed.
            fm_mur.Text = Convert.ToString(Parametri_NTC18.tab_value.fm * 1000);
            tau_mur.Text = Convert.ToString(Parametri_NTC18.tab_value.t * 1000);
            E_mur.Text = Convert.ToString(Parametri_NTC18.tab_value.E * 1000);
            dens_mur.Text = Convert.ToString(Parametri_NTC18.tab_value.w);
            FC_mur.Text = Convert.ToString(Parametri_NTC18.tab_value.FC);
        }

        //GESTIONE LIVELLI

        private void LivelliGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void rim_levl_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the level selected in the grid, so a row must be selected. Walls on that
            // level are collected first and are removed only at the end, after the count check.
            Objects.Livelli tobeindeleted = LivelliGrid.SelectedItem as Objects.Livelli;
            List<Objects.Pareti> tbd1 = new List<Objects.Pareti>();
            foreach (Objects.Pareti i in MainWindow.listapareti)
            {
                if (i.Livello == tobeindeleted.Name)
                {
                    tbd1.Add(i);
                }
            }
            foreach (Objects.Livelli i in listliv)
            {
                // The deleted level was the bottom one and this is the level just above it, at
                // index 1. It becomes the new bottom, so its elevation is its own height.
                if ((listliv.IndexOf(i) - listliv.IndexOf(tobeindeleted)) == 1 & (listliv.IndexOf(i) == 1))
                {
                    foreach (Objects.Pareti j in MainWindow.listapareti)
                    {
                        if (j.Livello == i.Name)
                        {
                            // Renaming runs from the bottom up, and each level looks for walls
                            // under its own old name, Level_(index+1). A wall already moved to
                            // Level_k is therefore never matched again by a higher level.
                            j.Livello = "Level_" + listliv.IndexOf(i);
                        }
                    }
                    i.Name = "Level_" + listliv.IndexOf(i);
                    i.Quota = i.Altezza;
                }
                else
               if ((listliv.IndexOf(i) - listliv.IndexOf(tobeindeleted)) == 1)
                {
                    // The level directly above a deleted middle or top level stacks on index − 2.
                    // The entry at index − 1 is still the level being deleted, because removal
                    // happens after this loop.
                    foreach (Objects.Pareti j in MainWindow.listapareti)
                    {
                        if (j.Livello == i.Name)
                        {
                            j.Livello = "Level_" + listliv.IndexOf(i);
                        }
                    }
                    i.Name = "Level_" + listliv.IndexOf(i);
                    i.Quota = listliv.ElementAt(listliv.IndexOf(i) - 2).Quota + i.Altezza;
                }
                else if (listliv.IndexOf(i) > listliv.IndexOf(tobeindeleted))
                {
                    // Higher levels stack on index − 1, which this loop has already updated.
                    // Example: heights 3.0, 3.0, 2.8 and 3.2, with Level_2 deleted. Level_3
                    // becomes Level_2 at 3.0 + 2.8 = 5.8, and Level_4 becomes Level_3 at 5.8 + 3.2
                    // = 9.0.
                    foreach (Objects.Pareti j in MainWindow.listapareti)
                    {
                        if (j.Livello == i.Name)
                        {
                            j.Livello = "Level_" + listliv.IndexOf(i);
                        }
                    }
                    i.Name = "Level_" + listliv.IndexOf(i);
                    i.Quota = listliv.ElementAt(listliv.IndexOf(i) - 1).Quota + i.Altezza;
                }
            }
            // A lone level is never removed, and neither are its walls. With one level there is
            // nothing above it, so nothing was renamed either.
            if (listliv.Count > 1)
            {
                listliv.Remove(tobeindeleted);
                LivelliGrid.Items.Refresh();
                foreach (Objects.Pareti i in tbd1)
                {
                    MainWindow.listapareti.Remove(i);
                }
            }
        }

        private void refresh_tab_Click(object sender, RoutedEventArgs e)
        {
            // Recomputes every elevation from the heights as edited in the grid, then redraws the
            // rows.
            change_level();
            LivelliGrid.Items.Refresh();

            Objects.Livelli tobeindeleted = LivelliGrid.SelectedItem as Objects.Livelli;
        }

        private void ok_tab_Click(object sender, RoutedEventArgs e)
        {
            // Elevations are recomputed first, then the working material and section lists are
            // committed.
            change_level();
            LivelliGrid.Items.Refresh();

            Objects.Livelli tobeindeleted = LivelliGrid.SelectedItem as Objects.Livelli;


            // Each committed list is cleared and refilled with new objects built from the working
            // list. Each new object goes into both the Variables list and this class's static
            // list, so those two share instances while TempVar keeps its own.
            Variables.Mat_murList.Clear();
            listmur.Clear();
            for (int i = 0; i < TempVar.Mat_murListTemp.Count; i++)
            {
                Objects.Mat_mur muratura = new Objects.Mat_mur(TempVar.Mat_murListTemp[i]);

                Variables.Mat_murList.Add(muratura);
                listmur.Add(muratura);
            }
            Variables.Mat_clsList.Clear();
            listcls.Clear();
            for (int i = 0; i < TempVar.Mat_clsListTemp.Count; i++)
            {
                Objects.Mat_cls calcestruzzo = new Objects.Mat_cls(TempVar.Mat_clsListTemp[i]);
                Variables.Mat_clsList.Add(calcestruzzo);
                listcls.Add(calcestruzzo);
            }
            Variables.Mat_accList.Clear();
            listacc.Clear();
            for (int i = 0; i < TempVar.Mat_accListTemp.Count; i++)
            {
                Objects.Mat_acc acciaio = new Objects.Mat_acc(TempVar.Mat_accListTemp[i]);
                Variables.Mat_accList.Add(acciaio);
                listacc.Add(acciaio);
            }
            Variables.Mat_cordoliList.Clear();
            listcord.Clear();
            for (int i = 0; i < TempVar.Mat_cordoliListTemp.Count; i++)
            {
                Objects.Cordoli cord = new Objects.Cordoli(TempVar.Mat_cordoliListTemp[i]);
                Variables.Mat_cordoliList.Add(cord);
                listcord.Add(cord);
            }
            // Close fires the Closing handler, which reads listcord. That is why the copying above
            // must come first.
            Close();
        }

        private void cancel_tab_Click(object sender, RoutedEventArgs e)
        {
            // Closes without copying the working lists back. Their edits are dropped at the next
            // load, which clears TempVar. Level changes, wall renames and removed walls already
            // made stay in place.
            Close();
        }

        private void change_level()
        {
            // Recomputes elevations from the bottom up, and each level relies on the one below
            // having been updated earlier in the same loop. Heights 3.0, 3.0 and 2.8 give 3.0, 6.0
            // and 8.8. An empty list does nothing.
            foreach (Objects.Livelli i in listliv)
            {
                if (listliv.IndexOf(i) == 0)
                {
                    i.Quota = i.Altezza;
                }
                else
                {
                    i.Quota = listliv.ElementAt(listliv.IndexOf(i) - 1).Quota + i.Altezza; //Calcolo automatico della quote del livello     
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The formulation choices are bound first, so that assigning SelectedItem from a
            // stored FormTagl below can find its string.
            Lista_Formulazioni.ItemsSource = Formulazioni;

            // Each group repeats the same steps. The working list is rebuilt from the committed
            // one, the combo is filled, and the remembered selection's fields are loaded. If the
            // remembered name is gone, the fields keep their current text.
            string SelectedName = Variables.Mat_selected[0];
            Lista_MatMur.Items.Clear();
            // Cleared so that working edits left from an earlier cancelled session do not carry
            // over.
            TempVar.Mat_murListTemp.Clear();
            for (int i = 0; i < Variables.Mat_murList.Count; i++)
            {
                TempVar.Mat_murListTemp.Add(new Objects.Mat_mur(Variables.Mat_murList[i]));
                string n = Variables.Mat_murList[i].Name;
                Lista_MatMur.Items.Add(n);
                if (Variables.Mat_murList[i].Name == SelectedName)
                {
                    n_mur.Text = SelectedName;
                    fm_mur.Text = Convert.ToString(Variables.Mat_murList[i].Fm);
                    ft_mur.Text = Convert.ToString(Variables.Mat_murList[i].Ft);
                    E_mur.Text = Convert.ToString(Variables.Mat_murList[i].E);
                    dens_mur.Text = Convert.ToString(Variables.Mat_murList[i].Dens);
                    poisson_mur.Text = Convert.ToString(Variables.Mat_murList[i].Poiss);
                    strain_mur.Text = Convert.ToString(Variables.Mat_murList[i].Strain);
                    tau_mur.Text = Convert.ToString(Variables.Mat_murList[i].Tau);
                    FC_mur.Text = Convert.ToString(Variables.Mat_murList[i].FC);
                    Lista_Formulazioni.SelectedItem = Variables.Mat_murList[i].FormTagl;
                }
            }
            Lista_MatMur.SelectedItem = SelectedName;

            SelectedName = Variables.Mat_selected[1];
            Lista_MatCls.Items.Clear();
            // Both concrete combos are refilled. The ring-beam selector starts on the remembered
            // concrete, and the remembered section's own concrete replaces it further down if that
            // section is found.
            Lista_MatClsC.Items.Clear();
            TempVar.Mat_clsListTemp.Clear();
            for (int i = 0; i < Variables.Mat_clsList.Count; i++)
            {
                TempVar.Mat_clsListTemp.Add(new Objects.Mat_cls(Variables.Mat_clsList[i]));
                string n = Variables.Mat_clsList[i].Name;
                Lista_MatCls.Items.Add(n);
                Lista_MatClsC.Items.Add(n);
                if (Variables.Mat_clsList[i].Name == SelectedName)
                {
                    n_cls.Text = SelectedName;
                    fm_cls.Text = Convert.ToString(Variables.Mat_clsList[i].Fm);
                    ft_cls.Text = Convert.ToString(Variables.Mat_clsList[i].Ft);
                    E_cls.Text = Convert.ToString(Variables.Mat_clsList[i].E);
                    strain_cls.Text = Convert.ToString(Variables.Mat_clsList[i].Strain);
                    dens_cls.Text = Convert.ToString(Variables.Mat_clsList[i].Dens);
                    FC_cls.Text = Convert.ToString(Variables.Mat_clsList[i].FC);
                }
            }
            Lista_MatCls.SelectedItem = SelectedName;
            Lista_MatClsC.SelectedItem = SelectedName;

            SelectedName = Variables.Mat_selected[2];
            // The steel tab combo and the ring-beam steel selector are refilled together in the
            // same way.
            Lista_MatAcc.Items.Clear();
            Lista_MatAccC.Items.Clear();
            TempVar.Mat_accListTemp.Clear();
            for (int i = 0; i < Variables.Mat_accList.Count; i++)
            {
                TempVar.Mat_accListTemp.Add(new Objects.Mat_acc(Variables.Mat_accList[i]));
                string n = Variables.Mat_accList[i].Name;
                Lista_MatAcc.Items.Add(n);
                Lista_MatAccC.Items.Add(n);
                if (Variables.Mat_accList[i].Name == SelectedName)
                {
                    n_acc.Text = SelectedName;
                    fy_acc.Text = Convert.ToString(Variables.Mat_accList[i].Fy);
                    E_acc.Text = Convert.ToString(Variables.Mat_accList[i].E);
                    dens_acc.Text = Convert.ToString(Variables.Mat_accList[i].Dens);
                    FC_acc.Text = Convert.ToString(Variables.Mat_accList[i].FC);
                }
            }
            Lista_MatAcc.SelectedItem = SelectedName;
            Lista_MatAccC.SelectedItem = SelectedName;

            SelectedName = Variables.Mat_selected[3];
            Lista_Cord.Items.Clear();
            // The remembered section's materials are assigned to the ring-beam selectors last, so
            // they take priority over the concrete and steel preselections above.
            TempVar.Mat_cordoliListTemp.Clear();
            for (int i = 0; i < Variables.Mat_cordoliList.Count; i++)
            {
                TempVar.Mat_cordoliListTemp.Add(new Objects.Cordoli(Variables.Mat_cordoliList[i]));
                string n = Variables.Mat_cordoliList[i].Name;
                Lista_Cord.Items.Add(n);
                if (Variables.Mat_cordoliList[i].Name == SelectedName)
                {
                    n_Cord.Text = SelectedName;
                    H_Cord.Text = Convert.ToString(Variables.Mat_cordoliList[i].Altezza);
                    B_Cord.Text = Convert.ToString(Variables.Mat_cordoliList[i].Base);
                    C_Cord.Text = Convert.ToString(Variables.Mat_cordoliList[i].Copriferro);
                    nferri_inf.Text = Convert.ToString(Variables.Mat_cordoliList[i].Nfinf);
                    dferri_inf.Text = Convert.ToString(Variables.Mat_cordoliList[i].Fiinf);
                    nferri_sup.Text = Convert.ToString(Variables.Mat_cordoliList[i].Nfsup);
                    dferri_sup.Text = Convert.ToString(Variables.Mat_cordoliList[i].Fisup);
                    n_bracc.Text = Convert.ToString(Variables.Mat_cordoliList[i].Nbr);
                    p_staff.Text = Convert.ToString(Variables.Mat_cordoliList[i].Pstaff);
                    d_staff.Text = Convert.ToString(Variables.Mat_cordoliList[i].Fistaff);
                    Lista_MatClsC.SelectedItem = Variables.Mat_cordoliList[i].MaterialeCls;
                    Lista_MatAccC.SelectedItem = Variables.Mat_cordoliList[i].MaterialeAcc;
                }
            }
            Lista_Cord.SelectedItem = SelectedName;

            // A default level is built from the h_liv box every time, but it is added only on the
            // first opening, while the level list is empty. h_liv must parse even when the level
            // is not added, or FormatException is thrown.
            Objects.Livelli liv = new Objects.Livelli();
            liv.Name = "Level_" + Convert.ToString(listliv.Count + 1);
            liv.Altezza = Convert.ToDouble(h_liv.Text);
            liv.Quota = liv.Altezza;
            if (MainWindow.isfirsttime)
            {

                listliv.Add(liv);

            }
            // Binds the grid to the shared level list, so edits made in the grid change the
            // Livelli objects directly.
            LivelliGrid.Items.Refresh();
            LivelliGrid.ItemsSource = listliv;
            ultimo_liv = listliv.LastOrDefault();


            // Later openings keep the existing levels and add no default one.
            MainWindow.isfirsttime = false;
            // Rebuilds the in-use names that the Delete handlers check: each wall's MatPar, the
            // SezCord of each wall with a ring beam, and the concrete and steel of each
            // committed ring beam. Names already present are skipped. All material kinds and
            // the ring-beam sections share this one list, so a name counts as in use
            // whichever group it is looked up from. Ring beams added in this session are not in it
            // until the dialog is opened again.
            MainWindow.listelem_usati.Clear();
            foreach (Objects.Pareti i in MainWindow.listapareti)
            {
                // The first wall seeds the list. Each later wall's material is added only if its
                // name is absent, so every name appears once.
                if (MainWindow.listelem_usati.Count == 0)
                {
                    Objects.Elementi_usati item = new Objects.Elementi_usati();
                    item.Name_mat = i.MatPar;
                    MainWindow.listelem_usati.Add(item);
                }
                else
                {
                    bool usato = false;
                    foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
                    {
                        if (item.Name_mat == i.MatPar)
                        {

                            usato = true;
                        }
                    }
                    if (usato == false)
                    {
                        Objects.Elementi_usati item = new Objects.Elementi_usati();
                        item.Name_mat = i.MatPar;
                        MainWindow.listelem_usati.Add(item);
                    }
                }
            }
            foreach (Objects.Pareti i in MainWindow.listapareti)
            {
                // Only walls flagged with a ring beam contribute their section name, and a name
                // already present is skipped.
                if (i.Cord && !MainWindow.listelem_usati.Any(item => item.Name_mat == i.SezCord))
                {
                    MainWindow.listelem_usati.Add(new Objects.Elementi_usati { Name_mat = i.SezCord });
                }
            }
            foreach (Objects.Cordoli i in listcord)
            {
                // When the list is still empty, the first section adds both names, even if they
                // are equal. Otherwise each name is added only if absent.
                if (MainWindow.listelem_usati.Count == 0)
                {
                    Objects.Elementi_usati item = new Objects.Elementi_usati();
                    Objects.Elementi_usati item2 = new Objects.Elementi_usati();
                    item.Name_mat = i.MaterialeCls;
                    item2.Name_mat = i.MaterialeAcc;
                    MainWindow.listelem_usati.Add(item);
                    MainWindow.listelem_usati.Add(item2);
                }
                else
                {
                    bool usato1 = false;
                    bool usato2 = false;
                    foreach (Objects.Elementi_usati item in MainWindow.listelem_usati)
                    {
                        if (item.Name_mat == i.MaterialeCls)
                        {
                            usato1 = true;
                        }
                        if (item.Name_mat == i.MaterialeAcc)
                        {
                            usato2 = true;
                        }
                    }
                    if (usato1 == false)
                    {
                        Objects.Elementi_usati item = new Objects.Elementi_usati();
                        item.Name_mat = i.MaterialeCls;
                        MainWindow.listelem_usati.Add(item);
                    }
                    if (usato2 == false)
                    {
                        Objects.Elementi_usati item = new Objects.Elementi_usati();
                        item.Name_mat = i.MaterialeAcc;
                        MainWindow.listelem_usati.Add(item);
                    }
                }
            }


            // In trial mode the add and delete level buttons are disabled, along with every add,
            // modify and delete button on the material and ring-beam tabs. OK, cancel and the grid
            // stay active.
            if (Var.trialversion == true)
            {
                Add_level_btn.IsEnabled = false;
                Del_level_btn.IsEnabled = false;


                m_Add.IsEnabled = false;
                m_Mod.IsEnabled = false;
                m_Del.IsEnabled = false;

                cls_Add.IsEnabled = false;
                cls_Mod.IsEnabled = false;
                cls_Del.IsEnabled = false;

                steel_Add.IsEnabled = false;
                steel_Mod.IsEnabled = false;
                steel_Del.IsEnabled = false;

                agg_cord.IsEnabled = false;
                mod_cord.IsEnabled = false;
                elim_cord.IsEnabled = false;
            }
        }

        private void n_mur_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A name containing a space disables Add and Modify and turns red. Only the space
            // character is checked, and Delete is unaffected. Setting n_mur.Text from code, as
            // UpdateValMasonry does, also fires this.
            if (n_mur.Text.Contains(" "))
            {
                m_Add.IsEnabled = false;
                m_Mod.IsEnabled = false;
                n_mur.Foreground = Brushes.Red;
            }
            else
            {
                m_Add.IsEnabled = true;
                m_Mod.IsEnabled = true;
                n_mur.Foreground = Brushes.Black;
            }
        }

        private void n_cls_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same space rule for concrete names, applied to the concrete Add and Modify buttons.
            if (n_cls.Text.Contains(" "))
            {
                cls_Add.IsEnabled = false;
                cls_Mod.IsEnabled = false;
                n_cls.Foreground = Brushes.Red;
            }
            else
            {
                cls_Add.IsEnabled = true;
                cls_Mod.IsEnabled = true;
                n_cls.Foreground = Brushes.Black;
            }
        }

        private void n_acc_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same space rule for steel names.
            if (n_acc.Text.Contains(" "))
            {
                steel_Add.IsEnabled = false;
                steel_Mod.IsEnabled = false;
                n_acc.Foreground = Brushes.Red;
            }
            else
            {
                steel_Add.IsEnabled = true;
                steel_Mod.IsEnabled = true;
                n_acc.Foreground = Brushes.Black;
            }
        }

        private void n_Cord_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same space rule for ring-beam names.
            if (n_Cord.Text.Contains(" "))
            {
                agg_cord.IsEnabled = false;
                mod_cord.IsEnabled = false;
                n_Cord.Foreground = Brushes.Red;
            }
            else
            {
                agg_cord.IsEnabled = true;
                mod_cord.IsEnabled = true;
                n_Cord.Foreground = Brushes.Black;
            }
        }
        private void defaultmat_tab_Click(object sender, RoutedEventArgs e)
        {
            //Masonry
            fm_mur.Text = "3450";
            // Fills only the value boxes and the formulation choice of the three material tabs.
            // Names are left alone, and nothing reaches the working lists until Add or Modify is
            // pressed.
            ft_mur.Text = "172";
            E_mur.Text = "1500000";
            dens_mur.Text = "18";
            poisson_mur.Text = "0.25";
            strain_mur.Text = "0.004";
            tau_mur.Text = "75";
            FC_mur.Text = "1.2";
            // Selected by string value, so it must match an entry of Formulazioni exactly.
            Lista_Formulazioni.SelectedItem = "Turnsek-Cacovic";
            //Concrete
            fm_cls.Text = "18000";
            ft_cls.Text = "1800";
            E_cls.Text = "30000000";
            strain_cls.Text = "0.002";
            dens_cls.Text = "24";
            FC_cls.Text = "1.2";
            //Steel
            fy_acc.Text = "430000";
            E_acc.Text = "2000000000";
            dens_acc.Text = "78";
            FC_acc.Text = "1.2";

        }

        private void default_ring_Click(object sender, RoutedEventArgs e)
        {
            // Fills only the geometry and bar fields of the ring-beam tab. The name and material
            // selectors are untouched, and the preview is redrawn only when a section is added,
            // modified, chosen, or the tab takes focus.
            H_Cord.Text = "0.25";
            B_Cord.Text = "0.25";
            C_Cord.Text = "0.025";
            nferri_inf.Text = "2";
            dferri_inf.Text = "12";
            nferri_sup.Text = "2";
            dferri_sup.Text = "12";
            n_bracc.Text = "2";
            p_staff.Text = "0.2";
            d_staff.Text = "6";

        }
    }
}
