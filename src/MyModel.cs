using System;
using System.Collections.Generic;
using System.Windows.Input;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Telaio_equivalente.Objects;
using Telaio_equivalente.Utility;
using Point = System.Windows.Point;

namespace Telaio_equivalente
{
    /// <summary>
    /// The drawing viewport. While a drawing mode is on, its clicks on the plan make walls,
    /// openings and floor loads of the current level in the lists of MainWindow, and the main
    /// window redraws them from there.
    /// </summary>
    public class MyModel : Model
    {
        public bool drawingLine;
        public bool drawingFin;
        public bool drawingPolyLine;
        public bool objectSnapEnabled;
        public bool select;
        public bool checkcord;
        public bool Constraint;
        public double H;
        public double Spessore;
        public double fascia_sup;
        public double fascia_inf;
        public double Direzione;
        public double Perc_direzione;
        public double G1;
        public double G2;
        public double Q;
        public double PsiG1;
        public double PsiG2;
        public double PsiQ;
        public string nomeMat_mur;
        public string nomeSez_cord;
        public string nomeLivello;
        public int ID_Mat_Par;
        public Cordoli cordselected;
        public Livelli livselected;
        public List<MainWindow.objectSnapType> activeObjectSnap = new List<MainWindow.objectSnapType>();

        public static System.Drawing.Color DrawingColor = System.Drawing.Color.Black;

        // A click snaps to a point this many pixels away or nearer.
        private const double snapPixels = 5;

        // Clicks not yet turned into a wall, an opening or a load, and the wall an opening is on.
        private readonly List<Point> points = new List<Point>();
        private Pareti finWall;

        /// <summary>
        /// Tag of every entity drawn from the lists: the element's id, its kind ("Parete",
        /// "Finestra", "Carico", "Orditura") and, for openings and loads, the name of their wall or
        /// load.
        /// </summary>
        public class CustomData
        {
            public int id;
            public string type;
            public string otherinfo;

            public CustomData(int id, string type, string otherinfo)
            {
                this.id = id;
                this.type = type;
                this.otherinfo = otherinfo;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!(drawingLine || drawingFin || drawingPolyLine))
                return;

            Point position = e.GetPosition(this);
            Point3D p = ScreenToPlane(position);
            double tolerance = Math.Abs(ScreenToPlane(new Point(position.X + snapPixels, position.Y)).X - p.X);
            Point click = new Point(p.X, p.Y);
            if (objectSnapEnabled)
                click = Snap(click, tolerance);

            if (drawingLine)
                AddWallPoint(click);
            else if (drawingFin)
                AddOpeningPoint(click, tolerance);
            else
                AddLoadPoint(click, tolerance);
        }

        /// <summary>
        /// The nearest wall end of the current level (always while drawing a load, so that its
        /// edges lie on the walls, else when End is active) or wall midpoint (when Mid is active)
        /// within tolerance; otherwise the click itself.
        /// </summary>
        private Point Snap(Point click, double tolerance)
        {
            bool end = drawingPolyLine || activeObjectSnap.Contains(MainWindow.objectSnapType.End);
            bool mid = activeObjectSnap.Contains(MainWindow.objectSnapType.Mid);
            Point snapped = click;
            double best = tolerance * tolerance;
            foreach (Pareti par in MainWindow.listapareti)
            {
                if (par.Livello != nomeLivello)
                    continue;
                var candidates = new List<Point>();
                if (end)
                {
                    candidates.Add(par.Nodo1);
                    candidates.Add(par.Nodo2);
                }
                if (mid)
                    candidates.Add(new Point((par.Nodo1.X + par.Nodo2.X) / 2, (par.Nodo1.Y + par.Nodo2.Y) / 2));
                foreach (Point c in candidates)
                {
                    double d = DrawFunc.FindDistanceToPointSquared(click, c);
                    if (d <= best)
                    {
                        best = d;
                        snapped = c;
                    }
                }
            }
            return snapped;
        }

        /// <summary>
        /// The second click makes the wall from the first to it, with the values set in the wall
        /// panel; a wall of zero length is not made.
        /// </summary>
        private void AddWallPoint(Point click)
        {
            points.Add(click);
            if (points.Count < 2)
                return;
            Point p1 = points[0], p2 = points[1];
            points.Clear();
            if (p1 == p2)
                return;

            Pareti par = new Pareti
            {
                Name = "Parete_" + MainWindow.countpareti,
                ID = MainWindow.countpareti,
                Nodo1 = p1,
                Nodo2 = p2,
                S = Spessore,
                MatPar = nomeMat_mur,
                ID_Mat = ID_Mat_Par,
                Cord = checkcord,
                SezCord = nomeSez_cord,
                Livello = nomeLivello,
                // The ring beam sits on the wall, within the level height.
                H = checkcord ? H - cordselected.Altezza : H,
                anglP = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180 / Math.PI
            };
            MainWindow.countpareti++;
            MainWindow.listapareti.Add(par);
            Record("AggiungoPar", par, 0, new double[9]);
            App.ParentWindowRef.refresh_afterAdd();
            App.ParentWindowRef.Refresh_eye();
        }

