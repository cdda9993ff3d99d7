/*
 * Lets the user edit the Pareti, opening and FloorLoad data behind the entities selected in
 * model1, and switches the window between its 2D and 3D states. When the selection changes,
 * modelselectionchanged fills the shared lists modif_pare, modif_fine and modif_floor.
 * Aggiorna_modify then merges each list into its edit controls: values the items share are shown,
 * and values that differ are left blank. The three apply handlers write back only the controls
 * that hold a definite value, and two of them then redraw through Refresh_eye. The toggle handlers
 * reset every drawing tool and show the panels for the chosen state, and the constructor sets the
 * en-US culture, prepares both model controls and seeds default materials and a ring beam into the
 * Variables lists.
 */
using devDept.Eyeshot.Entities;

using System;







using System.Windows;


using System.Windows.Baml2006;

using System.Windows.Controls;

using System.Windows.Controls.Primitives;



using System.Windows.Forms;

using System.Windows.Media.Media3D;







using System.Windows.Markup;






using devDept.Eyeshot;



using devDept.Serialization;

using devDept.Geometry;

using devDept.Graphics;

using devDept.Eyeshot.Translators;





namespace Telaio_equivalente
{
    /// <summary>

    /// Logica di interazione per MainWindow.xaml

    /// </summary>

    public partial class MainWindow : System.Windows.Window

    {

        private bool _yAxisUp = false;

