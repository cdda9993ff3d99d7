/*
 * Handles the main window's project commands: building the mesh, opening the export and info
 * windows, saving to the current or a new path, and loading a project from an .efp XML file.
 * Loading empties the shared static lists in Definizione_Parametri and Variables and the window's
 * own wall and floor-load lists. It then rebuilds them from the file's material, chord section,
 * level, wall and floor-load nodes, and moves the window's counters past the loaded IDs.
 * refresh_all_combobox then renumbers the materials and rebinds the combo boxes, and enable_all
 * unlocks the editing controls. Openprj_Click sets justloaded so that the next Zoomvoid call fits
 * the view once.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Controls;
using System.Windows;
using System.Xml;
using Telaio_equivalente.Objects;
using Telaio_equivalente.Utility;
using Telaio_equivalente.Export;
using Microsoft.Win32;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Windows.Forms;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Marking the routed SelectionChanged event as handled stops it from bubbling up to
        /// handlers on ancestor elements. Only refresh2d runs for this selection.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            refresh2d();
        }

        private void Redraw_Tel()
        {
        }


        /// <summary>
        /// Builds the mesh and then its node sets in this order: mesh, nodes, M nodes, S_AVG nodes.
        /// Test_bordo then runs its edge test followed by load assignment. The stopwatch measures
        /// only the elapsed milliseconds of the whole sequence.
        /// </summary>
        private void creamesh_Click(object sender, RoutedEventArgs e)
        {
            Stopwatch SWAnalisiOggetti = new Stopwatch();
            SWAnalisiOggetti.Start();

            CreaMesh CreaMesh = new CreaMesh();
            CreaMesh.creaMesh();
            CreaMesh.crea_nodi();
            CreaMesh.crea_nodi_M();
            CreaMesh.crea_nodi_S_AVG();

            Utility.Test_bordo test1 = new Utility.Test_bordo();
            test1.test_bordo();
            test1.assegnocarico();

            SWAnalisiOggetti.Stop();
            string timer = Convert.ToString(SWAnalisiOggetti.ElapsedMilliseconds);
        }
        /// <summary>
        /// Runs the same sequence as creamesh_Click, with one added step: crea_nodi_M_AVG runs
        /// after the S_AVG nodes and before the edge test and load assignment.
        /// </summary>
        private void creaTelaio()
        {
           
            Stopwatch SWAnalisiOggetti = new Stopwatch();
            SWAnalisiOggetti.Start();

            CreaMesh CreaMesh = new CreaMesh();
            CreaMesh.creaMesh();
            CreaMesh.crea_nodi();
            CreaMesh.crea_nodi_M();
            CreaMesh.crea_nodi_S_AVG();
            CreaMesh.crea_nodi_M_AVG();

            Utility.Test_bordo test1 = new Utility.Test_bordo();
            test1.test_bordo();
            test1.assegnocarico();


            SWAnalisiOggetti.Stop();
            string timer = Convert.ToString(SWAnalisiOggetti.ElapsedMilliseconds);
        }

        /// <summary>
        /// The export window opens without blocking. Because this window is its Owner, WPF keeps it
        /// above this window and closes or minimizes it together with this window.
        /// </summary>
        private void expfile_Click(object sender, RoutedEventArgs e)
        {

            Esporta Esporta = new Esporta();
            Esporta.Owner = this;
            Esporta.Show();
        }

        /// <summary>
        /// The info window opens without blocking and is owned by this window, the same way as the
        /// export window.
        /// </summary>
        private void about_Click(object sender, RoutedEventArgs e)
        {
            Info Info = new Info();
            Info.Owner = this;
            Info.Show();

        }



        private void export()
        {

        }
        /// <summary>
        /// Var.projectName is set by Save As and by Open. While it is empty, Save behaves like Save
        /// As and asks for a path; otherwise it overwrites the file at that path without asking.
        /// </summary>
        private void saveprj_Click(object sender, RoutedEventArgs e)
        {
            // Only an exactly empty string counts as "no path yet". Any other value is passed to
            // Saveprj as a file path.
            if (Var.projectName != "")
            {
                SavePrjClass prj = new SavePrjClass();
                prj.Saveprj(Var.projectName);
            }
            else
            { saveasprj_Click(sender, e); }

        }
        /// <summary>
        /// Asks for a target .efp path, saves the project there, and makes that path the current
        /// project, so later plain Saves write to it.
        /// </summary>
        private void saveasprj_Click(object sender, RoutedEventArgs e)
        {
            // DefaultExt is appended when the user types a name with no extension. CheckPathExists
            // makes the dialog refuse a folder that does not exist.
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog
            {
                Title = "Save model",
                CheckPathExists = true,
                DefaultExt = "efp",
                Filter = "MEF project (*.efp)|*.efp",
                FilterIndex = 1,
                RestoreDirectory = false
            };
            // The dialog's return value is ignored. A fresh dialog's FileName is empty, so a
            // cancelled dialog leaves it empty and the check below skips saving.
            sfd.ShowDialog();
            if (sfd.FileName != "")
            {
                SavePrjClass prj = new SavePrjClass();
                prj.Saveprj(sfd.FileName);
                // The path is stored only after Saveprj returns. If Saveprj throws, the previous
                // project name is kept.
                Var.projectName = sfd.FileName;
            }
        }

        /// <summary>
        /// Replaces the whole in-memory project with the contents of a chosen .efp file. The file's
        /// XML sections are read in a fixed order: steel, concrete and masonry materials, chord
        /// sections, levels, walls, then floor loads.
        /// </summary>
        public void Openprj()
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = "MEF project (*.efp)|*.efp";
            // The WPF dialog returns bool?, so comparing with true treats both cancel (false) and
            // null as "do nothing", and nothing is cleared in that case.
            if (ofd.ShowDialog() == true)
            {
                //svuoto le liste
                Definizione_Parametri.listacc.Clear();
                // The lists are cleared before the file is read. If Load or any later conversion
                // throws, the lists stay empty or only partly filled. The material objects are
                // shared between the Definizione_Parametri and Variables lists, so both sets are
                // cleared together.
                Definizione_Parametri.listcls.Clear();
                Definizione_Parametri.listmur.Clear();
                Definizione_Parametri.listcord.Clear();
                Definizione_Parametri.listliv.Clear();
                listapareti.Clear();
                listafloor.Clear();
                Variables.Mat_clsList.Clear();
                Variables.Mat_accList.Clear();
                Variables.Mat_murList.Clear();
                Variables.Mat_cordoliList.Clear();

                XmlDocument doc = new XmlDocument();
                // With no XmlResolver, Load does not fetch external resources such as DTDs or
                // external entities that the file refers to.
                doc.XmlResolver = null;
                doc.Load(ofd.FileName);
                // The paths are absolute from the root project element. A file without a given
                // section yields an empty node list, and that loop adds nothing.
                XmlNodeList Matacclist = doc.SelectNodes("/project/Materials/material_ACC");

                foreach (XmlNode nodoMat in Matacclist)
                {
                    Mat_acc MaterialACC = new Mat_acc();
                    foreach (XmlNode Matacc in nodoMat.ChildNodes)
                    {
                        if (Matacc.Name == "Name")
                            MaterialACC.Name = Matacc.InnerText;
                        else
                        if (Matacc.Name == "Fy")
                            MaterialACC.Fy = Convert.ToDouble(Matacc.InnerText);
                        else
                         if (Matacc.Name == "E")
                            MaterialACC.E = Convert.ToDouble(Matacc.InnerText);
                        else
                        if (Matacc.Name == "dens")
                            MaterialACC.Dens = Convert.ToDouble(Matacc.InnerText);
                        else
                        if (Matacc.Name == "ID")
                            MaterialACC.ID = Convert.ToInt32(Matacc.InnerText);
                        else
                        if (Matacc.Name == "FC")
                            MaterialACC.FC = Convert.ToDouble(Matacc.InnerText);

                    }
                    // The same object goes into both lists, so a change made through one list is
                    // visible through the other.
                    Definizione_Parametri.listacc.Add(MaterialACC);
                    Variables.Mat_accList.Add(MaterialACC);
                }

                XmlNodeList Matclslist = doc.SelectNodes("/project/Materials/material_CLS");
                foreach (XmlNode nodoMat in Matclslist)
                {
                    Mat_cls MaterialCLS = new Mat_cls();
                    foreach (XmlNode Matcls in nodoMat.ChildNodes)
                    {
                        if (Matcls.Name == "Name")
                            MaterialCLS.Name = Matcls.InnerText;
                        else
                        if (Matcls.Name == "Fm")
                            MaterialCLS.Fm = Convert.ToDouble(Matcls.InnerText);
                        else
                        if (Matcls.Name == "Ft")
                            MaterialCLS.Ft = Convert.ToDouble(Matcls.InnerText);
                        else
                        if (Matcls.Name == "E")
                            MaterialCLS.E = Convert.ToDouble(Matcls.InnerText);
                        else
                        if (Matcls.Name == "Strain")
                            MaterialCLS.Strain = Convert.ToDouble(Matcls.InnerText);
                        else
                        if (Matcls.Name == "Dens")
                            MaterialCLS.Dens = Convert.ToDouble(Matcls.InnerText);
                        else
                        if (Matcls.Name == "ID")
                            MaterialCLS.ID = Convert.ToInt32(Matcls.InnerText);
                        else
                        if (Matcls.Name == "FC")
                            MaterialCLS.FC = Convert.ToDouble(Matcls.InnerText);
                    }
                    Definizione_Parametri.listcls.Add(MaterialCLS);
                    Variables.Mat_clsList.Add(MaterialCLS);
                }

                XmlNodeList Matmurlist = doc.SelectNodes("/project/Materials/material_MUR");
                foreach (XmlNode nodoMat in Matmurlist)
                {
                    Mat_mur MaterialMUR = new Mat_mur();
                    foreach (XmlNode Matmur in nodoMat.ChildNodes)
                    {
                        // Masonry also reads Poiss, Tau and the text field FormTagl. Like the
                        // other materials, its ID is read here but refresh_all_combobox overwrites
                        // it afterwards.
                        if (Matmur.Name == "Name")
                            MaterialMUR.Name = Matmur.InnerText;
                        else
                        if (Matmur.Name == "Fm")
                            MaterialMUR.Fm = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "Ft")
                            MaterialMUR.Ft = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "E")
                            MaterialMUR.E = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "Poiss")
                            MaterialMUR.Poiss = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "Strain")
                            MaterialMUR.Strain = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "Dens")
                            MaterialMUR.Dens = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "Tau")
                            MaterialMUR.Tau = Convert.ToDouble(Matmur.InnerText);
                        else
                        if (Matmur.Name == "FormTagl")
                            MaterialMUR.FormTagl = Matmur.InnerText;
                        else
                        if (Matmur.Name == "ID")
                            MaterialMUR.ID = Convert.ToInt32(Matmur.InnerText);
                        else
                         if (Matmur.Name == "FC")
                            MaterialMUR.FC = Convert.ToDouble(Matmur.InnerText);
                    }
                    Definizione_Parametri.listmur.Add(MaterialMUR);
                    Variables.Mat_murList.Add(MaterialMUR);
                }

                // These checks are separate ifs rather than an else-if chain. Each child name can
                // match at most one test, so the result is the same either way.
                XmlNodeList Cordlist = doc.SelectNodes("/project/Sections_chord/section");
                foreach (XmlNode nodoSez in Cordlist)
                {
                    Cordoli Cord1 = new Cordoli();
                    foreach (XmlNode Secordoli in nodoSez.ChildNodes)
                    {
                        // MaterialeCls and MaterialeAcc are kept as the text stored in the file.
                        // They are not linked to the loaded material objects here.
                        if (Secordoli.Name == "Name")
                            Cord1.Name = Secordoli.InnerText;
                        if (Secordoli.Name == "Altezza")
                            Cord1.Altezza = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Base")
                            Cord1.Base = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Copriferro")
                            Cord1.Copriferro = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Nfinf")
                            Cord1.Nfinf = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Fiinf")
                            Cord1.Fiinf = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Nfsup")
                            Cord1.Nfsup = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Fisup")
                            Cord1.Fisup = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Nbr")
                            Cord1.Nbr = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Pstaff")
                            Cord1.Pstaff = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "Fistaff")
                            Cord1.Fistaff = Convert.ToDouble(Secordoli.InnerText);
                        if (Secordoli.Name == "MaterialeCls")
                            Cord1.MaterialeCls = Secordoli.InnerText;
                        if (Secordoli.Name == "MaterialeAcc")
                            Cord1.MaterialeAcc = Secordoli.InnerText;
                    }
                    Definizione_Parametri.listcord.Add(Cord1);
                    Variables.Mat_cordoliList.Add(Cord1);
                }


                XmlNodeList Levlist = doc.SelectNodes("/project/Levels/level");

                foreach (XmlNode Level in Levlist)
                {

                    // Levels go only into Definizione_Parametri.listliv; no Variables list
                    // receives them.
                    Livelli Liv = new Livelli();
                    foreach (XmlNode property in Level.ChildNodes)
                    {
                        if (property.Name == "Name")
                            Liv.Name = property.InnerText;
                        if (property.Name == "Altezza")
                            Liv.Altezza = Convert.ToDouble(property.InnerText);
                        if (property.Name == "Quota")
                            Liv.Quota = Convert.ToDouble(property.InnerText);
                    }
                    Definizione_Parametri.listliv.Add(Liv);
                }
                //-------------PARETI---------------
                XmlNodeList Parlist = doc.SelectNodes("/project/Pareti/par");

                foreach (XmlNode Par in Parlist)
                {

                    Pareti Pare = new Pareti();
                    // fint is the row in Pare.finestre that the next Finestra element fills.
                    // Openings therefore take rows 0, 1, 2… in the order they appear in the file,
                    // with POS_0 to POS_8 filling columns 0 to 8 of each row.
                    int fint = 0;
                    foreach (XmlNode property in Par.ChildNodes)
                    {

                        // The tests form three independent chains: one for Name, one from ID up to
                        // H, and one from n_finestre onwards. Each property name matches at most
                        // one test, so every value is still assigned only once.
                        if (property.Name == "Name")
                            Pare.Name = property.InnerText;
                        if (property.Name == "ID")
                            Pare.ID = Convert.ToInt32(property.InnerText);
                        else
                        if (property.Name == "Nodo1")
                        {
                            System.Windows.Point Temp = new System.Windows.Point();
                            foreach (XmlNode coord in property.ChildNodes)
                            {
                                // Coordinates are rounded to 6 decimals, so 2.12345678 becomes
                                // 2.123457. Point is a struct, so Temp is copied into Nodo1.
                                if (coord.Name == "X")
                                    Temp.X = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                                else
                                if (coord.Name == "Y")
                                    Temp.Y = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                            }
                            Pare.Nodo1 = Temp;
                        }
                        else
                        if (property.Name == "Nodo2")
                        {
                            System.Windows.Point Temp = new System.Windows.Point();
                            foreach (XmlNode coord in property.ChildNodes)
                            {
                                if (coord.Name == "X")
                                    Temp.X = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                                else
                                if (coord.Name == "Y")
                                    Temp.Y = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                            }
                            Pare.Nodo2 = Temp;
                        }
                        else
                        if (property.Name == "S")
                            Pare.S = Math.Round(Convert.ToDouble(property.InnerText), 6);
                        else
                        if (property.Name == "H")
                            Pare.H = Math.Round(Convert.ToDouble(property.InnerText), 6);

                        // n_finestre is read from the file and is not compared with the number of
                        // Finestra elements. The counter update after the loops reads the first
                        // n_finestre rows.
                        if (property.Name == "n_finestre")
                            Pare.n_finestre = Convert.ToInt32(property.InnerText);
                        else
                        if (property.Name == "Finestra")
                        {
                            foreach (XmlNode pos in property.ChildNodes)
                            {
                                if (pos.Name == "POS_0")
                                    Pare.finestre[fint, 0] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_1")
                                    Pare.finestre[fint, 1] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_2")
                                    Pare.finestre[fint, 2] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_3")
                                    Pare.finestre[fint, 3] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_4")
                                    Pare.finestre[fint, 4] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_5")
                                    Pare.finestre[fint, 5] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_6")
                                    Pare.finestre[fint, 6] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_7")
                                    Pare.finestre[fint, 7] = Convert.ToDouble(pos.InnerText);
                                else
                                if (pos.Name == "POS_8")
                                    Pare.finestre[fint, 8] = Convert.ToDouble(pos.InnerText);
                            }
                            // fint advances once per Finestra element, even when that element has
                            // no POS children, so its row then keeps default values.
                            fint++;

                        }
                        else
                        if (property.Name == "Livello")
                            Pare.Livello = property.InnerText;
                        else
                        if (property.Name == "MatPar")
                            Pare.MatPar = property.InnerText;
                        else
                        if (property.Name == "ID_Mat")
                            Pare.ID_Mat = Convert.ToInt32(property.InnerText);
                        else
                        if (property.Name == "Cord")
                            Pare.Cord = Convert.ToBoolean(property.InnerText);
                        else
                        if (property.Name == "SezCord")
                            Pare.SezCord = property.InnerText;
                        else
                        if (property.Name == "anglP")
                            Pare.anglP = Convert.ToDouble(property.InnerText);
                    }

                    listapareti.Add(Pare);
                }
                //--------------FLOORLOAD--------------
                XmlNodeList Fllist = doc.SelectNodes("/project/Load/floor");

                foreach (XmlNode Fl in Fllist)
                {

                    FloorLoad Flo = new FloorLoad();
                    foreach (XmlNode property in Fl.ChildNodes)
                    {
                        if (property.Name == "Name")
                            Flo.Name = property.InnerText;
                        else
                        if (property.Name == "Livello")
                            Flo.Livello = property.InnerText;

                        else
                        if (property.Name == "Dir")
                            Flo.Dir = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "Perc_dir")
                            Flo.Perc_dir = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "G1")
                            Flo.G1 = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "PsiG1")
                            Flo.PsiG1 = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "G2")
                            Flo.G2 = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "PsiG2")
                            Flo.PsiG2 = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "Q")
                            Flo.Q = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "PsiQ")
                            Flo.PsiQ = Convert.ToDouble(property.InnerText);
                        else
                        if (property.Name == "Constraint")
                            Flo.Constraint = Convert.ToBoolean(property.InnerText);

                        else
                        if (property.Name == "Nodo")
                        {
                            // This compiles because Point3D derives from Point2D. Each Nodo
                            // therefore adds a Point3D with Z = 0, and the nodes are appended in
                            // file order.
                            Point2D Temp = new Point3D(0, 0, 0);
                            foreach (XmlNode coord in property.ChildNodes)
                            {
                                if (coord.Name == "X")
                                    Temp.X = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                                else
                                if (coord.Name == "Y")
                                    Temp.Y = Math.Round(Convert.ToDouble(coord.InnerText), 6);
                            }
                            Flo.List_node.Add(Temp);
                        }

                    }
                    // Walls and floor loads go into this window's lists rather than into the
                    // Definizione_Parametri lists.
                    listafloor.Add(Flo);

                }
                // Walls, openings and loads drawn after Open go on from the highest loaded wall ID,
                // opening id and load number, so no name or id repeats a loaded one.
                countpareti = listapareti.Select(par => par.ID).DefaultIfEmpty(countpareti - 1).Max() + 1;
                // Opening ids are taken from column 8 of the first n_finestre rows of each wall
                // and cast to int, which truncates any fraction. For example, walls with ids 3.0
                // and 7.0 give countfinestre 8. With no openings at all,
                // DefaultIfEmpty(countfinestre - 1) + 1 leaves the counter unchanged.
                countfinestre = listapareti.SelectMany(par => Enumerable.Range(0, par.n_finestre).Select(k => (int)par.finestre[k, 8])).DefaultIfEmpty(countfinestre - 1).Max() + 1;
                // The load number is the text after the last underscore, so "Floor_10" gives 10. A
                // name with no underscore is parsed whole, because LastIndexOf returns -1 and
                // Substring(0) keeps the full name. Text that does not parse counts as 0. For
                // example, loads "F_3", "F_10" and "X" give countcarichi 11.
                countcarichi = listafloor.Select(fl => int.TryParse(fl.Name.Substring(fl.Name.LastIndexOf('_') + 1), out int n) ? n : 0).DefaultIfEmpty(countcarichi - 1).Max() + 1;
                // Set only after everything has loaded, so a plain Save then writes back to the
                // opened file.
                Var.projectName = ofd.FileName;
                //----------------------AGGIORNO COMBOBOX---------------------------
                (System.Windows.Application.Current.MainWindow as MainWindow).refresh_all_combobox();
                (System.Windows.Application.Current.MainWindow as MainWindow).enable_all();

                isfirsttime = false;
            }

        }

        /// <summary>
        /// justloaded is set whether or not a file was actually chosen, so the next Zoomvoid call
        /// fits the view in both cases.
        /// </summary>
        private void Openprj_Click(object sender, RoutedEventArgs e)
        {

            Openprj();
            justloaded = true;
        }
        /// <summary>
        /// Zooms to fit only once after a load. The flag is cleared before ZoomFit, so an
        /// ArgumentException from ZoomFit is not retried; in that case the method returns without
        /// invalidating the model.
        /// </summary>
        private void Zoomvoid()
        {
            if (justloaded == true)
            {
                justloaded = false;
                try { model1.ZoomFit(); }
                catch (ArgumentException) { return; }
                model1.Invalidate();

            }
        }
        private void clear_all_prj()
        {


        }
        /// <summary>
        /// Gives the materials consecutive IDs starting at 5: steel first, then concrete, then
        /// masonry. For example, 2 steel, 1 concrete and 3 masonry materials get 5–6, 7 and 8–10.
        /// This replaces the IDs read from the file. The wall ID_Mat values are not changed here.
        /// </summary>
        public void refresh_all_combobox()
        {
            int lmat = 5;
            foreach (Mat_acc mat in Definizione_Parametri.listacc)
            {
                mat.ID = lmat;
                lmat++;
            }
            foreach (Mat_cls mat in Definizione_Parametri.listcls)
            {
                mat.ID = lmat;
                lmat++;
            }
            foreach (Mat_mur mat in Definizione_Parametri.listmur)
            {
                mat.ID = lmat;
                lmat++;
            }
            // The ItemsSource is assigned again to the same list objects. Setting SelectedIndex on
            // Lista_Livelli can raise Lista_Livelli_SelectionChanged, which makes model1 use that
            // level and updates the wall height box.
            Lista_Livelli.Items.Refresh();
            Lista_Livelli.ItemsSource = Definizione_Parametri.listliv;
            Lista_Livelli.SelectedIndex = 0;


            Lista_Mat_mur.Items.Refresh();
            Lista_Mat_mur.ItemsSource = Definizione_Parametri.listmur;
            Lista_Mat_mur.SelectedIndex = 0;


            Lista_Sez_Cord.Items.Refresh();
            Lista_Sez_Cord.ItemsSource = Definizione_Parametri.listcord;
            Lista_Sez_Cord.SelectedIndex = 0;


            Lista_Livelli_origine.Items.Refresh();
            Lista_Livelli_origine.ItemsSource = Definizione_Parametri.listliv;
            Lista_Livelli_origine.SelectedIndex = 0;


            Lista_Livelli_destinazione.Items.Refresh();
            Lista_Livelli_destinazione.ItemsSource = Definizione_Parametri.listliv;
            Lista_Livelli_destinazione.SelectedIndex = 0;


            // Unlike the other combo boxes, the _m combo boxes get their items but no selected
            // index.
            Lista_Mat_mur_m.Items.Refresh();
            Lista_Mat_mur_m.ItemsSource = Definizione_Parametri.listmur;


            Lista_Sez_Cord_m.Items.Refresh();
            Lista_Sez_Cord_m.ItemsSource = Definizione_Parametri.listcord;

            // The wall height box takes the first level's height; with no level it is left as it
            // is.
            if (Definizione_Parametri.listliv.Count > 0) h_Parete.Text = Convert.ToString(Definizione_Parametri.listliv[0].Altezza);


        }
        /// <summary>
        /// Turns on the level panel, the parameter-definition area, the export command and the main
        /// grid. Openprj calls it once loading is finished.
        /// </summary>
        public void enable_all()
        {
            stack_Liv.IsEnabled = true;
            Def_parametri.IsEnabled = true;
            expfile.IsEnabled = true;
            grid_all.IsEnabled = true;

        }
        /// <summary>
        /// SelectedItem is cast with as, so it is null when the selection is cleared or the item is
        /// not a Livelli; in that case nothing changes. Otherwise the view is refreshed, model1 is
        /// pointed at the chosen level, and the wall height box takes that level's height, written
        /// with Convert.ToString in the current culture.
        /// </summary>
        private void Lista_Livelli_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;


            Livelli liv = Lista_Livelli.SelectedItem as Livelli;
            if (liv != null)
            {

                Refresh_eye();
                model1.nomeLivello = liv.Name;
                model1.livselected = liv;


                h_Parete.Text = Convert.ToString(liv.Altezza);
            }
        }
    }
}
