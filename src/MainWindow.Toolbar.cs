/*
 * Draws the plan of one building level and switches the main window between its load,
 * wall-drawing, 3D and modify modes. Refresh_eye clears model1 and redraws only the items of the
 * level picked in Lista_Livelli: imported blocks from listaurfa, walls and their openings from
 * listapareti, and floor loads from listafloor. Each drawn item is tagged with a
 * MyModel.CustomData so it can be traced back to its source object. The 2D mode handlers turn off
 * the 3D viewport aids and call Refresh_eye. They then uncheck the other mode toggles, clear the
 * drawing flags held by model1 and by this window, and show only the panel that belongs to their
 * own toggle. copyfloor_Click instead clears the scene and rebuilds it in 3D through
 * Crea3D.crea3d.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using devDept.Geometry;
using devDept.Eyeshot.Translators;
using System.Drawing;
using Telaio_equivalente.Objects;
using System.Windows.Media;
using Telaio_equivalente.Utility;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Xml.Linq;
using Color = System.Drawing.Color;
using Region = devDept.Eyeshot.Entities.Region;


namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the plan of the selected level from scratch, so entities from other levels
        /// never appear. A level must be selected in Lista_Livelli, because l.Name is read for
        /// every item of the three lists. The 2D mode handlers call it after turning off rotation
        /// and the view cube.
        /// </summary>
        internal void Refresh_eye()
        {
            model1.Clear();
            Livelli l = Lista_Livelli.SelectedItem as Livelli;
            // Sets the top view before anything is added. The view is set again at the end, with
            // other flags, once all entities exist.
            model1.SetView(viewType.Top, false, true);
            foreach (Autodesk_rfa r in listaurfa)
            {
                if (r.Livello == l.Name)
                {
                    r.rfa.AddToScene(model1, NOT_MODIFIED_COLOR);
                    // These layer settings and TryAdd calls run once for each matching block.
                    // TryAdd leaves an existing layer with the same name alone, so repeating it
                    // adds no duplicates.
                    model1.Layers[0].LineWeight = 2F;
                    model1.Layers[0].Color = MyModel.DrawingColor;
                    model1.Layers.TryAdd(new Layer("Dimensions", Color.ForestGreen));
                    model1.Layers.TryAdd(new Layer("Reference geometry", Color.Red));
                    model1.ZoomFit();
                    //Impedisco la selezione dei blocchi
                    foreach (Entity entity in model1.Entities)
                    {
                        // This scans the whole scene, not just the block just added, and makes
                        // every light-blue entity unselectable. Walls (black), openings (aqua) and
                        // loads (green) are added later, so they are not affected.
                        if (entity.Color == Color.LightBlue)
                        {
                            entity.Selectable = false;
                        }
                    }
                }
            }
            foreach (Pareti par in listapareti)
            {
                // A wall is drawn as one black line between its two nodes. It is tagged "Parete"
                // with the wall ID, so a picked line leads back to its Pareti object.
                if (l.Name == par.Livello)
                {
                    Point3D[] punti = new Point3D[2];
                    punti[0] = new Point3D(par.Nodo1.X, par.Nodo1.Y);
                    punti[1] = new Point3D(par.Nodo2.X, par.Nodo2.Y);
                    Line newline = new Line(punti[0], punti[1]);
                    newline.EntityData = new MyModel.CustomData(par.ID, "Parete", "noinfo");
                    newline.Color = Color.Black;
                    model1.Entities.Add(newline);
                    model1.Entities.Regen();
                    ////CALCOLO LINEE PARETE

                    for (int i = 0; i < par.n_finestre; i++)
                    {
                        //calcolo posizione iniziale e finale
                        x1 = par.finestre[i, 4];
                        // Each row of finestre describes one opening. Columns 4 to 7 hold its
                        // start and end plan coordinates, column 8 holds its ID, and the
                        // difference of columns 1 and 0 serves as its length. x1, y1, x2 and y2
                        // are fields of the window, not locals, so they keep the values of the
                        // last opening drawn.
                        y1 = par.finestre[i, 5];
                        x2 = par.finestre[i, 6];
                        y2 = par.finestre[i, 7];

                        //calcolo coseno e seno direttori
                        double c = (x2 - x1) / (par.finestre[i, 1] - par.finestre[i, 0]);
                        // c and s are the direction cosines of the opening: each coordinate
                        // difference is divided by column 1 minus column 0. They form a unit
                        // vector only when that difference equals the plan distance between the
                        // end points. Example: from (0,0) to (3,4) with columns 0 and 1 at 1 and
                        // 6, the length is 5, so c = 0.6 and s = 0.8.
                        double s = (y2 - y1) / (par.finestre[i, 1] - par.finestre[i, 0]);

                        Point2D[] pto = new Point2D[4];
                        // Both end points are pushed 0.05 along the normal (s, -c) and along its
                        // opposite, giving a strip 0.1 wide centred on the opening. The corners
                        // are listed in order around the rectangle. With the example above they
                        // are (0.04,-0.03), (-0.04,0.03), (2.96,4.03) and (3.04,3.97).
                        pto[0] = new Point2D(x1 + 0.05 * s, y1 - 0.05 * c);
                        pto[1] = new Point2D(x1 - 0.05 * s, y1 + 0.05 * c);
                        pto[2] = new Point2D(x2 - 0.05 * s, y2 + 0.05 * c);
                        pto[3] = new Point2D(x2 + 0.05 * s, y2 - 0.05 * c);
                        Region region2 = Region.CreatePolygon(pto);
                        // The opening is tagged "Finestra" with its own ID and the parent wall's
                        // Name. Convert.ToInt32 rounds a fractional double to the nearest integer,
                        // with halves going to the even value.
                        region2.EntityData = new MyModel.CustomData(Convert.ToInt32(par.finestre[i, 8]), "Finestra", par.Name);
                        model1.Entities.Add(region2, Color.Aqua);
                        model1.Entities.Regen();
                    }
                }

            }

            foreach (FloorLoad p in listafloor)
            {
                if (l.Name == p.Livello)
                {
                    // punto becomes the plain average of the vertices, not the area centroid. The
                    // last node is left out of both the sum and the count. Example:
                    // (0,0),(4,0),(4,2),(0,2),(0,0) sums the first four to (8,4) and divides by 4,
                    // giving (2,1). The list needs at least two nodes, because List_node[1] is
                    // read below.
                    Point2D punto = new Point2D(0, 0);

                    for (int j = 0; j < p.List_node.Count - 1; j++)
                    {
                        punto.X = punto.X + p.List_node[j].X;
                        punto.Y = punto.Y + p.List_node[j].Y;
                    }

                    punto.X = punto.X / ((p.List_node.Count) - 1);
                    punto.Y = punto.Y / ((p.List_node.Count) - 1);

                    // segno1 and segno2 are the signs (-1, 0 or 1) of dx and dy along the first
                    // edge, from node 0 to node 1.
                    int segno1 = Math.Sign(p.List_node[1].X - p.List_node[0].X);
                    int segno2 = Math.Sign(p.List_node[1].Y - p.List_node[0].Y);
                    double angolo;
                    // The condition reads (segno1 == segno2) == false. If the signs match,
                    // acos(|dx|/len) gives an angle from 0 to π/2; otherwise acos(-|dx|/len) gives
                    // one from π/2 to π. A zero sign counts as different, so a horizontal edge
                    // gives π and a vertical one π/2. Dir, in degrees, is then added as radians.
                    // Example: edge (0,0)-(3,4) with Dir 90 gives acos(0.6) ≈ 0.927, plus π/2, ≈
                    // 2.498.
                    if (segno1 == segno2 == false)
                        angolo = Math.Acos(-Math.Abs(p.List_node[1].X - p.List_node[0].X)
                            / Math.Sqrt((p.List_node[1].X - p.List_node[0].X) * (p.List_node[1].X - p.List_node[0].X) +
                            (p.List_node[1].Y - p.List_node[0].Y) * (p.List_node[1].Y - p.List_node[0].Y))) + p.Dir / 180.0 * Math.PI;
                    else
                        angolo = Math.Acos(Math.Abs(p.List_node[1].X - p.List_node[0].X)
                       / Math.Sqrt((p.List_node[1].X - p.List_node[0].X) * (p.List_node[1].X - p.List_node[0].X) +
                       (p.List_node[1].Y - p.List_node[0].Y) * (p.List_node[1].Y - p.List_node[0].Y))) + p.Dir / 180.0 * Math.PI;

                    double coseno = Math.Cos(angolo);
                    double seno = Math.Sin(angolo);

                    Point3D[] punti = new Point3D[4];
                    // The arrow has four points around punto. punti[1] and punti[2] lie 0.2 before
                    // and after it along (coseno, seno), forming a shaft 0.4 long. punti[0] and
                    // punti[3] add a 0.1 barb at each end, on opposite sides. For angolo 0 and
                    // punto (2,1) the points are (1.9,1.1), (1.8,1), (2.2,1) and (2.1,0.9).
                    punti[0] = new Point3D(punto.X - (10.0) * coseno / 100.0 - (10.0) * seno / 100.0, punto.Y - (10.0) * seno / 100.0 + (10.0) * coseno / 100.0);
                    punti[1] = new Point3D(punto.X - (20.0) * coseno / 100.0, punto.Y - (20.0) * seno / 100.0);
                    punti[2] = new Point3D(punto.X + (20.0) * coseno / 100.0, punto.Y + (20.0) * seno / 100.0);
                    punti[3] = new Point3D(punto.X + (10.0) * coseno / 100.0 + (10.0) * seno / 100.0, punto.Y + (10.0) * seno / 100.0 - (10.0) * coseno / 100.0);
                    LinearPath line1 = new LinearPath(punti);
                    // The arrow and the polygon both carry countcarichi and the load's Name, with
                    // kinds "Orditura" and "Carico", so either one can be matched to the same
                    // FloorLoad. countcarichi is not changed in this method.
                    line1.EntityData = new MyModel.CustomData(countcarichi, "Orditura", p.Name);
                    model1.AddAndRefresh(line1, "default");

                    //definisco le linee del poligono
                    Point2D[] punti1 = new Point3D[p.List_node.Count - 1];
                    // punti2 refers to the same array as punti1, not a copy. The array is sized
                    // Count - 1, so the last node is left out here just as in the average above.
                    Point2D[] punti2 = punti1;
                    for (int i = 0; i < p.List_node.Count - 1; i++)
                    {
                        punti2[i] = p.List_node[i];
                    }
                    Region reg = Region.CreatePolygon(punti2);
                    reg.EntityData = new MyModel.CustomData(countcarichi, "Carico", p.Name);
                    // An alpha of 150 out of 255 makes the load area partly transparent over the
                    // lines drawn earlier.
                    model1.Entities.Add(reg, System.Drawing.Color.FromArgb(150, 90, 200, 50));
                    model1.Entities.Regen();
                    model1.Invalidate();
                }
            }

            // This runs after every entity of the level has been added. The ZoomFit that follows
            // frames the whole level, whereas the ZoomFit inside the block loop only framed what
            // existed at that moment.
            model1.SetView(viewType.Top, true, false);
            model1.Invalidate();
            model1.ZoomFit();
        }

        /// <summary>
        /// Marking the event handled stops the routed SelectionChanged event from reaching handlers
        /// on ancestor elements that do not ask for handled events.
        /// </summary>
        private void Carica_imp_Clicked(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Toggles the load-input mode. The 3D viewport aids (origin symbol, edges, rotation and
        /// view cube) are turned off before Refresh_eye redraws the plan.
        /// </summary>
        private void Load_button_click(object sender, RoutedEventArgs e)
        {
            model1.GetOriginSymbol().Visible = false;
            model1.Rendered.ShowEdges = false;
            model1.Rotate.Enabled = false;
            model1.GetViewCubeIcon().Visible = false;
            Refresh_eye();
            //Uncheck the tools
            crea3D.IsChecked = false;
            crea2D.IsChecked = false;
            defwall.IsChecked = false;
            copiapiano.IsChecked = false;
            modify.IsChecked = false;
            delete.IsChecked = false;


            // Clears every drawing state held by model1 together with the matching flags of this
            // window, so no drawing mode from another tool stays on after the switch. imploas
            // itself is left as the click set it.
            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false; model1.drawingLine = false; lineclicked = false;
            aggiungi_carico.IsChecked = false; model1.drawingPolyLine = false; floorclicked = false;
            model1.drawingFin = false;
            finButton.IsChecked = false; finclicked = false;
            model1.drawingFin = false; finclicked = false;

            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            // IsChecked is a bool?, so the comparison with true treats both false and null as
            // unchecked, which selects the branch that hides everything.
            if (imploas.IsChecked == true)
            {
                // Only the load tools stay visible: imp_load, def_load, load_text, def_comb and
                // aggiungi_carico. The wall, opening, copy-floor, selection and modify panels are
                // hidden.
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;

                //Setting to visible
                imp_load.Visibility = Visibility.Visible;
                def_load.Visibility = Visibility.Visible;
                load_text.Visibility = Visibility.Visible;
                def_comb.Visibility = Visibility.Visible;
                aggiungi_carico.Visibility = Visibility.Visible;
                gridsel.Visibility = Visibility.Hidden;
            }
            else
            {
                // Unchecking the toggle hides every panel this file manages, including the load
                // tools that the other branch shows.
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;

            }
        }

        /// <summary>
        /// Toggles the wall-drawing mode. It follows the same steps as Load_button_click, but
        /// defwall is its own toggle and imploas is among those unchecked.
        /// </summary>
        private void Draw_button_click(object sender, RoutedEventArgs e)
        {
            model1.GetViewCubeIcon().Visible = false;
            model1.GetOriginSymbol().Visible = false;
            model1.Rendered.ShowEdges = false;
            model1.Rotate.Enabled = false;
            Refresh_eye();

            //Uncheck the tools
            crea3D.IsChecked = false;
            crea2D.IsChecked = false;
            imploas.IsChecked = false;
            copiapiano.IsChecked = false;
            modify.IsChecked = false;
            delete.IsChecked = false;

            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false; model1.drawingLine = false; lineclicked = false;
            aggiungi_carico.IsChecked = false; model1.drawingPolyLine = false; floorclicked = false;
            model1.drawingFin = false;
            finButton.IsChecked = false; finclicked = false;
            model1.drawingFin = false; finclicked = false;

            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            if (defwall.IsChecked == true)
            {
                // Shows the wall tools (par_text, def_par, lineButton) and, after the sep1
                // separator, the opening tools (add_aper, def_ape, finButton). All load and modify
                // panels stay hidden.
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;

                //Setting to visible
                par_text.Visibility = Visibility.Visible;
                def_par.Visibility = Visibility.Visible;
                lineButton.Visibility = Visibility.Visible;
                sep1.Visibility = Visibility.Visible;
                add_aper.Visibility = Visibility.Visible;
                def_ape.Visibility = Visibility.Visible;
                finButton.Visibility = Visibility.Visible;

                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;
            }
            else
            {
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Switches to 3D. Unlike the 2D handlers it does not call Refresh_eye: it clears model1,
        /// turns on the view cube, origin symbol, edges and rotation, and rebuilds the model
        /// through Crea3D.crea3d. The 3D build runs on every click, whether copiapiano ends up
        /// checked or not.
        /// </summary>
        private void copyfloor_Click(object sender, RoutedEventArgs e)
        {
            model1.Clear();
            model1.GetViewCubeIcon().Visible = true;
            model1.SetView(viewType.Isometric);
            model1.GetOriginSymbol().Visible = true;
            model1.Rendered.ShowEdges = true;
            model1.Rotate.Enabled = true;

            ////Crea3D
            string solver = "soft";
            // solver defaults to "soft". Midas3D is tested last, so if both boxes are checked the
            // result is "Midas".
            if (Seismostruct3D.IsChecked == true)
                solver = "SeismoStruct";
            if (Midas3D.IsChecked == true)
                solver = "Midas";

            Utility.Crea3D.crea3d(model1, checkparete.IsChecked == true, checksolaio.IsChecked == true, checktelaio.IsChecked == true,
                    Convert.ToDouble(trasp_par.Text), Convert.ToDouble(trasp_sol.Text), solver, type_tel.Text);

            crea3D.IsChecked = false;
            crea2D.IsChecked = false;
            modify.IsChecked = false;
            delete.IsChecked = false;
            imploas.IsChecked = false;
            defwall.IsChecked = false;

            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false; model1.drawingLine = false; lineclicked = false;
            aggiungi_carico.IsChecked = false; model1.drawingPolyLine = false; floorclicked = false;
            model1.drawingFin = false;
            finButton.IsChecked = false; finclicked = false;
            model1.drawingFin = false; finclicked = false;

            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            // Only gridcopyfloor opens when copiapiano is checked. The view cube is set again in
            // each branch and is hidden when the toggle is off, while the isometric 3D scene built
            // above remains.
            if (copiapiano.IsChecked == true)
            {
                model1.GetViewCubeIcon().Visible = true;
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Visible;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;
            }
            else
            {
                model1.GetViewCubeIcon().Visible = false;
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Toggles the modify mode. It uses the same reset steps as the other 2D handlers, then
        /// opens the gridsel selection panel.
        /// </summary>
        private void Modify_button_click(object sender, RoutedEventArgs e)
        {
            model1.GetViewCubeIcon().Visible = false;
            model1.GetOriginSymbol().Visible = false;
            model1.Rendered.ShowEdges = false;
            model1.Rotate.Enabled = false;
            Refresh_eye();

            //Uncheck the tools
            crea3D.IsChecked = false;
            crea2D.IsChecked = false;
            imploas.IsChecked = false;
            copiapiano.IsChecked = false;
            defwall.IsChecked = false;
            delete.IsChecked = false;

            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false; model1.drawingLine = false; lineclicked = false;
            aggiungi_carico.IsChecked = false; model1.drawingPolyLine = false; floorclicked = false;
            model1.drawingFin = false;
            finButton.IsChecked = false; finclicked = false;
            model1.drawingFin = false; finclicked = false;

            selectCheckBox_elim.IsChecked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            if (modify.IsChecked == true)
            {
                // imp_load_m, def_load_m, load_text_m, Button_modif and def_comb_m are not set in
                // this branch, so they keep their current visibility. The else branch hides them.
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Visible;
                del_grid.Visibility = Visibility.Hidden;

                //in case something is already selected
                if (selectionelem.SelectedIndex != -1)
                {
                    // An index of -1 means nothing is chosen in selectionelem, so cambio_obj runs
                    // only for a real item.
                    cambio_obj();
                }


            }
            else
            {
                // With the toggle off, gridsel and all the modify controls are hidden along with
                // every other panel.
                grid3D.Visibility = Visibility.Hidden;
                grid2D.Visibility = Visibility.Hidden;
                gridcopyfloor.Visibility = Visibility.Hidden;
                par_text.Visibility = Visibility.Hidden;
                def_par.Visibility = Visibility.Hidden;
                lineButton.Visibility = Visibility.Hidden;
                sep1.Visibility = Visibility.Hidden;
                add_aper.Visibility = Visibility.Hidden;
                def_ape.Visibility = Visibility.Hidden;
                finButton.Visibility = Visibility.Hidden;
                imp_load.Visibility = Visibility.Hidden;
                def_load.Visibility = Visibility.Hidden;
                load_text.Visibility = Visibility.Hidden;
                def_comb.Visibility = Visibility.Hidden;
                aggiungi_carico.Visibility = Visibility.Hidden;
                gridsel.Visibility = Visibility.Hidden;
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
                del_grid.Visibility = Visibility.Hidden;
            }
        }


    }
}