        /// <summary>
        /// Fills the modify panels from modif_pare, modif_fine and modif_floor. For each list, the
        /// first item seeds a merged object, and each later item that differs sets that field to
        /// NaN for numbers or null for strings. NaN and null compare unequal to every later value,
        /// so a field stays marked once it is marked. Marked fields show as an empty box or no list
        /// selection. Example: two Pareti with H 3.0 and 3.5 give H = NaN, so h_Parete_m is
        /// cleared, while an S of 0.3 on both is shown as 0.3.
        /// </summary>
        public void Aggiorna_modify() {
            Objects.Pareti_modificate par_mod = new Objects.Pareti_modificate();
            int count = 0;
            // Cord is a bool and cannot hold a mixed marker, so a difference sets this flag
            // instead of changing par_mod.Cord.
            Boolean diverso = false;
            foreach (Objects.Pareti par in modif_pare) {
                if (count == 0) {
                    par_mod.H = par.H;
                    par_mod.Cord = par.Cord;
                    par_mod.MatPar = par.MatPar;
                    par_mod.S = par.S;
                    par_mod.SezCord = par.SezCord;
                    count++;
                } else {
                    if (par_mod.H != par.H) { par_mod.H = Double.NaN; }
                    if (par_mod.Cord != par.Cord) { diverso = true; }
                    if (par_mod.MatPar != par.MatPar) { par_mod.MatPar = null; }
                    if (par_mod.S != par.S) { par_mod.S = Double.NaN; }
                    if (par_mod.SezCord != par.SezCord) { par_mod.SezCord = null; }
                    count++;
                }
            }
            int pos_mat = -1;
            int pos_cord = -1;
            // An empty box stands for a mixed value, and Aggiorna_modif_Click reads an empty box
            // as "leave each item's own value".
            if (!Double.IsNaN(par_mod.H)) {
                h_Parete_m.Text = Convert.ToString(par_mod.H);
            } else {
                h_Parete_m.Text = "";
            }
            // The checkbox is three-state: null shows that the selected Pareti disagree on Cord,
            // and the apply handler then skips Cord.
            if (!diverso) {
                checkCord_m.IsChecked = par_mod.Cord;
            } else {
                checkCord_m.IsChecked = null;
            }
            // The index found in Definizione_Parametri.listmur is used directly as the combo-box
            // index, so both must list the materials in the same order.
            if (par_mod.MatPar != null) {
                foreach (Objects.Mat_mur mu in Definizione_Parametri.listmur) {
                    if (mu.Name == par_mod.MatPar) {
                        // If several materials share a name, the index of the last one is kept. If
                        // none matches, pos_mat stays -1 and the list shows no selection.
                        pos_mat = Definizione_Parametri.listmur.IndexOf(mu);
                    }
                }
                Lista_Mat_mur_m.SelectedIndex = pos_mat;
            } else {
                Lista_Mat_mur_m.SelectedIndex = -1;
            }
            if (!Double.IsNaN(par_mod.S)) {
                s_Parete_m.Text = Convert.ToString(par_mod.S);
            } else {
                s_Parete_m.Text = "";
            }
            // Same name-to-index lookup as for the material, against
            // Definizione_Parametri.listcord and Lista_Sez_Cord_m.
            if (par_mod.SezCord != null) {
                foreach (Objects.Cordoli cu in Definizione_Parametri.listcord) {
                    if (cu.Name == par_mod.SezCord) {
                        pos_cord = Definizione_Parametri.listcord.IndexOf(cu);
                    }
                }
                Lista_Sez_Cord_m.SelectedIndex = pos_cord;
            } else {
                Lista_Sez_Cord_m.SelectedIndex = -1;
            }

            //finestre modif

            int count_f = 0;
            Boolean diverso_f = false;
            Objects.Finestra_modif fin_mod = new Objects.Finestra_modif();
            // Name_Par and pos are copied from the first entry only and never compared, because
            // each Finestra_modif in the list keeps its own wall name and row for the write-back.
            foreach (Objects.Finestra_modif fin in modif_fine) {
                if (count_f == 0) {
                    fin_mod.Name_Par = fin.Name_Par;
                    fin_mod.F_inf = fin.F_inf;
                    fin_mod.F_sup = fin.F_sup;
                    fin_mod.dx1 = fin.dx1;
                    fin_mod.dx2 = fin.dx2;
                    fin_mod.pos = fin.pos;
                    count_f++;
                } else {
                    if (fin_mod.F_inf != fin.F_inf) { fin_mod.F_inf = Double.NaN; }
                    if (fin_mod.F_sup != fin.F_sup) { fin_mod.F_sup = Double.NaN; }
                    if (fin_mod.dx1 != fin.dx1) { fin_mod.dx1 = Double.NaN; }
                    if (fin_mod.dx2 != fin.dx2) { fin_mod.dx2 = Double.NaN; }
                    count_f++;
                }
                // These boxes are rewritten on every pass of the loop, so after the last entry
                // they show the fully merged values; with an empty modif_fine they keep what they
                // showed before.
                if (!Double.IsNaN(fin_mod.F_inf)) {
                    fascia_inf_m.Text = Convert.ToString(fin_mod.F_inf);
                } else {
                    fascia_inf_m.Text = "";
                }
                if (!Double.IsNaN(fin_mod.F_sup)) {
                    fascia_sup_m.Text = Convert.ToString(fin_mod.F_sup);
                } else {
                    fascia_sup_m.Text = "";
                }
                // dx1 and dx2 place one opening along its wall, so when more than one opening is
                // selected both boxes are emptied and disabled. Aggiorna_modifin_Click needs both
                // boxes to be non-empty, so positions are then left unchanged. With a single
                // opening they are shown rounded to two decimals.
                if (modif_fine.Count > 1) {
                    dx1_m.Text = "";
                    dx1_m.IsEnabled = false;
                } else if (!Double.IsNaN(fin_mod.dx1)) {
                    dx1_m.Text = Convert.ToString(Math.Round(fin_mod.dx1, 2));
                    dx1_m.IsEnabled = true;
                } else {
                    dx1_m.Text = "";
                    dx1_m.IsEnabled = true;
                }
                if (modif_fine.Count > 1) {
                    dx2_m.Text = "";
                    dx2_m.IsEnabled = false;
                } else if (!Double.IsNaN(fin_mod.dx2)) {
                    dx2_m.Text = Convert.ToString(Math.Round(fin_mod.dx2, 2));
                    dx2_m.IsEnabled = true;
                } else {
                    dx2_m.Text = "";
                    dx2_m.IsEnabled = true;
                }
            }
            //floor modif
            Objects.FloorLoad_m floor_mod = new Objects.FloorLoad_m();
            // Constraint is a bool, so, like Cord, a mixed value is tracked with a separate flag
            // and shown as a null checkbox.
            Boolean diverso_floor = false;
            int count_floor = 0;
            // The same rule applies to each FloorLoad: the first one seeds every field, and each
            // later one that differs marks that field as mixed.
            foreach (Objects.FloorLoad fl in modif_floor) {
                if (count_floor == 0) {
                    floor_mod.Constraint = fl.Constraint;
                    floor_mod.Dir = fl.Dir;
                    floor_mod.G1 = fl.G1;
                    floor_mod.G2 = fl.G2;
                    floor_mod.Livello = fl.Livello;
                    floor_mod.Name = fl.Name;
                    floor_mod.Perc_dir = fl.Perc_dir;
                    floor_mod.PsiG1 = fl.PsiG1;
                    floor_mod.PsiG2 = fl.PsiG2;
                    floor_mod.PsiQ = fl.PsiQ;
                    floor_mod.Q = fl.Q;
                    count_floor++;
                } else {
                    if (floor_mod.Constraint != fl.Constraint) { diverso_floor = true; }
                    if (floor_mod.Dir != fl.Dir) { floor_mod.Dir = Double.NaN; }
                    if (floor_mod.G1 != fl.G1) { floor_mod.G1 = Double.NaN; }
                    if (floor_mod.G2 != fl.G2) { floor_mod.G2 = Double.NaN; }
                    // Livello and Name are merged like the other fields, but this method writes
                    // them to no control.
                    if (floor_mod.Livello != fl.Livello) { floor_mod.Livello = null; }
                    if (floor_mod.Name != fl.Name) { floor_mod.Name = null; }
                    if (floor_mod.Perc_dir != fl.Perc_dir) { floor_mod.Perc_dir = Double.NaN; }
                    if (floor_mod.PsiG1 != fl.PsiG1) { floor_mod.PsiG1 = Double.NaN; }
                    if (floor_mod.PsiG2 != fl.PsiG2) { floor_mod.PsiG2 = Double.NaN; }
                    if (floor_mod.PsiQ != fl.PsiQ) { floor_mod.PsiQ = Double.NaN; }
                    if (floor_mod.Q != fl.Q) { floor_mod.Q = Double.NaN; }
                    count_floor++;
                }
            }
            if (!diverso_floor) {
                checkDiaphr_m.IsChecked = floor_mod.Constraint;
            } else {
                checkDiaphr_m.IsChecked = null;
            }
            if (!Double.IsNaN(floor_mod.Dir)) {
                dir_m.Text = Convert.ToString(floor_mod.Dir);
            } else {
                dir_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.G1)) {
                G1_m.Text = Convert.ToString(floor_mod.G1);
            } else {
                G1_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.G2)) {
                G2_m.Text = Convert.ToString(floor_mod.G2);
            } else {
                G2_m.Text = "";
            }
            // Perc_dir is shown in bidir_m; like the other numeric floor fields it is blank when
            // mixed.
            if (!Double.IsNaN(floor_mod.Perc_dir)) {
                bidir_m.Text = Convert.ToString(floor_mod.Perc_dir);
            } else {
                bidir_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.PsiG1)) {
                Psi_G1_m.Text = Convert.ToString(floor_mod.PsiG1);
            } else {
                Psi_G1_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.PsiG2)) {
                Psi_G2_m.Text = Convert.ToString(floor_mod.PsiG2);
            } else {
                Psi_G2_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.PsiQ)) {
                Psi_Q_m.Text = Convert.ToString(floor_mod.PsiQ);
            } else {
                Psi_Q_m.Text = "";
            }
            if (!Double.IsNaN(floor_mod.Q)) {
                Q_m.Text = Convert.ToString(floor_mod.Q);
            } else {
                Q_m.Text = "";
            }
        }

        private void Aggiorna_modif_Click(object sender, RoutedEventArgs e)
        {
            foreach (Objects.Pareti par in modif_pare) {
                if (checkCord_m.IsChecked.HasValue) { par.Cord = checkCord_m.IsChecked.Value; }
                if (h_Parete_m.Text != "") { par.H = Convert.ToDouble(h_Parete_m.Text); }
                // The combo box's Text is the text of its selected item, and it is stored as the
                // material name that Aggiorna_modify later matches against listmur.
                if (Lista_Mat_mur_m.SelectedItem != null) { par.MatPar = Lista_Mat_mur_m.Text; }
                if (s_Parete_m.Text != "") { par.S = Convert.ToDouble(s_Parete_m.Text); }
                if ((Lista_Sez_Cord_m.SelectedItem) != null) { par.SezCord = Lista_Sez_Cord_m.Text; }
            }
        }
        /// <summary>
        /// Same write-back rule as Aggiorna_modif_Click, applied to each FloorLoad in modif_floor,
        /// followed by Refresh_eye so the drawing shows the new values.
        /// </summary>
        private void Aggiorna_modifloor_Click(object sender, RoutedEventArgs e) {
            foreach (Objects.FloorLoad fl in modif_floor) {
                if (checkDiaphr_m.IsChecked.HasValue) { fl.Constraint = checkDiaphr_m.IsChecked.Value; }
                if (dir_m.Text != "") { fl.Dir = Convert.ToDouble(dir_m.Text); }
                if (G1_m.Text != "") { fl.G1 = Convert.ToDouble(G1_m.Text); }
                if (G2_m.Text != "") { fl.G2 = Convert.ToDouble(G2_m.Text); }
                if (bidir_m.Text != "") { fl.Perc_dir = Convert.ToDouble(bidir_m.Text); }
                if (Psi_G1_m.Text != "") { fl.PsiG1 = Convert.ToDouble(Psi_G1_m.Text); }
                if (Psi_G2_m.Text != "") { fl.PsiG2 = Convert.ToDouble(Psi_G2_m.Text); }
                if (Psi_Q_m.Text != "") { fl.PsiQ = Convert.ToDouble(Psi_Q_m.Text); }
                if (Q_m.Text != "") { fl.Q = Convert.ToDouble(Q_m.Text); }
            }
            Refresh_eye();
        }
        /// <summary>
        /// Applies the opening edits to the finestre rows they came from. Each Finestra_modif is
        /// matched to its wall by Name_Par and to its row by pos. Column 0 holds dx1 and column 1
        /// dx2. Column 2 takes the upper band and column 3 the lower band, matching how
        /// modelselectionchanged reads F_sup and F_inf. Columns 4 to 7 hold the end points x1, y1,
        /// x2, y2.
        /// </summary>
        private void Aggiorna_modifin_Click(object sender, RoutedEventArgs e) {
            foreach (Objects.Finestra_modif fin in modif_fine) {
                foreach (Objects.Pareti par in listapareti) {
                    if (par.Name == fin.Name_Par) {
                        if (fascia_inf_m.Text != "") { par.finestre[fin.pos, 3] = Convert.ToDouble(fascia_inf_m.Text); }
                        if (fascia_sup_m.Text != "") { par.finestre[fin.pos, 2] = Convert.ToDouble(fascia_sup_m.Text); }
                        // Moving the opening slides its end points along the wall in proportion to
                        // the change in dx. C1 and C2 are the change in x and y per unit of dx,
                        // taken from the row before any column is overwritten. Example: dx1 1, dx2
                        // 3, x1 10, x2 12 and y1 = y2 = 0 give C1 = 1 and C2 = 0. A new dx1 of 1.5
                        // gives m1 = 0.5, so x1 becomes 10.5 while y1 stays 0.
                        if (dx1_m.Text != "" && dx2_m.Text != "") {
                            // x1, y1, x2 and y2 are not declared in this method, so these
                            // assignments overwrite members shared by the class.
                            x1 = par.finestre[fin.pos, 4];
                            y1 = par.finestre[fin.pos, 5];
                            x2 = par.finestre[fin.pos, 6];
                            y2 = par.finestre[fin.pos, 7];
                            double C1 = (x2 - x1) / (par.finestre[fin.pos, 1] - par.finestre[fin.pos, 0]);
                            double C2 = (y2 - y1) / (par.finestre[fin.pos, 1] - par.finestre[fin.pos, 0]);
                            // m1 and m2 are the shifts of each end, and the two ends move
                            // independently, so the same edit can move and resize the opening.
                            double m1 = Convert.ToDouble(dx1_m.Text) - par.finestre[fin.pos, 0];
                            double m2 = Convert.ToDouble(dx2_m.Text) - par.finestre[fin.pos, 1];
                            // The end points are updated before columns 0 and 1 are overwritten,
                            // but C1, C2, m1 and m2 already hold values derived from the old dx,
                            // so the result does not depend on this order.
                            par.finestre[fin.pos, 4] = par.finestre[fin.pos, 4] + m1 * C1;
                            par.finestre[fin.pos, 5] = par.finestre[fin.pos, 5] + m1 * C2;
                            par.finestre[fin.pos, 6] = par.finestre[fin.pos, 6] + m2 * C1;
                            par.finestre[fin.pos, 7] = par.finestre[fin.pos, 7] + m2 * C2;
                            par.finestre[fin.pos, 0] = Convert.ToDouble(dx1_m.Text);
                            par.finestre[fin.pos, 1] = Convert.ToDouble(dx2_m.Text);
                        }
                    }
                }
            }
            Refresh_eye();
        }

        

        /// <summary>
        /// Sets up both model controls, wires the work-completed and selection events of model1,
        /// and seeds default definitions into the shared Variables lists.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // set culture to en-us
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");


            // Both controls are unlocked right after InitializeComponent, before any view, grid or
            // event setting below is applied.
            model1.Unlock("YOUR-EYESHOT-LICENSE-KEY");
            model2.Unlock("YOUR-EYESHOT-LICENSE-KEY");

            // change initial view to isometric
            model1.SetView(viewType.Isometric);
            model2.SetView(viewType.Isometric);

            // The origin symbol, grid and edges start hidden and rotation starts disabled, which
            // is the 2D state; crea3D_Click turns these back on when 3D is chosen.
            model1.GetOriginSymbol().Visible = false;
            model2.GetOriginSymbol().Visible = false;

            model1.GetGrid().Visible = false;
            model1.Rendered.ShowEdges = false;

            // to know when the loading process is complete
            model1.WorkCompleted += new MyModel.WorkCompletedEventHandler(model1_WorkCompleted);

            // to know when the entity selection is changed
            model1.SelectionChanged += new MyModel.SelectionChangedEventHandler(modelselectionchanged);

            model1.Rotate.Enabled = false;
            model2.Rotate.Enabled = false;


            // Each default is added only when its list is empty, so an existing list is never
            // duplicated or replaced. Mat_selected is set either way: slot 0 gets the Mat_mur
            // name, 1 the Mat_cls name, 2 the Mat_acc name and 3 the Cordoli name.
            Objects.Mat_mur mat1 = new Objects.Mat_mur();
            string nameM = "Solid_bricks";
            mat1.Name = "Solid_bricks";
            mat1.Fm = 3450;
            mat1.Ft = 172;
            mat1.E = 1500000;
            mat1.Poiss = 0.25;
            mat1.Strain = 0.004;
            mat1.Dens = 18;
            mat1.Tau = 75;
            mat1.FormTagl = "Turnsek-Cacovic";
            mat1.FC = 1.2;

            if (Variables.Mat_murList.Count == 0) 
            {
                Variables.Mat_murList.Add(mat1);

            }
            Variables.Mat_selected[0] = nameM;
            Objects.Mat_cls mat2 = new Objects.Mat_cls();
            nameM = "existing_cls";
            mat2.Name = "existing_cls";
            mat2.Fm = 18000;
            mat2.Ft = 1800;
            mat2.E = 30000000;
            mat2.Strain = 0.002;
            mat2.Dens = 24;
            mat2.FC = 1.2;

            if (Variables.Mat_clsList.Count == 0) {
                Variables.Mat_clsList.Add(mat2);

            }
            Variables.Mat_selected[1] = nameM;


            Objects.Mat_acc mat3 = new Objects.Mat_acc();
            nameM = "existing_steel";
            mat3.Name = "existing_steel";
            mat3.Fy = 430000;
            mat3.E = 2000000000;
            mat3.Dens = 78.0000;
            mat3.FC = 1.2;

            if (Variables.Mat_accList.Count == 0) {
                Variables.Mat_accList.Add(mat3);

            }
            Variables.Mat_selected[2] = nameM;

            // The ring beam refers to its concrete and steel through mat2.Name and mat3.Name, so
            // its MaterialeCls and MaterialeAcc are the names of the two defaults above.
            Objects.Cordoli cord1 = new Objects.Cordoli();
            nameM = "Ring_beam_25X25";
            cord1.Name = "Ring_beam_25X25";
            cord1.Altezza = 0.25;
            cord1.Base = 0.25;
            cord1.Copriferro = 0.025;
            cord1.Nfinf = 2;
            cord1.Fiinf = 12;
            cord1.Nfsup = 2;
            cord1.Fisup = 12;
            cord1.Nbr = 2;
            cord1.Pstaff = 0.2;
            cord1.Fistaff = 6;
            cord1.MaterialeCls = mat2.Name;
            cord1.MaterialeAcc = mat3.Name;

            if (Variables.Mat_cordoliList.Count == 0)
            {
                Variables.Mat_cordoliList.Add(cord1);

            }
            Variables.Mat_selected[3] = nameM;
        }

        /// <summary>
        /// Rebuilds modif_pare, modif_fine and modif_floor from the entities currently selected in
        /// model1, then calls Aggiorna_modify to show their merged values. It acts only while
        /// crea3D is unchecked and model1.select is set. The cast requires each selected entity to
        /// carry a MyModel.CustomData, and its type chooses the branch. "Parete" is matched by ID,
        /// "Carico" by FloorLoad name, and every other type is treated as an opening of the wall
        /// named in otherinfo.
        /// </summary>
        private void modelselectionchanged(object sender, MyModel.SelectionChangedEventArgs e)
        {
            
            if (crea3D.IsChecked == false) { 
                if (model1.select)
                {
                    // The lists are cleared first, so afterwards they describe only the current
                    // selection.
                    modif_pare.Clear();
                    modif_fine.Clear();
                    modif_floor.Clear();
                    
                    foreach (var item in model1.Entities)     
                    {
                        if (item.Selected) 
                        {
                            MyModel.CustomData cd = (MyModel.CustomData)item.EntityData;
                            if (cd.type == "Parete") 
                            {
                                foreach (Objects.Pareti par in listapareti)
                                {
                                    // Every Pareti with a matching ID is added, whereas the
                                    // FloorLoad search below stops at the first matching name.
                                    if (par.ID == cd.id) 
                                    {
                                        modif_pare.Add(par);
                                    }
                                }
                            } else if (cd.type == "Carico") 
                            {
                                foreach (Objects.FloorLoad fl in listafloor)
                                {
                                    if (cd.otherinfo == fl.Name)
                                    {
                                        modif_floor.Add(fl);
                                        break;
                                    }
                                }
                            } else 
                            {
                                foreach (Objects.Pareti par in listapareti)
                                {
                                    if (par.Name == cd.otherinfo) {
                                        int pos_par = listapareti.IndexOf(par);
                                        int pos_fin = 0;
                                        // Rows 0 to 18 of finestre are scanned for the one whose
                                        // column 8 equals the entity id; when no row matches,
                                        // pos_fin stays 0 and row 0 is used.
                                        for (int i = 0; i < 19; i++) 
                                        {
                                            if (cd.id == listapareti[pos_par].finestre[i, 8]) 
                                            {
                                                pos_fin = i;
                                                break;                                                
                                            }
                                        }
                                        // The row's current values are copied into a
                                        // Finestra_modif, and pos is kept so
                                        // Aggiorna_modifin_Click writes back to the same row.
                                        Objects.Finestra_modif fin = new Objects.Finestra_modif();
                                        fin.Name_Par = par.Name;
                                        fin.F_inf = par.finestre[pos_fin, 3];
                                        fin.F_sup = par.finestre[pos_fin, 2];
                                        fin.dx1 = par.finestre[pos_fin, 0];
                                        fin.dx2 = par.finestre[pos_fin, 1];
                                        fin.pos = pos_fin;
                                        modif_fine.Add(fin);                                         
                                    }
                                }
                            }
                        }
                    }
                    Aggiorna_modify();
                }
            }

        }

        private void Delete_button_click(object sender, RoutedEventArgs e)
        {
            // Refresh_eye runs after the deletion so the view matches the remaining elements;
            // elim_sel then limits selection of the new entities to the ticked kinds again.
            model1.delete();
            Refresh_eye();
            elim_sel();
        }

        private void viewportLayout1_InitializeScene(object sender, EventArgs e)
        {
            Mesh mesh = Mesh.CreateBox(30, 20, 10);
        }


        /// <summary>
        /// Switches between the 3D view and the 2D working state. Every drawing and editing tool is
        /// switched off first, including model1's drawing flags and the local clicked flags, so no
        /// tool stays armed across the change. The checked state of crea3D then picks the branch.
        /// </summary>
        private void crea3D_Click(object sender, RoutedEventArgs e)
        {
            imploas.IsChecked = false;
            defwall.IsChecked = false;
            copiapiano.IsChecked = false;

            crea2D.IsChecked = false;
            modify.IsChecked = false;
            delete.IsChecked = false;
            model1.objectSnapEnabled = false;

            lineButton.IsChecked = false;
            model1.drawingLine = false;
            lineclicked = false;

            aggiungi_carico.IsChecked = false;
            model1.drawingPolyLine = false;
            floorclicked = false;

            model1.drawingFin = false;
            finButton.IsChecked = false;
            finclicked = false;


            model1.drawingFin = false;
            finclicked = false;



            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            if (crea3D.IsChecked == true)
            {
                // In 3D mode every 2D and modify panel is hidden and only grid3D is shown.
                grid2D.Visibility = Visibility.Collapsed;
                gridcopyfloor.Visibility = Visibility.Collapsed;
                par_text.Visibility = Visibility.Collapsed;
                def_par.Visibility = Visibility.Collapsed;
                lineButton.Visibility = Visibility.Collapsed;
                sep1.Visibility = Visibility.Collapsed;
                add_aper.Visibility = Visibility.Collapsed;
                def_ape.Visibility = Visibility.Collapsed;
                finButton.Visibility = Visibility.Collapsed;
                gridsel.Visibility = Visibility.Collapsed;
                modify_par.Visibility = System.Windows.Visibility.Collapsed;
                modify_fin.Visibility = System.Windows.Visibility.Collapsed;
                imp_load_m.Visibility = System.Windows.Visibility.Collapsed;
                def_load_m.Visibility = System.Windows.Visibility.Collapsed;
                load_text_m.Visibility = System.Windows.Visibility.Collapsed;
                Button_modif.Visibility = System.Windows.Visibility.Collapsed;
                def_comb_m.Visibility = System.Windows.Visibility.Collapsed;
                del_grid.Visibility = System.Windows.Visibility.Collapsed;
                imp_load.Visibility = Visibility.Collapsed;
                def_load.Visibility = Visibility.Collapsed;
                load_text.Visibility = Visibility.Collapsed;
                def_comb.Visibility = Visibility.Collapsed;
                aggiungi_carico.Visibility = Visibility.Collapsed;
                grid3D.Visibility = Visibility.Visible;

                
                // model1 is cleared before creaTelaio and crea3d build the 3D scene into it.
                model1.Clear();
                
                model1.SetView(viewType.Home);

                model1.GetOriginSymbol().Visible = true;
                model1.Rendered.ShowEdges = true;
                model1.Rotate.Enabled = true;
                model1.GetViewCubeIcon().Visible = true;
                // The checks run in order, so when both boxes are checked Midas wins, and when
                // neither is checked the format stays "soft".
                string selected_format = "soft";
                if (Seismostruct3D.IsChecked == true) { selected_format = "SeismoStruct"; }
                if (Midas3D.IsChecked == true) { selected_format = "Midas"; }
                string soft_provenc = type_tel.Text;
                creaTelaio();

                // The transparency boxes are parsed under the en-US culture, and a non-numeric
                // entry throws before crea3d runs, leaving model1 already cleared.
                Telaio_equivalente.Utility.Crea3D.crea3d(model1, checkparete.IsChecked == true, checksolaio.IsChecked == true, checktelaio.IsChecked == true, Convert.ToDouble(trasp_par.Text), Convert.ToDouble(trasp_sol.Text), selected_format, soft_provenc);

            }
            else
            {
                // Leaving 3D hides every panel, restores the 2D view settings made in the
                // constructor and redraws through Refresh_eye.
                grid2D.Visibility = Visibility.Collapsed;
                gridcopyfloor.Visibility = Visibility.Collapsed;
                par_text.Visibility = Visibility.Collapsed;
                def_par.Visibility = Visibility.Collapsed;
                lineButton.Visibility = Visibility.Collapsed;
                sep1.Visibility = Visibility.Collapsed;
                add_aper.Visibility = Visibility.Collapsed;
                def_ape.Visibility = Visibility.Collapsed;
                finButton.Visibility = Visibility.Collapsed;
                imp_load.Visibility = Visibility.Collapsed;
                def_load.Visibility = Visibility.Collapsed;
                load_text.Visibility = Visibility.Collapsed;
                def_comb.Visibility = Visibility.Collapsed;
                aggiungi_carico.Visibility = Visibility.Collapsed;
                gridsel.Visibility = Visibility.Collapsed;
                grid3D.Visibility = Visibility.Collapsed;
                modify_par.Visibility = System.Windows.Visibility.Collapsed;
                modify_fin.Visibility = System.Windows.Visibility.Collapsed;
                imp_load_m.Visibility = System.Windows.Visibility.Collapsed;
                def_load_m.Visibility = System.Windows.Visibility.Collapsed;
                load_text_m.Visibility = System.Windows.Visibility.Collapsed;
                Button_modif.Visibility = System.Windows.Visibility.Collapsed;
                def_comb_m.Visibility = System.Windows.Visibility.Collapsed;
                del_grid.Visibility = System.Windows.Visibility.Collapsed;
                model1.GetViewCubeIcon().Visible = false;
                model1.GetOriginSymbol().Visible = false;
                model1.Rendered.ShowEdges = false;
                model1.Rotate.Enabled = false;

                Refresh_eye();
            }

        }


        /// <summary>
        /// Toggles the 2D panel. model1 is cleared and its 3D view aids are turned off before
        /// anything else, and every tool is reset as in crea3D_Click.
        /// </summary>
        private void visualizza2D_Click(object sender, RoutedEventArgs e)
        {
            model1.GetViewCubeIcon().Visible = false;
            model1.GetOriginSymbol().Visible = false;
            model1.Rendered.ShowEdges = false;
            model1.Rotate.Enabled = false;
            model1.Clear();

            imploas.IsChecked = false;
            defwall.IsChecked = false;
            copiapiano.IsChecked = false;
            
            crea3D.IsChecked = false;
            modify.IsChecked = false;
            delete.IsChecked = false;
            model1.objectSnapEnabled = false;

            lineButton.IsChecked = false;
            model1.drawingLine = false;
            lineclicked = false;

            aggiungi_carico.IsChecked = false;
            model1.drawingPolyLine = false;
            floorclicked = false;

            model1.drawingFin = false;
            finButton.IsChecked = false;
            finclicked = false;


            model1.drawingFin = false;
            finclicked = false;

            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            if (crea2D.IsChecked == true)
            {
                // When checked, refresh_afterAdd is called and grid2D becomes the only visible
                // panel.
                refresh_afterAdd();
                grid2D.Visibility = Visibility.Visible;
                gridcopyfloor.Visibility = Visibility.Collapsed;
                par_text.Visibility = Visibility.Collapsed;
                def_par.Visibility = Visibility.Collapsed;
                lineButton.Visibility = Visibility.Collapsed;
                sep1.Visibility = Visibility.Collapsed;
                add_aper.Visibility = Visibility.Collapsed;
                def_ape.Visibility = Visibility.Collapsed;
                finButton.Visibility = Visibility.Collapsed;
                gridsel.Visibility = Visibility.Collapsed;
                grid3D.Visibility = Visibility.Collapsed;
                modify_par.Visibility = System.Windows.Visibility.Collapsed;
                modify_fin.Visibility = System.Windows.Visibility.Collapsed;
                imp_load_m.Visibility = System.Windows.Visibility.Collapsed;
                def_load_m.Visibility = System.Windows.Visibility.Collapsed;
                load_text_m.Visibility = System.Windows.Visibility.Collapsed;
                Button_modif.Visibility = System.Windows.Visibility.Collapsed;
                def_comb_m.Visibility = System.Windows.Visibility.Collapsed;
                del_grid.Visibility = System.Windows.Visibility.Collapsed;
                imp_load.Visibility = Visibility.Collapsed;
                def_load.Visibility = Visibility.Collapsed;
                load_text.Visibility = Visibility.Collapsed;
                def_comb.Visibility = Visibility.Collapsed;
                aggiungi_carico.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The unchecked branch hides every other panel but leaves grid2D's visibility
                // unchanged.
                gridcopyfloor.Visibility = Visibility.Collapsed;
                par_text.Visibility = Visibility.Collapsed;
                def_par.Visibility = Visibility.Collapsed;
                lineButton.Visibility = Visibility.Collapsed;
                sep1.Visibility = Visibility.Collapsed;
                add_aper.Visibility = Visibility.Collapsed;
                def_ape.Visibility = Visibility.Collapsed;
                finButton.Visibility = Visibility.Collapsed;
                imp_load.Visibility = Visibility.Collapsed;
                def_load.Visibility = Visibility.Collapsed;
                load_text.Visibility = Visibility.Collapsed;
                def_comb.Visibility = Visibility.Collapsed;
                aggiungi_carico.Visibility = Visibility.Collapsed;
                gridsel.Visibility = Visibility.Collapsed;
                grid3D.Visibility = Visibility.Collapsed;
                modify_par.Visibility = System.Windows.Visibility.Collapsed;
                modify_fin.Visibility = System.Windows.Visibility.Collapsed;
                imp_load_m.Visibility = System.Windows.Visibility.Collapsed;
                def_load_m.Visibility = System.Windows.Visibility.Collapsed;
                load_text_m.Visibility = System.Windows.Visibility.Collapsed;
                Button_modif.Visibility = System.Windows.Visibility.Collapsed;
                def_comb_m.Visibility = System.Windows.Visibility.Collapsed;
                del_grid.Visibility = System.Windows.Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Toggles panON. Turning panning on also sets disegnaON to false; turning it off does not
        /// set disegnaON back.
        /// </summary>
        private void Pan_Click(object sender, RoutedEventArgs e)
        {

            if (panON == false)
            {
                panON = true;
                disegnaON = false;
            }
            else
            {
                panON = false;
            }
        }

        /// <summary>
        /// Opens Definizione_Parametri as a modeless window owned by this one. The main window
        /// stays usable, and because it is the owner, the parameter window stays above it and
        /// closes with it.
        /// </summary>
        private void Def_parametri_Click(object sender, RoutedEventArgs e)
        {
            var win2 = new Definizione_Parametri();
            win2.Owner = this;
            win2.Show();
        }



        /// <summary>
        /// Sets model1's selection mode from the combo box of the active panel: the modify combo
        /// when modify is checked, otherwise the delete combo. Index 0 gives window selection and 1
        /// gives fence selection. Any other index, including -1 when nothing is chosen, turns
        /// selection off.
        /// </summary>
        private void Selection()
        {
            if (modify.IsChecked == true)
            {
                switch (selectionComboBox.SelectedIndex)
                {
                    case 0:
                        model1.ActionMode = actionType.SelectWindowUncovered;
                        break;
                    case 1:
                        model1.ActionMode = actionType.SelectFenceUncovered;
                        break;
                    default:
                        model1.ActionMode = actionType.None;
                        break;
                }
            }
            else
            {
                switch (selectionComboBox_del.SelectedIndex)
                {
                    case 0:
                        model1.ActionMode = actionType.SelectWindowUncovered;
                        break;
                    case 1:
                        model1.ActionMode = actionType.SelectFenceUncovered;
                        break;
                    default:
                        model1.ActionMode = actionType.None;
                        break;
                }
            }
        }




        /// <summary>
        /// Same mapping as Selection, driven only by the 3D panel's combo box.
        /// </summary>
        private void Selection_3D()
        {
            switch (selectionComboBox_3D.SelectedIndex)
            {
                case 0:
                    model1.ActionMode = actionType.SelectWindowUncovered;
                    break;
                case 1:
                    model1.ActionMode = actionType.SelectFenceUncovered;
                    break;
                default:
                    model1.ActionMode = actionType.None;
                    break;
            }
        }

    }


}
