/*
 * Handles the main window's events for a drawing tool built on the Eyeshot model `model1`. On load
 * it checks a stored or newly entered serial with CryptoLicensing. Toggle buttons put `model1`
 * into one drawing mode at a time (line, polyline or opening) by clearing the other modes' flags,
 * and text boxes push parsed numbers into `model1` properties. Selection controls set which entity
 * types are selectable, hidden or shown. A DWG/DXF import replaces the drawing tied to the
 * selected level, and the WorkCompleted handler adds the read entities to the scene and records
 * them in `listaurfa`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using devDept.CustomControls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente
{
    /// <summary>
    /// Main window.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Ends the whole application when this window closes, so any other open windows close with
        /// it.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Terminate the application when the window is closed.
            Application.Current.Shutdown();
        }     
        
        /// <summary>
        /// Turns line drawing on or off. It first clears selection data, the polyline and opening
        /// modes and their toggle states, and the selection check box, so line drawing is the only
        /// active mode.
        /// </summary>
        private void lineButton_OnClick(object sender, RoutedEventArgs e)
        {
            //Clear Selection
            ClearPreviousSelection();

            // Snapping is switched off here and switched back on below only when line mode is
            // being entered.
            model1.objectSnapEnabled = false;
            aggiungi_carico.IsChecked = false;
            model1.drawingPolyLine = false;
            floorclicked = false;
            model1.drawingFin = false;
            finButton.IsChecked = false;
            finclicked = false;
            model1.drawingFin = false;
            finclicked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            // `lineclicked` remembers this button's state. The first click starts line drawing
            // with snapping, and the next click stops both.
            if (!lineclicked)
            {
                model1.drawingLine = true;
                model1.objectSnapEnabled = true;
                lineclicked = true;

            }
            else
            {
                model1.drawingLine = false;
                model1.objectSnapEnabled = false;
                lineclicked = false;
            }
        }
        
        /// <summary>
        /// Runs the license check when the window loads. A serial from the user's file is used
        /// directly; otherwise the license dialog is shown, and a serial it provides is saved for
        /// later runs.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty string means no license file was found.
            string serial = Readserial();
            if (serial != "")
            {
                Var.serial = serial;
                // A serial found on disk marks the copy as registered, so the trial welcome below
                // is skipped.
                Var.trialversion = false;
            }
            else
            {
                // ShowDialog blocks until the dialog closes; the dialog reports through
                // `Var.licenseprovided` and `Var.serial`.
                LicenseWin sn = new LicenseWin();
                sn.ShowDialog();

                if (Var.licenseprovided)
                {
                    Writeserial(Var.serial);
                }
            }

            // Whichever serial is now in `Var.serial` (from file or dialog) is validated against
            // `Var.validationKey`; any status other than Valid leads to the failure message and a
            // shutdown request.
            var crypto = new LogicNP.CryptoLicensing.CryptoLicense(Var.serial, Var.validationKey);
            if (crypto.Status != LogicNP.CryptoLicensing.LicenseStatus.Valid)
            {
                MessageBox.Show("License validation failed");
                Application.Current.Shutdown();
            }
            // Publishes this window through the App class so other code can reach it.
            App.ParentWindowRef = this;

            if (Var.trialversion)
            {
                // `Var.welcomeMessageShown` keeps the trial notice from appearing more than once
                // while it stays true.
                if (!Var.welcomeMessageShown)
                {
                    MessageBox.Show("Welcome to Trial version of MEFGen. Unregistered copy of the program can be only used for evaluation purposes during 15 executions, check your status in the About section. Thanks for using MEFGen.", "MEFGen", MessageBoxButton.OK, MessageBoxImage.Information);
                    Var.welcomeMessageShown = true;
                }
            }
        }

        // Method to read serial number from file in user folder
        private static string Readserial()
        {
            // Starts empty, so a missing file returns "" and triggers the license dialog in
            // Window_Loaded.
            string info = "";

            // The license lives in a subfolder of the user's Documents (Personal) folder;
            // Writeserial builds the same path, so the two must stay in step.
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MEFGen";
            string filePath = folderPath + "\\MEFGen.lic"; // File path with specified filename

            if (File.Exists(filePath))
            {
                info = File.ReadAllText(filePath);
            }

            // Returns the whole file text as read, without trimming.
            return info;
        }

        // Method to write serial number to file in user folder
        public static void Writeserial(string serial)
        {
            // Get the user's documents folder path
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MEFGen";
            string filePath = folderPath + "\\MEFGen.lic"; // File path with specified filename

            // Create folder if it doesn't exist
            bool exists = Directory.Exists(folderPath);
            // CreateDirectory is needed because StreamWriter fails if the folder does not exist.
            if (!exists) Directory.CreateDirectory(folderPath);

            // Write license info to file (overwrite if exists)
            using (StreamWriter outputFile = new StreamWriter(filePath))
            {
                // Any earlier content is replaced because this StreamWriter constructor overwrites
                // the file.
                outputFile.WriteLine(serial);
            }
        }

        /// <summary>
        /// Turns polyline drawing on or off, clearing the line and opening modes first so only one
        /// drawing mode is active.
        /// </summary>
        private void plineButton_OnClick(object sender, RoutedEventArgs e)
        {
            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false;
            model1.drawingLine = false;
            lineclicked = false;
            finButton.IsChecked = false;
            finclicked = false;
            model1.drawingFin = false;
            finclicked = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            //Clear Selection
            ClearPreviousSelection();

            // `floorclicked` tracks this toggle. Entering polyline mode enables snapping, and
            // leaving it disables snapping.
            if (!floorclicked)
            {
                model1.drawingPolyLine = true;
                model1.objectSnapEnabled = true;
                floorclicked = true;
            }
            else
            {
                model1.drawingPolyLine = false;
                model1.objectSnapEnabled = false;
                floorclicked = false;
            }
        }
        
        /// <summary>
        /// This and the handlers below copy a numeric text box into a `model1` property. The null
        /// check skips events raised before `model1` exists, and TryParse (current culture) leaves
        /// the previous value unchanged when the text is empty or not a number, e.g. "2,5x".
        /// </summary>
        private void dir_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(dir.Text, out double p))
                model1.Direzione = p;
        }
        
        private void bidir_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(bidir.Text, out double p))
                model1.Perc_direzione = p;
        }
        
        private void G1_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(G1.Text, out double p))
                model1.G1 = p;
        }

        private void G2_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(G2.Text, out double p))
                model1.G2 = p;
        }

        private void Q_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(Q.Text, out double p))
                model1.Q = p;
        }

        private void Psi_G1_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(Psi_G1.Text, out double p))
                model1.PsiG1 = p;
        }

        private void Psi_G2_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(Psi_G2.Text, out double p))
                model1.PsiG2 = p;
        }

        private void Psi_Q_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(Psi_Q.Text, out double p))
                model1.PsiQ = p;
        }

        /// <summary>
        /// Resets the view to Dimetric unless the `grid_parz` panel is visible, then discards any
        /// half-finished command data in `model1`. Every mode switch calls it so stale points from
        /// another mode are not reused.
        /// </summary>
        private void ClearPreviousSelection()
        {
            if (grid_parz.Visibility != Visibility.Visible)
            {
                model1.SetView(viewType.Dimetric);
            }
            model1.ClearAllPreviousCommandData();
        }
        
        private void h_Par_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(h_Parete.Text, out double p))
                model1.H = p;
        }

        private void s_Par_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(s_Parete.Text, out double p))
                model1.Spessore = p;
        }
        
        /// <summary>
        /// Toggles opening drawing in the same way as the line and polyline buttons, turning the
        /// other modes off first.
        /// </summary>
        private void finButton_OnClick(object sender, RoutedEventArgs e)
        {
            model1.objectSnapEnabled = false;
            lineButton.IsChecked = false;
            model1.drawingLine = false;
            lineclicked = false;
            aggiungi_carico.IsChecked = false;
            model1.drawingPolyLine = false;
            floorclicked = false;
            model1.drawingFin = false;
            selectCheckBox.IsChecked = false;
            model1.ActionMode = actionType.None;

            //Clear Selection
            ClearPreviousSelection();

            // `finclicked` is the toggle state. On entry, opening drawing and snapping are enabled
            // together, and both are disabled on exit.
            if (!finclicked)
            {
                model1.drawingFin = true;
                model1.objectSnapEnabled = true;
                finclicked = true;

            }
            else
            {
                model1.drawingFin = false;
                model1.objectSnapEnabled = false;
                finclicked = false;
            }
        }
        
        /// <summary>
        /// Same parse-and-assign pattern for the upper and lower band values on `model1`.
        /// </summary>
        private void f_sup_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(fascia_sup.Text, out double p))
                model1.fascia_sup = p;
        }

        private void f_inf_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (model1 == null)
                return;
            if (Double.TryParse(fascia_inf.Text, out double p))
                model1.fascia_inf = p;
        }
       
        /// <summary>
        /// ultima_parete becomes the last wall in the list, or null when the list is empty.
        /// </summary>
        public void refresh_afterAdd()
        {
            // Update information of obj_list after a variation
            Lista_Pareti.Items.Refresh();
            // Reassigning ItemsSource after Refresh keeps the list bound to `listapareti`.
            Lista_Pareti.ItemsSource = listapareti;

            // Update new existence of atom
            ultima_parete = listapareti.LastOrDefault();
        }
        
        /// <summary>
        /// Set from the imported file's camera in the WorkCompleted handler. When true, the final
        /// Dimetric zoom is skipped so the file's or the code's camera stays in place.
        /// </summary>
        bool _skipZoomFit;
        /// <summary>
        /// Last element of `listapareti` after a refresh; null when the list is empty.
        /// </summary>
        private Pareti ultima_parete;

        /// <summary>
        /// Imports a data from external file using InsertFromFile.
        /// </summary>
        private void importButton_OnClick(object sender, EventArgs e)
        {

            // Both the dialog and the add-on are disposed when the import ends, whether or not it
            // succeeded.
            using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                using (ImportFileAddOn importEditor = new ImportFileAddOn())
                {
                    openFileDialog.Filter =
                        "CAD drawings (*.dwg)|*.dwg|Drawing Exchange Format (*.dxf)|*.dxf|All compatible file types (*.*)|*.dwg;*.dxf";
                    openFileDialog.Multiselect = false;
                    openFileDialog.AddExtension = true;
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;

                    // The add-on is passed as the dialog owner, and its YAxisUp option is read
                    // after the user confirms.
                    if (openFileDialog.ShowDialog(importEditor, null) == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // Only one imported drawing is kept per level. An entry whose Livello
                            // matches the selected level's name is removed before the new file is
                            // read.
                            Livelli liv = Lista_Livelli.SelectedItem as Livelli;
                            foreach(Autodesk_rfa importato in listaurfa)
                            {
                                if(importato.Livello == liv.Name)
                                {
                                    // The break right after Remove is required, because continuing
                                    // a foreach over a list just modified would throw.
                                    listaurfa.Remove(importato);
                                    Refresh_eye();
                                    break;
                                }
                            }

                            // Stored for the WorkCompleted handler, which rotates the entities
                            // when this flag is set.
                            _yAxisUp = importEditor.YAxisUp;

                            var readDWG = new ReadAutodesk(openFileDialog.FileName);

                            // The file is read once, synchronously; the scaling below runs only
                            // when the reader reports success.
                            model1.DoWork(readDWG);

                            // Scaling happens only after a successful read.
                            if (readDWG.Result)
                            {
                                // scale the drawing to the selected units.
                                double scale = 1;

                                // The unit is fixed to "mm", so the mm branch always runs and
                                // every entity is scaled by 0.001 about the origin; e.g. a 2500 mm
                                // line becomes 2.5 long.
                                string value = "mm";
                                if (value == "mm")
                                {
                                    scale = 0.001;
                                }
                                else if (value == "cm")
                                {
                                    scale = 0.01;
                                }

                                foreach (var entity in readDWG.Entities)
                                    entity.Scale(new Point3D(0, 0, 0), scale);
                            }
                        }
                        catch (Exception ex)
                        {
                            string caption = "exception";
                            System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
                            System.Windows.Forms.DialogResult result;

                            // Displays the MessageBox with the error that stopped the import; the
                            // program stays open.

                            string messageBoxText = ex.Message;
                            // Any failure from the level lookup through scaling lands here and is
                            // shown as a plain message box; the import simply stops.
                            result = System.Windows.Forms.MessageBox.Show(messageBoxText, caption, buttons);
                        }

                    }
                }
            }
        }
        
        /// <summary>
        /// WorkCompleted event handler.
        /// </summary>
        private void model1_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            // Reacts only to file-reading work units; other completed work is ignored.
            if (e.WorkUnit is ReadFileAsync)
            {
                ReadFileAsync reader = (ReadFileAsync)e.WorkUnit;

                // DWG files may contain a fixed camera definition.
                var readFile =  e.WorkUnit as ReadFile;
                if (readFile != null)
                    _skipZoomFit = readFile.FileSerializer.FileBody.Camera != null;
                else
                    _skipZoomFit = false;

                // Rotate the imported entities so that Y is up
                if (reader.Entities != null && _yAxisUp)
                    reader.RotateEverythingAroundX(Math.PI / 2);

                // Add the entities read to the Workspace.
                reader.AddToScene(model1, NOT_MODIFIED_COLOR);

                // The new drawing is tagged with the selected level's name and file path, which
                // lets a later import for the same level find and replace it.
                Livelli liv = Lista_Livelli.SelectedItem as Livelli;
                Autodesk_rfa importato = new Autodesk_rfa();
                importato.Livello = liv.Name;
                importato.rfa = reader;
                importato.Path = reader.FileName;
                listaurfa.Add(importato);

                // Styles the default layer and adds the dimension and reference layers; TryAdd
                // leaves an existing layer of the same name unchanged.
                model1.Layers[0].LineWeight = 2f;
                model1.Layers[0].Color = MyModel.DrawingColor;
                model1.Layers.TryAdd(new Layer("Dimensions", System.Drawing.Color.ForestGreen));
                model1.Layers.TryAdd(new Layer("Reference geometry", System.Drawing.Color.Red));

                model1.ZoomFit();
                // LightBlue entities are made unselectable. The selection routines below also skip
                // LightBlue entities, so their EntityData is never cast to CustomData.
                foreach (Entity ent in model1.Entities)
                {
                    if (ent.Color == System.Drawing.Color.LightBlue)
                    {
                        ent.Selectable = false;
                    }
                }

                // A file with this exact name gets a fixed shift of every entity, a set camera
                // target and zoom, and `_skipZoomFit` is set so the later view reset does not undo
                // that camera.
                if (System.IO.Path.GetFileName(reader.FileName) == "app8.dwg")
                {
                    foreach (var e1 in model1.Entities)
                    {
                        e1.Translate(-170, -400, 0);
                    }
                    model1.Entities.Regen();
                    model1.Camera.Target = new Point3D(75, 3.5, 288);
                    model1.Camera.ZoomFactor = 3;
                    _skipZoomFit = true;
                }

                // Without a fixed camera, the view switches to Dimetric with zoom-fit after the
                // earlier ZoomFit.
                if (!_skipZoomFit)
                    model1.SetView(viewType.Dimetric, true);
            }
        }
        
        /// <summary>
        /// Mouse-tracking state plus static interaction fields; static means they are shared by
        /// every MainWindow instance.
        /// </summary>
        public bool bMoving = false;
        public Point _mouseClickPos;
        private static double x1 = 0;
        private static double y1 = 0;
        private static double x2 = 0;
        private static double y2 = 0;
        private static Point mouse_pt;
        private static Point snap;
        private static Pareti hit_line;
        private static FloorLoad hit_load;
        private static FloorLoad hit_load_0;
        private static InfoFin hit_fin;
        private static int indexPar = 0;
        private static int indexLoad = 0;
        private static int indexCanvas = 0;
        private static Point snap_inters;
        
       
        private readonly string ciao = "ciao";
        private static Point p_nodo;
        private static Point c_nodo;
        private const int object_radius = 5; // radius axis object
        private const int over_dist_squared = 5 * 5;

        

        /// <summary>
        /// When the selection combo changes, selection is rerun for whichever mode is active. The
        /// modify and delete modes both use Selection, and the 3D mode uses Selection_3D.
        /// </summary>
        private void selectionComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (selectCheckBox.IsChecked.Value == true && modify.IsChecked == true) Selection();
            if (selectCheckBox_elim.IsChecked.Value == true && delete.IsChecked == true) Selection();
            if (selectCheckBox_3D.IsChecked.Value == true && crea3D.IsChecked == true) Selection_3D();
        }
        
        private void selectionElem_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            cambio_obj();
        }
        
        /// <summary>
        /// Maps the element type chosen in `selectionelem` to the type tag stored in each entity's
        /// CustomData, shows only the matching edit panel, and makes only entities with that tag
        /// selectable.
        /// </summary>
        private void cambio_obj()
        {
            var typeO = (ComboBoxItem)selectionelem.SelectedItem;
            string str;
            // Any label other than "Walls" or "Openings" falls through to the load ("Carico")
            // case.
            string etichetta = typeO.Content.ToString();
            if (etichetta == "Walls" )
            {
                str = "Parete";
                modify_par.Visibility = Visibility.Visible;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
            }
            else if (etichetta == "Openings")
            {
                str = "Finestra";
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Visible;
                imp_load_m.Visibility = Visibility.Hidden;
                def_load_m.Visibility = Visibility.Hidden;
                load_text_m.Visibility = Visibility.Hidden;
                Button_modif.Visibility = Visibility.Hidden;
                def_comb_m.Visibility = Visibility.Hidden;
            }
            else
            {
                str = "Carico";
                modify_par.Visibility = Visibility.Hidden;
                modify_fin.Visibility = Visibility.Hidden;
                imp_load_m.Visibility = Visibility.Visible;
                def_load_m.Visibility = Visibility.Visible;
                load_text_m.Visibility = Visibility.Visible;
                Button_modif.Visibility = Visibility.Visible;
                def_comb_m.Visibility = Visibility.Visible;
            }

            // LightBlue entities are left untouched; every other entity is selectable only if its
            // tag matches, e.g. choosing "Openings" leaves only "Finestra" entities selectable.
            foreach (Entity entity in model1.Entities)
            {
                if (entity.Color != System.Drawing.Color.LightBlue)
                {
                    if (((MyModel.CustomData)entity.EntityData).type == str)
                    {
                        entity.Selectable = true;
                    }
                    else
                    {
                        entity.Selectable = false;
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Leaves every drawing mode and clears the toggle flags, then turns selection on if the
        /// modify or delete check box is ticked, or back to no action if neither is.
        /// </summary>
        private void selectCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            // Disable unfinished drawn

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

            // HasValue guards against the check box's indeterminate (null) state before reading
            // Value.
            if (selectCheckBox.IsChecked.HasValue && selectCheckBox.IsChecked.Value)
            {
                ClearPreviousSelection();
                Selection();
                model1.select = true;
            }

            else if (selectCheckBox_elim.IsChecked.HasValue && selectCheckBox_elim.IsChecked.Value)
            {
                ClearPreviousSelection();
                Selection();
                model1.select = true;
            }

            else
            {
                // Neither selection box is ticked, so the action mode resets and `model1` leaves
                // select mode.
                model1.ActionMode = actionType.None;
                model1.select = false;
            }
        }
        
        /// <summary>
        /// Makes every non-LightBlue entity unselectable, then re-enables each type whose check box
        /// is ticked. The result is the union of the checked types; e.g. walls and openings both
        /// checked leaves "Parete" and "Finestra" selectable and loads not.
        /// </summary>
        private void elim_sel()
        {
            foreach (Entity entity in model1.Entities)
            {
                if (entity.Color != System.Drawing.Color.LightBlue)
                {                        
                    entity.Selectable = false;
                }
            }

            if (check_Parete.IsChecked == true)
            {
                foreach (Entity entity in model1.Entities)
                {
                    if(entity.Color != System.Drawing.Color.LightBlue)
                    {
                        if (((MyModel.CustomData)entity.EntityData).type == "Parete")
                        {
                            entity.Selectable = true;
                        }
                    }
                }
            }
            if (check_Apertura.IsChecked == true)
            {
                foreach (Entity entity in model1.Entities)
                {
                    if (entity.Color != System.Drawing.Color.LightBlue)
                    {
                        if (((MyModel.CustomData)entity.EntityData).type == "Finestra")
                        {
                            entity.Selectable = true;
                        }
                    }
                }
            }
            if (check_Solaio.IsChecked == true)
            {
                foreach (Entity entity in model1.Entities)
                {
                    if (entity.Color != System.Drawing.Color.LightBlue)
                    {
                        if (((MyModel.CustomData)entity.EntityData).type == "Carico")
                        {
                            entity.Selectable = true;
                        }
                    }
                }
            }
        }
        
        private void elimselect_Checked(object sender, RoutedEventArgs e)
        {
            elim_sel();
        }
        
        /// <summary>
        /// Hides the currently selected entities. Regen and Invalidate are needed so the viewport
        /// redraws with the new visibility.
        /// </summary>
        private void nascondi_sel_click(object sender, RoutedEventArgs e)
        {
            foreach (Entity entity in model1.Entities)
            {
                if (entity.Selected == true)
                {
                    entity.Visible = false;
                }
            }
            model1.Entities.Regen();
            model1.Invalidate();
        }
        
        /// <summary>
        /// Hides every entity that is not selected, so only the selection stays visible. Entities
        /// already hidden stay hidden.
        /// </summary>
        private void mostra_sel_click(object sender, RoutedEventArgs e)
        {
            foreach (Entity entity in model1.Entities)
            {
                if (entity.Selected == false)
                {
                    entity.Visible = false;
                }
            }
            model1.Entities.Regen();
            model1.Invalidate();
        }
        
        /// <summary>
        /// Same mode reset as selectCheckBox_OnClick, but driven by the 3D check box and using
        /// Selection_3D.
        /// </summary>
        private void selectCheckBox_OnClick_3D(object sender, RoutedEventArgs e)
        {
            // Disable unfinished drawn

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

            // Ticking starts 3D selection on a cleared command state, and unticking returns
            // `model1` to no action and no selection.
            if (selectCheckBox_3D.IsChecked.HasValue && selectCheckBox_3D.IsChecked.Value)
            {
                ClearPreviousSelection();
                Selection_3D();
                model1.select = true;
            }
            else
            {
                model1.ActionMode = actionType.None;
                model1.select = false;
            }
        }
    }
}
