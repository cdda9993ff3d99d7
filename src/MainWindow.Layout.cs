/*
 * Builds the main window's layout in code and holds the model state that the rest of the window
 * reads and changes. The static lists hold the walls, openings, floor loads, frame elements,
 * nodes, constraints and undo/redo entries, and the matching counters start at 1. The static flags
 * record which drawing, snapping or deleting action is active. Because all of these are static, a
 * single copy is shared by every MainWindow instance for the life of the process.
 * InitializeComponent creates each control, stores it in an internal field and attaches its event
 * handlers, so those fields stay null until it has run.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telaio_equivalente.Objects;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;

namespace Telaio_equivalente
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Variabili

        //Variabili per il colore delle linee, la creazione e l'eliminazione
        static readonly Color NOT_MODIFIED_COLOR = Color.LightBlue;
        /// <summary>
        /// Mode flags that are public and static, so code outside this class can also set them.
        /// Only isfirsttime starts true; the rest start false.
        /// </summary>
        public static bool lineclicked = false;
        public static bool finclicked = false;
        public static bool floorclicked = false;
        public static bool isfirsttime = true;
        public static bool justloaded = false;
        //Variabili dove ci sarà la lista delle pareti, dei maschi, ecc...
        public static string path = Directory.GetCurrentDirectory();
        /// <summary>
        /// Lists of walls, openings and floor loads kept apart from the main lists, which hold the
        /// same element types.
        /// </summary>
        public static List<Pareti> modif_pare = new List<Pareti>();
        public static List<Finestra_modif> modif_fine = new List<Finestra_modif>();
        public static List<FloorLoad> modif_floor = new List<FloorLoad>();
        /// <summary>
        /// Model collections. Each list starts empty and is created once, when the class is first
        /// used, not per window.
        /// </summary>
        public static List<Pareti> listapareti = new List<Pareti>();
        public static List<Maschi> listamaschi = new List<Maschi>();
        public static List<Maschi_M> listamaschi_M = new List<Maschi_M>();
        public static List<Fasce> listafasce = new List<Fasce>();
        public static List<Fasce_M> listafasce_M = new List<Fasce_M>();
        public static List<Telaio_Cord> listacordoli = new List<Telaio_Cord>();
        public static List<Telaio_Cord_M> listacordoli_M = new List<Telaio_Cord_M>();
        public static List<Maschi_S_AVG> listamaschi_S_AVG = new List<Maschi_S_AVG>();
        public static List<Maschi_M_AVG> listamaschi_M_AVG = new List<Maschi_M_AVG>();
        public static List<Fasce_S_AVG> listafasce_S_AVG = new List<Fasce_S_AVG>();
        public static List<Fasce_M_AVG> listafasce_M_AVG = new List<Fasce_M_AVG>();
        public static List<Telaio_Cord_S_AVG> listacordoli_S_AVG = new List<Telaio_Cord_S_AVG>();
        public static List<Telaio_Cord_M_AVG> listacordoli_M_AVG = new List<Telaio_Cord_M_AVG>();
        public static List<ElasticLink> listaElastic = new List<ElasticLink>();
        public static List<ElasticLink_S_AVG> listaElastic_S_AVG = new List<ElasticLink_S_AVG>();
        public static List<Snap_int> listasnap = new List<Snap_int>();
        public static List<FloorLoad> listafloor = new List<FloorLoad>();
        public static List<FloorLoadPar> listafloorpar = new List<FloorLoadPar>();
        public static List<Node> listanodi = new List<Node>();
        public static List<Node_M> listanodi_M = new List<Node_M>();
        public static List<Node_S_AVG> listanodi_S_AVG = new List<Node_S_AVG>();
        public static List<Node_M_AVG> listanodi_M_AVG = new List<Node_M_AVG>();
        public static List<Constraints> listaconstraints = new List<Constraints>();
        public static List<Constraints_M> listaconstraints_M = new List<Constraints_M>();
        public static List<UndoRedo> listaundoredo = new List<UndoRedo>();
        public static List<Autodesk_rfa> listaurfa = new List<Autodesk_rfa>();
        public static List<string> DwgPath = new List<string>();
        public static List<Node_temp> listanodi_temp = new List<Node_temp>();
        public static List<Node_temp_S_AVG> listanodi_temp_S_AVG = new List<Node_temp_S_AVG>();
        public static List<Link_M> listalink_M = new List<Link_M>();
        public static List<Link_M_AVG> listalink_M_AVG = new List<Link_M_AVG>();
        public static List<Elementi_usati> listelem_usati = new List<Elementi_usati>();

        /// <summary>
        /// Running counters for the model collections. Each one starts at 1, not 0.
        /// </summary>
        public static int countpareti = 1;
        public static int countmaschio = 1;
        public static int countmaschio_M = 1;
        public static int countfasce = 1;
        public static int countfasce_M = 1;
        public static int countcordolo = 1;
        public static int countcordolo_M = 1;
        public static int countcarichi = 1;
        public static int countnode = 1;
        public static int countnode_M = 1;
        public static int countmaschio_S_AVG = 1;
        public static int countmaschio_M_AVG = 1;
        public static int countfasce_S_AVG = 1;
        public static int countfasce_M_AVG = 1;
        public static int countcordolo_S_AVG = 1;
        public static int countcordolo_M_AVG = 1;
        public static int countnode_S_AVG = 1;
        public static int countnode_M_AVG = 1;
        public static int countconstraints = 1;
        public static int countconstraints_M = 1;

        /// <summary>
        /// Position in listaundoredo; unlike the element counters, it starts at 0.
        /// </summary>
        public static int Indexundoredo = 0;

        public static int countfinestre = 1;

        public static int countelastic = 1;
        public static int countelastic_S_AVG = 1;

        //Variabili per lo zoom
        private static double ScaleRateX = 70;
        /// <summary>
        /// Same magnitude as ScaleRateX but with the opposite sign.
        /// </summary>
        private static double ScaleRateY = -70;

        //Variabili per l'attivazione dell'azione di disegno, pan ecc...
        private static bool panON = false;
        /// <summary>
        /// Drawing and load drawing start on, while pan and the delete actions start off.
        /// </summary>
        private static bool disegnaON = true;
        private static bool deleteParON = false;
        private static bool deleteLoadON = false;
        private static bool disegnaLoadON = true;
        private static bool eliminaFinON = false;
        private static int nodo1o2 = 1; //mi dice qual'è il nodo da unire con lo snap
        /// <summary>
        /// The snap_off flags are true at start, so every snap mode begins switched off.
        /// </summary>
        private static bool snap_off = true; //per lo snap
        private static bool snap_off_line = true;

        //Variabili piano
        private static Point pospan = new Point(0, 300);

        //Variabili per l'eliminazione
        private static bool disegnafin_off = true; //per l'eliminazione
        private static bool snap_off_inters = true; //per l'eliminazione, snap su intersezioni hatch
        private static bool snap_off_area = true; //per l'eliminazione snap su area hatch
        private static bool snap_off_finestra = true;

        //Variabili usate per poi fare l'import nel programma
        private static bool start = true;
        /// <summary>
        /// Points gathered for the import, kept together with the start flag above.
        /// </summary>
        private static List<Point> list_polyline = new List<Point>();

        /// <summary>
        /// Starts true.
        /// </summary>
        public static bool ischange = true;


        /// <summary>
        /// Snap kinds that can be chosen, with None as the first value (0).
        /// </summary>
        public enum objectSnapType { None, Point, End, Mid, Center, Quad }


        private static int indice = 0;
        #endregion

        #region Layout

        /// <summary>
        /// Control fields that InitializeComponent assigns. Any handler that runs before it has
        /// been called would find them null.
        /// </summary>
        internal StackPanel stack_Liv;
        internal TextBlock sel_lev;
        internal ComboBox Lista_Livelli;
        internal Button Undo;
        internal Button Redo;
        internal Button aprifile;
        internal ToggleButton defwall;
        internal ToggleButton imploas;
        internal ToggleButton modify;
        internal ToggleButton delete;
        internal ToggleButton copiapiano;
        internal ToggleButton crea3D;
        internal ToggleButton crea2D;
        internal ToggleButton creaMesh;
        internal ToggleButton apriTab;
        internal Grid grid_all;
        internal MyModel model1;
        internal TextBlock par_text;
        internal Grid def_par;
        internal TextBox h_Parete;
        internal TextBox s_Parete;
        internal ComboBox Lista_Mat_mur;
        internal CheckBox checkCord;
        internal ComboBox Lista_Sez_Cord;
        internal ToggleButton lineButton;
        internal Separator sep1;
        internal TextBlock add_aper;
        internal Grid def_ape;
        internal TextBox fascia_sup;
        internal TextBox fascia_inf;
        internal ToggleButton finButton;
        internal TextBlock imp_load;
        internal Grid def_load;
        internal TextBox dir;
        internal TextBox bidir;
        internal CheckBox checkDiaphr;
        internal TextBlock load_text;
        internal Grid def_comb;
        internal TextBox G1;
        internal TextBox G2;
        internal TextBox Q;
        internal TextBox Psi_G1;
        internal TextBox Psi_G2;
        internal TextBox Psi_Q;
        internal ToggleButton aggiungi_carico;
        internal Grid gridsel;
        internal ComboBox selectionComboBox;
        internal ComboBox selectionelem;
        internal ToggleButton selectCheckBox;
        internal Grid modify_par;
        internal TextBox h_Parete_m;
        internal TextBox s_Parete_m;
        internal ComboBox Lista_Mat_mur_m;
        internal CheckBox checkCord_m;
        internal ComboBox Lista_Sez_Cord_m;
        internal Grid modify_fin;
        internal TextBox fascia_inf_m;
        internal TextBox fascia_sup_m;
        internal TextBox dx1_m;
        internal TextBox dx2_m;
        internal TextBlock imp_load_m;
        internal Grid def_load_m;
        internal TextBox dir_m;
        internal TextBox bidir_m;
        internal CheckBox checkDiaphr_m;
        internal TextBlock load_text_m;
        internal Grid def_comb_m;
        internal TextBox G1_m;
        internal TextBox G2_m;
        internal TextBox Q_m;
        internal TextBox Psi_G1_m;
        internal TextBox Psi_G2_m;
        internal TextBox Psi_Q_m;
        internal Button Button_modif;
        internal Grid del_grid;
        internal CheckBox check_Parete;
        internal CheckBox check_Apertura;
        internal CheckBox check_Solaio;
        internal ComboBox selectionComboBox_del;
        internal ToggleButton selectCheckBox_elim;
        internal Button Button_elim;
        internal Grid gridcopyfloor;
        internal CheckBox checkPar;
        internal CheckBox checkAp;
        internal CheckBox checkCar;
        internal CheckBox checkDXF;
        internal ComboBox Lista_Livelli_origine;
        internal ComboBox Lista_Livelli_destinazione;
        internal Button Cancel;
        internal Button Copy;
        internal Grid grid3D;
        internal CheckBox checkparete;
        internal StackPanel stack3dpar;
        internal TextBox trasp_par;
        internal CheckBox checksolaio;
        internal StackPanel stack3dsol;
        internal TextBox trasp_sol;
        internal CheckBox checktelaio;
        internal StackPanel formatPanel3D;
        internal RadioButton Seismostruct3D;
        internal RadioButton Midas3D;
        internal Label labeltel3D;
        internal ComboBox type_tel;
        internal Grid grid_parz;
        internal ComboBox selectionComboBox_3D;
        internal ToggleButton selectCheckBox_3D;
        internal Button nascondi_sel;
        internal Button mostra_sel;
        internal CheckBox checkparz;
        internal Button refresh3D_butt;
        internal Grid grid2D;
        internal MyModel model2;
        internal StackPanel formatPanel;
        internal RadioButton Seismostruct;
        internal RadioButton Midas;
        internal ComboBox Lista_Pareti;
        internal CheckBox tel_eq;
        internal CheckBox checksnapend;
        internal CheckBox checksnapmid;
        internal Button New_prj;
        internal Button Save_as_prj;
        internal Button Save_prj;
        internal Button Open_prj;
        internal Button Def_parametri;
        internal Button expfile;
        internal Button help;
        internal Button about;

        //Aggiunge un elemento al pannello; nelle griglie ogni elemento va su una nuova riga
        private static T Add<T>(Panel parent, T element) where T : UIElement
        {
            // Only a Grid needs a row. A StackPanel or DockPanel places the child by its own
            // order, so for those panels the element is just appended.
            var grid = parent as Grid;
            if (grid != null)
            {
                // Auto height sizes the new row to the control in it, so the side panels grow with
                // their contents rather than sharing the space evenly.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Every element goes in the grid's column 0, on its own new row. For example, in
                // def_par the "H [m]" label lands on row 0 and h_Parete on row 1. A label
                // therefore sits above its box, not beside it.
                Grid.SetRow(element, grid.RowDefinitions.Count - 1);
            }
            // The element is returned, so a caller can add a control and store it in a field in
            // one expression.
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Subscribes to Loaded and GotFocus, builds the whole visual tree, and last of all sets it
        /// as the window content. The root DockPanel docks the menu and then the toolbar at the
        /// top. grid_all, added last, fills the remaining space. It has three columns: the
        /// scrollable side panel in column 0, model1 in the star-sized column 1, and grid2D in
        /// column 2. grid2D is placed with SetColumn instead of Add, because Add would give it a
        /// new row. Most side sections start Collapsed, and grid_all, the level selector, Undo,
        /// Redo, Parameters and Export start disabled, so handlers must show or enable them. The
        /// creation and modify panels attach the same handlers (for example h_Par_OnTextChanged),
        /// so each handler serves both boxes.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += Window_Loaded;
            GotFocus += Window_GotFocus;

            var root = new DockPanel();

            var menu = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(menu, Dock.Top);
            root.Children.Add(menu);

            var toolbar = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(toolbar, Dock.Top);
            root.Children.Add(toolbar);

            //Livelli
            stack_Liv = Add(toolbar, new StackPanel { Orientation = Orientation.Horizontal, IsEnabled = false });
            sel_lev = Add(stack_Liv, new TextBlock { Text = "Level" });
            Lista_Livelli = Add(stack_Liv, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Livelli.SelectionChanged += Lista_Livelli_SelectionChanged;

            //Comandi
            Undo = Add(toolbar, new Button { Content = "Undo", IsEnabled = false });
            Undo.Click += Undo_Click;
            Redo = Add(toolbar, new Button { Content = "Redo", IsEnabled = false });
            Redo.Click += Redo_Click;
            aprifile = Add(toolbar, new Button { Content = "Import DWG/DXF" });
            aprifile.Click += importButton_OnClick;
            defwall = Add(toolbar, new ToggleButton { Content = "Walls" });
            defwall.Click += Draw_button_click;
            imploas = Add(toolbar, new ToggleButton { Content = "Loads" });
            imploas.Click += Load_button_click;
            modify = Add(toolbar, new ToggleButton { Content = "Modify" });
            modify.Click += Modify_button_click;
            delete = Add(toolbar, new ToggleButton { Content = "Delete" });
            delete.Click += Cancella_button_click;
            copiapiano = Add(toolbar, new ToggleButton { Content = "Copy level" });
            copiapiano.Click += copyfloor_Click;
            crea3D = Add(toolbar, new ToggleButton { Content = "3D view" });
            crea3D.Click += crea3D_Click;
            crea2D = Add(toolbar, new ToggleButton { Content = "Wall view" });
            crea2D.Click += visualizza2D_Click;
            creaMesh = Add(toolbar, new ToggleButton { Content = "Build mesh" });
            creaMesh.Click += creamesh_Click;
            apriTab = Add(toolbar, new ToggleButton { Content = "Wall table" });
            apriTab.Click += Vis_tabelle;

            //Area di lavoro
            grid_all = new Grid { IsEnabled = false };
            grid_all.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid_all.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid_all.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.Children.Add(grid_all);

            model1 = new MyModel();
            Grid.SetColumn(model1, 1);
            grid_all.Children.Add(model1);

            var side = new StackPanel();
            var scroll = new ScrollViewer { Content = side, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            Grid.SetColumn(scroll, 0);
            grid_all.Children.Add(scroll);

            //Definizione pareti
            par_text = Add(side, new TextBlock { Text = "Walls", Visibility = Visibility.Collapsed });
            def_par = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_par, new TextBlock { Text = "H [m]" });
            h_Parete = Add(def_par, new TextBox());
            h_Parete.TextChanged += h_Par_OnTextChanged;
            Add(def_par, new TextBlock { Text = "Thickness [m]" });
            s_Parete = Add(def_par, new TextBox());
            s_Parete.TextChanged += s_Par_OnTextChanged;
            Lista_Mat_mur = Add(def_par, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Mat_mur.SelectionChanged += Lista_MatPat_SelectionChanged;
            checkCord = Add(def_par, new CheckBox { Content = "Ring beam" });
            checkCord.Click += CheckBox_Click;
            Lista_Sez_Cord = Add(def_par, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Sez_Cord.SelectionChanged += Lista_MatCord_SelectionChanged;

            //Aperture
            lineButton = Add(side, new ToggleButton { Content = "Draw wall", Visibility = Visibility.Collapsed });
            lineButton.Click += lineButton_OnClick;
            sep1 = Add(side, new Separator { Visibility = Visibility.Collapsed });
            add_aper = Add(side, new TextBlock { Text = "Openings", Visibility = Visibility.Collapsed });
            def_ape = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_ape, new TextBlock { Text = "Upper spandrel [m]" });
            fascia_sup = Add(def_ape, new TextBox());
            fascia_sup.TextChanged += f_sup_OnTextChanged;
            Add(def_ape, new TextBlock { Text = "Lower spandrel [m]" });
            fascia_inf = Add(def_ape, new TextBox());
            fascia_inf.TextChanged += f_inf_OnTextChanged;
            finButton = Add(side, new ToggleButton { Content = "Draw opening", Visibility = Visibility.Collapsed });
            finButton.Click += finButton_OnClick;

            //Carichi
            imp_load = Add(side, new TextBlock { Text = "Floor", Visibility = Visibility.Collapsed });
            def_load = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_load, new TextBlock { Text = "Span direction [°]" });
            dir = Add(def_load, new TextBox());
            dir.TextChanged += dir_OnTextChanged;
            Add(def_load, new TextBlock { Text = "Two-way share [%]" });
            bidir = Add(def_load, new TextBox());
            bidir.TextChanged += bidir_OnTextChanged;
            checkDiaphr = Add(def_load, new CheckBox { Content = "Rigid diaphragm" });
            checkDiaphr.Click += CheckBoxL_Click;
            load_text = Add(side, new TextBlock { Text = "Loads", Visibility = Visibility.Collapsed });
            def_comb = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_comb, new TextBlock { Text = "G1 [kN/m2]" });
            G1 = Add(def_comb, new TextBox());
            G1.TextChanged += G1_OnTextChanged;
            Add(def_comb, new TextBlock { Text = "G2 [kN/m2]" });
            G2 = Add(def_comb, new TextBox());
            G2.TextChanged += G2_OnTextChanged;
            Add(def_comb, new TextBlock { Text = "Q [kN/m2]" });
            Q = Add(def_comb, new TextBox());
            Q.TextChanged += Q_OnTextChanged;
            Add(def_comb, new TextBlock { Text = "Psi G1" });
            Psi_G1 = Add(def_comb, new TextBox());
            Psi_G1.TextChanged += Psi_G1_OnTextChanged;
            Add(def_comb, new TextBlock { Text = "Psi G2" });
            Psi_G2 = Add(def_comb, new TextBox());
            Psi_G2.TextChanged += Psi_G2_OnTextChanged;
            Add(def_comb, new TextBlock { Text = "Psi Q" });
            Psi_Q = Add(def_comb, new TextBox());
            Psi_Q.TextChanged += Psi_Q_OnTextChanged;
            aggiungi_carico = Add(side, new ToggleButton { Content = "Draw load", Visibility = Visibility.Collapsed });
            aggiungi_carico.Click += plineButton_OnClick;

            //Selezione per la modifica
            gridsel = Add(side, new Grid { Visibility = Visibility.Collapsed });
            selectionComboBox = Add(gridsel, new ComboBox { Items = { "Window selection", "Fence selection" }, SelectedIndex = 0 });
            selectionComboBox.SelectionChanged += selectionComboBox_OnSelectionChanged;
            selectionelem = Add(gridsel, new ComboBox { Items = { new ComboBoxItem { Content = "Walls" }, new ComboBoxItem { Content = "Openings" }, new ComboBoxItem { Content = "Loads" } } });
            selectionelem.SelectionChanged += selectionElem_OnSelectionChanged;
            selectCheckBox = Add(gridsel, new ToggleButton { Content = "Select" });
            selectCheckBox.Click += selectCheckBox_OnClick;

            //Modifica pareti
            modify_par = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(modify_par, new TextBlock { Text = "H [m]" });
            h_Parete_m = Add(modify_par, new TextBox());
            h_Parete_m.TextChanged += h_Par_OnTextChanged;
            Add(modify_par, new TextBlock { Text = "Thickness [m]" });
            s_Parete_m = Add(modify_par, new TextBox());
            s_Parete_m.TextChanged += s_Par_OnTextChanged;
            Lista_Mat_mur_m = Add(modify_par, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Mat_mur_m.SelectionChanged += Lista_MatPat_SelectionChanged;
            checkCord_m = Add(modify_par, new CheckBox { Content = "Ring beam" });
            checkCord_m.Click += CheckBox_Click;
            Lista_Sez_Cord_m = Add(modify_par, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Sez_Cord_m.SelectionChanged += Lista_MatCord_SelectionChanged;
            Add(modify_par, new Button { Content = "Update" }).Click += Aggiorna_modif_Click;

            //Modifica aperture
            modify_fin = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(modify_fin, new TextBlock { Text = "Lower spandrel [m]" });
            fascia_inf_m = Add(modify_fin, new TextBox());
            Add(modify_fin, new TextBlock { Text = "Upper spandrel [m]" });
            fascia_sup_m = Add(modify_fin, new TextBox());
            Add(modify_fin, new TextBlock { Text = "Start x [m]" });
            dx1_m = Add(modify_fin, new TextBox());
            Add(modify_fin, new TextBlock { Text = "End x [m]" });
            dx2_m = Add(modify_fin, new TextBox());
            Add(modify_fin, new Button { Content = "Update" }).Click += Aggiorna_modifin_Click;

            //Modifica carichi
            imp_load_m = Add(side, new TextBlock { Text = "Floor", Visibility = Visibility.Collapsed });
            def_load_m = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_load_m, new TextBlock { Text = "Span direction [°]" });
            dir_m = Add(def_load_m, new TextBox());
            dir_m.TextChanged += dir_OnTextChanged;
            Add(def_load_m, new TextBlock { Text = "Two-way share [%]" });
            bidir_m = Add(def_load_m, new TextBox());
            bidir_m.TextChanged += bidir_OnTextChanged;
            checkDiaphr_m = Add(def_load_m, new CheckBox { Content = "Rigid diaphragm" });
            checkDiaphr_m.Click += CheckBoxL_Click;
            load_text_m = Add(side, new TextBlock { Text = "Loads", Visibility = Visibility.Collapsed });
            def_comb_m = Add(side, new Grid { Visibility = Visibility.Collapsed });
            Add(def_comb_m, new TextBlock { Text = "G1 [kN/m2]" });
            G1_m = Add(def_comb_m, new TextBox());
            G1_m.TextChanged += G1_OnTextChanged;
            Add(def_comb_m, new TextBlock { Text = "G2 [kN/m2]" });
            G2_m = Add(def_comb_m, new TextBox());
            G2_m.TextChanged += G2_OnTextChanged;
            Add(def_comb_m, new TextBlock { Text = "Q [kN/m2]" });
            Q_m = Add(def_comb_m, new TextBox());
            Q_m.TextChanged += Q_OnTextChanged;
            Add(def_comb_m, new TextBlock { Text = "Psi G1" });
            Psi_G1_m = Add(def_comb_m, new TextBox());
            Psi_G1_m.TextChanged += Psi_G1_OnTextChanged;
            Add(def_comb_m, new TextBlock { Text = "Psi G2" });
            Psi_G2_m = Add(def_comb_m, new TextBox());
            Psi_G2_m.TextChanged += Psi_G2_OnTextChanged;
            Add(def_comb_m, new TextBlock { Text = "Psi Q" });
            Psi_Q_m = Add(def_comb_m, new TextBox());
            Psi_Q_m.TextChanged += Psi_Q_OnTextChanged;
            Button_modif = Add(def_comb_m, new Button { Content = "Update", Visibility = Visibility.Collapsed });
            Button_modif.Click += Aggiorna_modifloor_Click;

            //Eliminazione
            del_grid = Add(side, new Grid { Visibility = Visibility.Collapsed });
            check_Parete = Add(del_grid, new CheckBox { Content = "Walls" });
            check_Parete.Checked += elimselect_Checked;
            check_Parete.Unchecked += elimselect_Checked;
            check_Apertura = Add(del_grid, new CheckBox { Content = "Openings" });
            check_Apertura.Checked += elimselect_Checked;
            check_Apertura.Unchecked += elimselect_Checked;
            check_Solaio = Add(del_grid, new CheckBox { Content = "Loads" });
            check_Solaio.Checked += elimselect_Checked;
            check_Solaio.Unchecked += elimselect_Checked;
            selectionComboBox_del = Add(del_grid, new ComboBox { Items = { "Window selection", "Fence selection" }, SelectedIndex = 0 });
            selectionComboBox_del.SelectionChanged += selectionComboBox_OnSelectionChanged;
            selectCheckBox_elim = Add(del_grid, new ToggleButton { Content = "Select" });
            selectCheckBox_elim.Click += selectCheckBox_OnClick;
            Button_elim = Add(del_grid, new Button { Content = "Delete selected" });
            Button_elim.Click += Delete_button_click;

            //Copia piano
            gridcopyfloor = Add(side, new Grid { Visibility = Visibility.Collapsed });
            checkPar = Add(gridcopyfloor, new CheckBox { Content = "Walls", IsChecked = true });
            checkPar.Click += CheckBoxPar_Click;
            checkAp = Add(gridcopyfloor, new CheckBox { Content = "Openings" });
            checkCar = Add(gridcopyfloor, new CheckBox { Content = "Loads" });
            checkDXF = Add(gridcopyfloor, new CheckBox { Content = "Drawing" });
            Lista_Livelli_origine = Add(gridcopyfloor, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Livelli_destinazione = Add(gridcopyfloor, new ComboBox { DisplayMemberPath = "Name" });
            Cancel = Add(gridcopyfloor, new Button { Content = "Cancel" });
            Copy = Add(gridcopyfloor, new Button { Content = "Copy" });
            Copy.Click += copia_Click;

            //Vista 3D
            grid3D = Add(side, new Grid { Visibility = Visibility.Collapsed });
            checkparete = Add(grid3D, new CheckBox { Content = "Walls", IsChecked = true });
            checkparete.Click += CheckBoxPar3d_Click;
            stack3dpar = Add(grid3D, new StackPanel());
            Add(stack3dpar, new TextBlock { Text = "Transparency [%]" });
            trasp_par = Add(stack3dpar, new TextBox { Text = "0" });
            checksolaio = Add(grid3D, new CheckBox { Content = "Floors", IsChecked = true });
            checksolaio.Click += CheckBoxSol3d_Click;
            stack3dsol = Add(grid3D, new StackPanel());
            Add(stack3dsol, new TextBlock { Text = "Transparency [%]" });
            trasp_sol = Add(stack3dsol, new TextBox { Text = "0" });
            checktelaio = Add(grid3D, new CheckBox { Content = "Frame", IsChecked = true });
            checktelaio.Click += CheckBoxtel3d_Click;
            formatPanel3D = Add(grid3D, new StackPanel());
            Seismostruct3D = Add(formatPanel3D, new RadioButton { Content = "SeismoStruct", IsChecked = true });
            Midas3D = Add(formatPanel3D, new RadioButton { Content = "Midas" });
            labeltel3D = Add(grid3D, new Label { Content = "Frame type" });
            type_tel = Add(grid3D, new ComboBox { Items = { "Lagomarsino 2013 (30°)", "Lagomarsino 2013 (AVG)" }, SelectedIndex = 0 });
            grid_parz = Add(grid3D, new Grid());
            selectionComboBox_3D = Add(grid_parz, new ComboBox { Items = { "Window selection", "Fence selection" }, SelectedIndex = 0 });
            selectionComboBox_3D.SelectionChanged += selectionComboBox_OnSelectionChanged;
            selectCheckBox_3D = Add(grid_parz, new ToggleButton { Content = "Select" });
            selectCheckBox_3D.Click += selectCheckBox_OnClick_3D;
            nascondi_sel = Add(grid_parz, new Button { Content = "Hide selected" });
            nascondi_sel.Click += nascondi_sel_click;
            mostra_sel = Add(grid_parz, new Button { Content = "Show only selected" });
            mostra_sel.Click += mostra_sel_click;
            checkparz = Add(grid_parz, new CheckBox { Content = "Partial view", IsChecked = true });
            checkparz.Click += CheckBoxParz3d_Click;
            refresh3D_butt = Add(grid3D, new Button { Content = "Refresh" });
            refresh3D_butt.Click += Refresh_3d;

            //Vista 2D
            grid2D = new Grid { Visibility = Visibility.Collapsed };
            Grid.SetColumn(grid2D, 2);
            grid_all.Children.Add(grid2D);
            model2 = Add(grid2D, new MyModel());
            formatPanel = Add(grid2D, new StackPanel());
            Seismostruct = Add(formatPanel, new RadioButton { Content = "SeismoStruct", IsChecked = true });
            Midas = Add(formatPanel, new RadioButton { Content = "Midas" });
            Lista_Pareti = Add(grid2D, new ComboBox { DisplayMemberPath = "Name" });
            Lista_Pareti.SelectionChanged += ComboBox_SelectionChanged;
            tel_eq = Add(grid2D, new CheckBox { Content = "Equivalent frame" });

            //Snap
            checksnapend = Add(side, new CheckBox { Content = "Snap end" });
            checksnapend.Click += CheckEnd_Click;
            checksnapmid = Add(side, new CheckBox { Content = "Snap mid" });
            checksnapmid.Click += CheckMid_Click;

            //Progetto
            New_prj = Add(menu, new Button { Content = "New" });
            New_prj.Click += New_prj_Click;
            Save_as_prj = Add(menu, new Button { Content = "Save as" });
            Save_as_prj.Click += saveasprj_Click;
            Save_prj = Add(menu, new Button { Content = "Save" });
            Save_prj.Click += saveprj_Click;
            Open_prj = Add(menu, new Button { Content = "Open" });
            Open_prj.Click += Openprj_Click;
            Def_parametri = Add(menu, new Button { Content = "Parameters", IsEnabled = false });
            Def_parametri.Click += Def_parametri_Click;
            expfile = Add(menu, new Button { Content = "Export", IsEnabled = false });
            expfile.Click += expfile_Click;
            help = Add(menu, new Button { Content = "Help" });
            help.Click += help_Click;
            about = Add(menu, new Button { Content = "About" });
            about.Click += about_Click;

            Content = root;
        }

        #endregion
    }
}