        /// <summary>
        /// Two clicks on one wall of the current level, taken onto its axis, make an opening
        /// between them in the wall's next row of finestre (at most 19 a wall). A click on another
        /// wall starts the opening again there.
        /// </summary>
        private void AddOpeningPoint(Point click, double tolerance)
        {
            Point onAxis = click;
            Pareti par = null;
            foreach (Pareti wall in MainWindow.listapareti)
            {
                double length2 = DrawFunc.FindDistanceToPointSquared(wall.Nodo1, wall.Nodo2);
                if (wall.Livello == nomeLivello
                    && Define_snap.FindDistanceToLine(click, wall.Nodo1, wall.Nodo2, out onAxis) <= tolerance * tolerance
                    && DrawFunc.FindDistanceToPointSquared(onAxis, wall.Nodo1) <= length2
                    && DrawFunc.FindDistanceToPointSquared(onAxis, wall.Nodo2) <= length2)
                {
                    par = wall;
                    break;
                }
            }
            if (par == null)
                return;
            if (par != finWall)
            {
                finWall = par;
                points.Clear();
            }
            points.Add(onAxis);
            if (points.Count < 2)
                return;

            double d1 = Math.Sqrt(DrawFunc.FindDistanceToPointSquared(points[0], par.Nodo1));
            double d2 = Math.Sqrt(DrawFunc.FindDistanceToPointSquared(points[1], par.Nodo1));
            Point start = d1 < d2 ? points[0] : points[1];
            Point end = d1 < d2 ? points[1] : points[0];
            points.Clear();
            finWall = null;
            if (d1 == d2 || par.n_finestre >= 19)
                return;

            int row = par.n_finestre;
            double[] elem = { Math.Min(d1, d2), Math.Max(d1, d2), fascia_sup, fascia_inf, start.X, start.Y, end.X, end.Y, MainWindow.countfinestre++ };
            for (int j = 0; j < 9; j++)
                par.finestre[row, j] = elem[j];
            par.n_finestre++;
            Record("AggiungoFin", par, row, elem);
            App.ParentWindowRef.Refresh_eye();
        }

        /// <summary>
        /// Each click adds a vertex; a click on the first vertex, once there are three, closes the
        /// polygon and makes the load with the values set in the load panel. A click on a vertex
        /// already there adds nothing.
        /// </summary>
        private void AddLoadPoint(Point click, double tolerance)
        {
            Predicate<Point> near = p => DrawFunc.FindDistanceToPointSquared(click, p) <= tolerance * tolerance;
            if (points.Count == 0 || !near(points[0]))
            {
                if (!points.Exists(near))
                    points.Add(click);
                return;
            }
            if (points.Count < 3)
                return;

            FloorLoad load = new FloorLoad
            {
                Name = "carico_" + MainWindow.countcarichi,
                Livello = nomeLivello,
                Dir = Direzione,
                Perc_dir = Perc_direzione,
                G1 = G1,
                G2 = G2,
                Q = Q,
                PsiG1 = PsiG1,
                PsiG2 = PsiG2,
                PsiQ = PsiQ,
                Constraint = Constraint
            };
            MainWindow.countcarichi++;
            points.Add(points[0]);
            foreach (Point p in points)
                load.List_node.Add(new Point3D(p.X, p.Y));
            points.Clear();
            MainWindow.listafloor.Add(load);
            App.ParentWindowRef.Refresh_eye();
        }

        /// <summary>
        /// Stores an undo step at Indexundoredo, dropping the steps that had been undone.
        /// </summary>
        private static void Record(string comando, Pareti par, int posfin, double[] elemfin)
        {
            List<UndoRedo> lista = MainWindow.listaundoredo;
            lista.RemoveRange(MainWindow.Indexundoredo, lista.Count - MainWindow.Indexundoredo);
            lista.Add(new UndoRedo { Comando = comando, Pareti = par, posfin = posfin, elemfin = elemfin });
            MainWindow.Indexundoredo++;
            App.ParentWindowRef.UndoRedoEnable();
        }

        /// <summary>
        /// Removes from the lists the walls, openings and loads whose entities are selected. The
        /// caller redraws.
        /// </summary>
        public void delete()
        {
            foreach (Entity entity in Entities)
            {
                CustomData cd = entity.EntityData as CustomData;
                if (!entity.Selected || cd == null)
                    continue;
                if (cd.type == "Parete")
                {
                    Pareti par = MainWindow.listapareti.Find(p => p.ID == cd.id);
                    if (par == null)
                        continue;
                    MainWindow.listapareti.Remove(par);
                    Record("RimuovoPar", par, 0, new double[9]);
                }
                else if (cd.type == "Finestra")
                {
                    Pareti par = MainWindow.listapareti.Find(p => p.Name == cd.otherinfo);
                    if (par == null)
                        continue;
                    for (int row = 0; row < par.n_finestre; row++)
                    {
                        if (par.finestre[row, 8] != cd.id)
                            continue;
                        double[] elem = new double[9];
                        for (int j = 0; j < 9; j++)
                            elem[j] = par.finestre[row, j];
                        Record("RimuovoFin", par, row, elem);
                        for (int k = row; k < 19; k++)
                            for (int j = 0; j < 9; j++)
                                par.finestre[k, j] = par.finestre[k + 1, j];
                        for (int j = 0; j < 9; j++)
                            par.finestre[19, j] = 0;
                        par.n_finestre--;
                        break;
                    }
                }
                else if (cd.type == "Carico")
                {
                    MainWindow.listafloor.RemoveAll(f => f.Name == cd.otherinfo);
                }
            }
        }

        /// <summary>
        /// Forgets the clicks not yet turned into an element and clears the selection.
        /// </summary>
        public void ClearAllPreviousCommandData()
        {
            points.Clear();
            finWall = null;
            foreach (Entity entity in Entities)
                entity.Selected = false;
        }

        public void AddAndRefresh(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            Entities.Add(entity);
            Entities.Regen();
            Invalidate();
        }
    }
}
