/*
 * Handles the panel-level events of the main window. It resets drawing tools and panel visibility,
 * and pushes combo box and check box choices into fields of model1 that the drawing code reads
 * later. It also copies one level's walls, openings, loads and linked drawing onto another level,
 * and toggles object snaps. Copying and the refresh button both end the same way: they clear
 * model1, restore the isometric view aids and call Utility.Crea3D.crea3d with the options read
 * from the 3D panel. Most handlers only flip enabled states so that sub-options can be used only
 * while their parent check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using Microsoft.Win32;
using System.IO;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;
using System.Diagnostics;

namespace Telaio_equivalente
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Puts the window back into a neutral state. It hides the view cube, origin and edges,
        /// stops rotation, unticks every tool toggle, clears model1's drawing flags and sets
        /// ActionMode to None, so no drawing tool stays half active. After that, every editing
        /// panel is collapsed.
        /// </summary>
        private void Cancella_button_click(object sender, RoutedEventArgs e)
        {
            model1.GetViewCubeIcon().Visible = false;
            model1.GetOriginSymbol().Visible = false;
            model1.Rendered.ShowEdges = false;
            model1.Rotate.Enabled = false;
            Refresh_eye();
            crea3D.IsChecked = false;
            crea2D.IsChecked = false;
            imploas.IsChecked = false;
            copiapiano.IsChecked = false;
            defwall.IsChecked = false;
            modify.IsChecked = false;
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
            // Both branches collapse the same set of panels. They differ only in the deletion
            // panel: it is shown and elim_sel is called when delete is ticked, and collapsed
            // otherwise so that a leftover deletion panel also closes.
            if (delete.IsChecked == true)
            {
                grid3D.Visibility = Visibility.Collapsed;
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
                modify_par.Visibility = Visibility.Collapsed;
                modify_fin.Visibility = Visibility.Collapsed;
                imp_load_m.Visibility = Visibility.Collapsed;
                def_load_m.Visibility = Visibility.Collapsed;
                load_text_m.Visibility = Visibility.Collapsed;
                Button_modif.Visibility = Visibility.Collapsed;
                def_comb_m.Visibility = Visibility.Collapsed;
                gridsel.Visibility = Visibility.Collapsed;
                del_grid.Visibility = Visibility.Visible;
                elim_sel();
            }
            else
            {
                grid3D.Visibility = Visibility.Collapsed;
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
                modify_par.Visibility = Visibility.Collapsed;
                modify_fin.Visibility = Visibility.Collapsed;
                imp_load_m.Visibility = Visibility.Collapsed;
                def_load_m.Visibility = Visibility.Collapsed;
                load_text_m.Visibility = Visibility.Collapsed;
                Button_modif.Visibility = Visibility.Collapsed;
                def_comb_m.Visibility = Visibility.Collapsed;
                del_grid.Visibility = Visibility.Collapsed;
            }
        }

        /// ComboBox di selezione del materiale Muratura

        private void Lista_MatPat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event; marking it handled keeps it from
            // reaching handlers on parent elements.
            e.Handled = true;
            // The as cast gives null when nothing is selected or the item has another type; in
            // that case model1 keeps the previous material.
            Telaio_equivalente.Objects.Mat_mur mat = Lista_Mat_mur.SelectedItem as Telaio_equivalente.Objects.Mat_mur;
            if (mat != null)
            {
                model1.nomeMat_mur = mat.Name;
                // The name and the ID are always written together so the two fields on model1
                // describe the same material.
                model1.ID_Mat_Par = mat.ID;
                
            }
        }

        /// ComboBox di selezione della sezione dei cordoli

        private void Lista_MatCord_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            Telaio_equivalente.Objects.Cordoli cord = Lista_Sez_Cord.SelectedItem as Telaio_equivalente.Objects.Cordoli;
            if (cord != null)
            {
                model1.nomeSez_cord = cord.Name;
                // Both the section name and the Cordoli object itself are stored; later code can
                // use either.
                model1.cordselected = cord;


            }
        }

        ///CheckBox per attivare la sezione dei cordoli

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked.Value assumes the box is not three-state; a null state would throw
            // InvalidOperationException.
            model1.checkcord = checkCord.IsChecked.Value;
        }

        private void CheckBoxL_Click(object sender, RoutedEventArgs e)
        {
            // The diaphragm check box drives model1.Constraint directly, with no other side
            // effect.
            model1.Constraint = checkDiaphr.IsChecked.Value;
        }

        private void CheckBoxPar_Click(object sender, RoutedEventArgs e)
        {
            // Openings and loads are copied only inside the wall-copy branch of copia_Click, so
            // their options are usable only while wall copying is ticked.
            if (checkPar.IsChecked == true)
            {
                checkAp.IsEnabled = true;
                checkCar.IsEnabled = true;
            }
            else
            {
                checkAp.IsEnabled = false;
                checkCar.IsEnabled = false;
            }
        }

        private void CheckBoxPar3d_Click(object sender, RoutedEventArgs e)
        {
            // The wall options panel of the 3D view is enabled only while walls are shown.
            if (checkparete.IsChecked == true) stack3dpar.IsEnabled = true;
            else stack3dpar.IsEnabled = false;
        }

        private void CheckBoxSol3d_Click(object sender, RoutedEventArgs e)
        {
            // The floor options panel is enabled only while floors are shown.
            if (checksolaio.IsChecked == true) stack3dsol.IsEnabled = true;
            else stack3dsol.IsEnabled = false;
        }

        private void CheckBoxtel3d_Click(object sender, RoutedEventArgs e)
        {
            // The frame format panel, its label and the frame type box are enabled and disabled
            // together.
            if (checktelaio.IsChecked == true)
            {
                formatPanel3D.IsEnabled = true;
                labeltel3D.IsEnabled = true;
                type_tel.IsEnabled = true;
            }
            else
            {
                formatPanel3D.IsEnabled = false;
                labeltel3D.IsEnabled = false;
                type_tel.IsEnabled = false;
            }

        }

        private void CheckBoxParz3d_Click(object sender, RoutedEventArgs e)
        {
            // The partial-view panel is enabled only while its check box is ticked.
            if (checkparz.IsChecked == true) grid_parz.IsEnabled = true;
            else grid_parz.IsEnabled = false;
        }

        /// <summary>
        /// Called after a new action: Undo becomes available and Redo is disabled, because the redo
        /// history no longer applies.
        /// </summary>
        public void UndoRedoEnable()
        {
            Redo.IsEnabled = false;
            Undo.IsEnabled = true;
        }

        ///Pulsante copia del piano (con parametri eventuali) da livello copiato a livello in cui si vuole incollare 
        private void copia_Click(object sender, RoutedEventArgs e)
        {
            // The source and destination levels come from the two level lists of the copy panel.
            Telaio_equivalente.Objects.Livelli livOrigine = Lista_Livelli_origine.SelectedItem as Telaio_equivalente.Objects.Livelli;
            Telaio_equivalente.Objects.Livelli livDestinazione = Lista_Livelli_destinazione.SelectedItem as Telaio_equivalente.Objects.Livelli;
            // Nothing is copied unless two different levels are selected as source and
            // destination; copying a level onto itself would delete what it copies.
            if (livOrigine == null || livDestinazione == null || livOrigine == livDestinazione) return;
            if (checkDXF.IsChecked == true)
            {
                // Removes only the first linked drawing entry of the destination level. The break
                // is required because changing a List<T> while enumerating it makes the next step
                // of the foreach throw.
                foreach (Telaio_equivalente.Objects.Autodesk_rfa url in listaurfa)
                    if (url.Livello == livDestinazione.Name)
                    {
                        listaurfa.Remove(url);
                        break;
                    }
                // Copies only the first entry of the source level, again breaking at once because
                // Add changes the list being enumerated.
                foreach (Telaio_equivalente.Objects.Autodesk_rfa url in listaurfa)
                {
                    if (url.Livello == livOrigine.Name)
                    {
                        Telaio_equivalente.Objects.Autodesk_rfa url1 = new Telaio_equivalente.Objects.Autodesk_rfa();
                        url1.Livello = livDestinazione.Name;
                        url1.rfa = url.rfa;
                        listaurfa.Add(url1);
                        break;
                    }
                }
            }

            ///eliminazione pareti preesistenti
            if (checkPar.IsChecked == true)
            {
                // Walls of the destination level are first gathered and then removed in a second
                // loop, since removing inside the foreach would throw. Loads and the 3D rebuild
                // also sit inside this branch, so with only the drawing option ticked nothing else
                // changes and the view is not rebuilt.
                List<Telaio_equivalente.Objects.Pareti> listavuota = new List<Telaio_equivalente.Objects.Pareti>();
                foreach (Telaio_equivalente.Objects.Pareti npar in listapareti)
                {
                    if (npar.Livello == livDestinazione.Name)
                    {
                        listavuota.Add(npar);
                    }
                }

                ///eliminazione pareti
                foreach (Telaio_equivalente.Objects.Pareti npar in listavuota)
                {
                    listapareti.Remove(npar);
                }

                // New walls go into a separate list and are added after the loop, for the same
                // enumeration reason.
                List<Telaio_equivalente.Objects.Pareti> listavuota2 = new List<Telaio_equivalente.Objects.Pareti>();
                foreach (Telaio_equivalente.Objects.Pareti npar in listapareti)
                {
                    if (npar.Livello == livOrigine.Name)
                    {
                        Telaio_equivalente.Objects.Pareti npar2 = new Telaio_equivalente.Objects.Pareti();
                        npar2.Livello = livDestinazione.Name;
                        npar2.anglP = npar.anglP;
                        npar2.Cord = npar.Cord;
                        npar2.MatPar = npar.MatPar;
                        npar2.ID_Mat = npar.ID_Mat;
                        npar2.Nodo1 = new Point(npar.Nodo1.X, npar.Nodo1.Y);
                        npar2.Nodo2 = new Point(npar.Nodo2.X, npar.Nodo2.Y);
                        npar2.S = npar.S;
                        npar2.SezCord = npar.SezCord;

                        // With a ring beam, the wall height is the destination level height minus
                        // the beam section height; for example, a 3.0 level with a 0.3 section
                        // gives H = 2.7. The last entry in Definizione_Parametri.listcord with a
                        // matching name wins. If none matches, the default-constructed Cordoli
                        // supplies the height.
                        if (npar.Cord)
                        {
                            Telaio_equivalente.Objects.Cordoli selectedcordolo = new Telaio_equivalente.Objects.Cordoli();
                            foreach (Telaio_equivalente.Objects.Cordoli cordolo in Definizione_Parametri.listcord)
                            {
                                if (cordolo.Name == npar.SezCord) selectedcordolo = cordolo;
                            }
                            npar2.H = livDestinazione.Altezza - selectedcordolo.Altezza;
                        }
                        else
                        {
                            npar2.H = livDestinazione.Altezza;
                        }
                        // Copies get fresh names and IDs from countpareti instead of reusing the
                        // source ones; with countpareti at 12 the copy becomes Parete_12 with ID
                        // 12, and the counter moves to 13.
                        npar2.Name = "Parete_" + countpareti;
                        npar2.ID = countpareti;
                        countpareti++;
                        // Openings are copied only when checkAp is ticked; otherwise the copy
                        // keeps the defaults of a new Pareti. The fixed 19 by 9 loop assumes both
                        // finestre arrays are at least that large.
                        if (checkAp.IsChecked == true)
                        {
                            npar2.n_finestre = npar.n_finestre;
                            for (int i = 0; i < 19; i++)
                            {
                                for (int j = 0; j < 9; j++)
                                {
                                    npar2.finestre[i, j] = npar.finestre[i, j];
                                }
                            }
                        }
                        listavuota2.Add(npar2);
                    }
                }
                foreach (Telaio_equivalente.Objects.Pareti npar in listavuota2)
                {
                    listapareti.Add(npar);
                }

                // Like walls, loads already on the destination level are replaced by the copies.
                List<Telaio_equivalente.Objects.FloorLoad> listacariv = new List<Telaio_equivalente.Objects.FloorLoad>();

                ///copia carichi
                if (checkCar.IsChecked == true)
                {
                    // Loads already on the destination level are dropped before any copy is made;
                    // the copies are collected in listacariv and appended after the loop.
                    listafloor.RemoveAll(ncar => ncar.Livello == livDestinazione.Name);
                    foreach (Telaio_equivalente.Objects.FloorLoad ncar in listafloor)
                    {
                        if (ncar.Livello == livOrigine.Name)
                        {
                            Telaio_equivalente.Objects.FloorLoad ncar2 = new Telaio_equivalente.Objects.FloorLoad();
                            ncar2.Constraint = ncar.Constraint;
                            ncar2.Dir = ncar.Dir;
                            ncar2.G1 = ncar.G1;
                            ncar2.G2 = ncar.G2;
                            // Each vertex is rebuilt as a new Point3D from X and Y, so the copied
                            // load shares no vertex objects with the source.
                            foreach (Point2D vert in ncar.List_node)
                            {
                                ncar2.List_node.Add(new devDept.Geometry.Point3D(vert.X, vert.Y));
                            }
                            ncar2.Livello = livDestinazione.Name;
                            // Load names use countcarichi, which increases for each copy, in the
                            // same way as wall names.
                            ncar2.Name = "carico_" + countcarichi;
                            countcarichi++;
                            ncar2.Perc_dir = ncar.Perc_dir;
                            ncar2.PsiG1 = ncar.PsiG1;
                            ncar2.PsiG2 = ncar.PsiG2;
                            ncar2.PsiQ = ncar.PsiQ;
                            ncar2.Q = ncar.Q;
                            listacariv.Add(ncar2);
                        }
                    }
                }
                foreach (Telaio_equivalente.Objects.FloorLoad ncar in listacariv)
                {
                    listafloor.Add(ncar);
                }

                // Rebuilds the view after the copy with the same sequence as Refresh_3d.
                model1.Clear();
                model1.SetView(viewType.Isometric);
                model1.GetOriginSymbol().Visible = true;
                model1.Rendered.ShowEdges = true;
                model1.Rotate.Enabled = true;
                model1.GetViewCubeIcon().Visible = true;

                // The solver type defaults to "soft". If both boxes are ticked, Midas wins because
                // it is checked last.
                string type = "soft";
                if (Seismostruct3D.IsChecked == true) type = "SeismoStruct";
                if (Midas3D.IsChecked == true) type = "Midas";

                Utility.Crea3D.crea3d(model1, checkparete.IsChecked == true, checksolaio.IsChecked == true, checktelaio.IsChecked == true, Convert.ToDouble(trasp_par.Text), Convert.ToDouble(trasp_sol.Text), type, type_tel.Text);
            }
        }
        /// <summary>
        /// Regenerates the 3D model from scratch. It clears model1, restores the isometric view,
        /// origin, edges, rotation and view cube, and then lets crea3d redraw with the current
        /// panel options.
        /// </summary>
        private void Refresh_3d(object sender, RoutedEventArgs e)
        {
            model1.Clear();
            model1.SetView(viewType.Isometric);
            model1.GetOriginSymbol().Visible = true;
            model1.Rendered.ShowEdges = true;
            model1.Rotate.Enabled = true;
            model1.GetViewCubeIcon().Visible = true;

            model1.GetViewCubeIcon().Visible = true;

            // Same solver choice as in copia_Click: "soft" by default, with Midas taking
            // precedence over SeismoStruct when both are ticked.
            string type = "soft";
            if (Seismostruct3D.IsChecked == true) type = "SeismoStruct";
            if (Midas3D.IsChecked == true) type = "Midas";

            Utility.Crea3D.crea3d(model1, checkparete.IsChecked == true, checksolaio.IsChecked == true, checktelaio.IsChecked == true, Convert.ToDouble(trasp_par.Text), Convert.ToDouble(trasp_sol.Text), type, type_tel.Text);
        }

        //ABILITA O DISABILITA SNAP END//
        private void CheckEnd_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the End snap in model1.activeObjectSnap in step with its check box.
            if (checksnapend.IsChecked.Value == true)
            {
                model1.activeObjectSnap.Add(MainWindow.objectSnapType.End);
            }
            else
            {
                model1.activeObjectSnap.Remove(MainWindow.objectSnapType.End);
            }
        }

        //ABILITA O DISABILITA SNAP MID//
        private void CheckMid_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the Mid snap in model1.activeObjectSnap in step with its check box.
            if (checksnapmid.IsChecked.Value == true)
            {
                model1.activeObjectSnap.Add(MainWindow.objectSnapType.Mid);
            }
            else
            {
                model1.activeObjectSnap.Remove(MainWindow.objectSnapType.Mid);
            }
        }


        private void Lista_Masch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event is only marked handled so that it does not bubble further; no state
            // changes.
            e.Handled = true;
        }

        //AIUTO//
        private void help_Click(object sender, RoutedEventArgs e)
        {
            // The manual is looked up in the folder of the running executable, not in the current
            // working directory.
            string executingPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            string myDocument = executingPath + "\\MEFGen v1.0_Manuale Utente.pdf";

            // The PDF is opened with its associated application; a missing file or a missing
            // viewer makes Process.Start throw.
            Process.Start(myDocument);
        }

        private void Window_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus bubbles, so Zoomvoid runs whenever any element in the window receives
            // focus, not just the window itself.
            Zoomvoid();
        }

        /// <summary>
        /// Point3D is a struct, so it is passed by ref for the rounded values to reach the caller.
        /// Math.Round uses round-half-to-even: with round = 0, 1.5 becomes 2 and 2.5 also becomes
        /// 2, and with round = 2, 1.23456 becomes 1.23.
        /// </summary>
        public static void RoundPoint(ref System.Windows.Media.Media3D.Point3D point, int round)
        {
            point.X = Math.Round(point.X, round);
            point.Y = Math.Round(point.Y, round);
            point.Z = Math.Round(point.Z, round);
        }
    }
}
