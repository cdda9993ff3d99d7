using System.Windows;
using System.Windows.Controls;
using System;
using System.Linq;

using Telaio_equivalente.Objects;
using Telaio_equivalente.Utility;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

using System.Windows.Threading;
using Line = devDept.Eyeshot.Entities.Line;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Polyline = System.Windows.Shapes.Polyline;
using devDept.Serialization;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        //----------------------------------------------------------

        // QUANDO CLICCO *DEF_PARAMETRI* IL PROGRAMMA VA A RIGUARDO TUTTI I PARAMETRI
        private void New_prj_Click(object sender, RoutedEventArgs e)
        {
            Definizione_Parametri win1 = new Definizione_Parametri();
            win1.Owner = this;
            // Show is not modal, so the controls below are enabled at once and do not wait for the
            // parameters window to close.
            win1.Show();
            this.stack_Liv.IsEnabled = true;
            this.Def_parametri.IsEnabled = true;
            this.expfile.IsEnabled = true;
            this.grid_all.IsEnabled = true;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *TABELLE* VENGO MOSTRATE LE TABELLE CON I TUTTI I PARAMETRI INSERITI PER LE PARETI
        private void Vis_tabelle(object sender, RoutedEventArgs e)
        {
            Tab win2 = new Tab();
            win2.Owner = this;
            win2.Show();
            win2.dataGrid.Items.Refresh();
            // The grid is bound to listapareti itself and not to a copy of it.
            win2.dataGrid.ItemsSource = listapareti;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *DISEGNA PARETE* INIZIA IL DISEGNO DELLE PARETI CHE E' POSSIBILE INTERROMPERE CHIUDENDO IL CICLO
        private void disegna_parete_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            if (!disegnaON)
            {
                // Starting wall drawing turns off pan, wall delete and both opening modes. A
                // second click only clears disegnaON.
                disegnaON = true;
                panON = false;
                deleteParON = false;
                disegnafin_off = true;
                eliminaFinON = false;
            }
            else disegnaON = false;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *ELIMINA PARETE* E' POSSIBILE ELIMINARE UNA PARETE (CLICKANDO CON SX VICINO ALLA PARETE DA ELIMARE E IL PROGRAMMA CHIEDE CONFERMA)
        private void elimina_parete_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            deleteParON = true;
            disegnaON = false;
            disegnafin_off = true;
            panON = false;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *AGGIUNGI FINESTRA* E' POSSIBILE AGGIUNGERE DELLE APERTURE ALLE PARETE
        private void aggiungi_apertura_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            disegnafin_off = false;
            disegnaON = false;
            panON = false;
            deleteParON = false;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *ELIMINA FINESTRA* E' POSSIBILE RIMUOVERE LE APERTURE ALLE PARETE 
        private void Rimuovi_apertura_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            disegnafin_off = true;
            disegnaON = false;
            panON = false;
            deleteParON = false;
            eliminaFinON = true;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *ELIMINA CARICO* E' POSSIBILE ELIMINARE UN CARICO (CLICKANDO CON SX VICINO ALLA PARETE DA ELIMARE E IL PROGRAMMA CHIEDE CONFERMA) 
        private void elimina_load_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            panON = false;
            // Only the pan and load flags change, so wall and opening modes keep their state.
            deleteLoadON = true;
            disegnaLoadON = false;
        }
        //----------------------------------------------------------

        // QUANDO CLICCO *AGGIUNGI CARICO* E' POSSIBILE AGGIUNGERE UN CARICO (CLICKANDO CON SX CIRCOSCRIVIAMO IL POLIGONO DA SELEZIONARE E POI CLICKANDO CON DX SI APRE UNA NUOVA WINDOW DOVE POSSIAMO MODIFICARLO) 
        private void aggiungi_load_Click(object sender, RoutedEventArgs e)
        {
            // chiudo tutti i comandi
            panON = false;
            disegnaLoadON = true;
            deleteLoadON = false;

        }

        //QUANDO CLICCO *RITORNA COMANDO PRECEDENTE* RITORNA AL COMANDO PRECEDENTE
        private void Undo_Click(object sender, RoutedEventArgs e)
        {
            // Posizione di quanto stiamo
            Indexundoredo--;
            //blocca il pulsante Undo se si è arrivati alla fine del ciclo
            if (Indexundoredo == 0)
            {
                Undo.IsEnabled = false;
            }
            
            //riapre il pulsante Redo che permette di fare l'opposto e di ritornare al comando scelto
            Redo.IsEnabled = true;

            // creo uno stato di supporto per la parete undo-redo e la lista di undo-redo
            UndoRedo State = listaundoredo[Indexundoredo];
            int i = listaundoredo.IndexOf(State);

            // These command strings must match exactly the ones stored when the UndoRedo state was
            // recorded. An unknown string only moves the index.
            if (State.Comando == "AggiungoPar")
            {
                // cercando il giusto indice della lista pareti per RemoveAt
                int j = 0;
                // Walls are matched by Name, so names must be unique. With duplicates the last
                // match in the list wins.
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par);
                    }
                }
                //rimuove la parete
                listapareti.RemoveAt(j);

                //aggiorna l'ultimo elemento della lista pareti (ultima_parete è utilizzato per uscire dal ciclo in funzione del little snapping)
                ultima_parete = listapareti.LastOrDefault();

                // refresh di eyeshot
                Refresh_eye();
            }

            //quando rimuoviamo un elemento, il comando Undo riaggiunge alla lista il comando rimosso
            else if (State.Comando == "RimuovoPar")
            {
                //riaggiunge la parete
                listapareti.Add(State.Pareti);
                //aggiorna l'ultimo elemento della lista pareti 
                ultima_parete = listapareti.LastOrDefault();
                // refresh di eyeshot
                Refresh_eye();
            }
            else if (State.Comando == "AggiungoFin")
            {
                // creo una variabile di supporto
                int j = 0;
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par); //aggiorno variabile di supporto
                    }
                }
                listapareti[j].n_finestre--; // rimuovo una finestra

                //quando aggiungiamo una finestra devo sostituire ogni elemento della finestra
                for (int p = 0; p < 9; p++)
                {
                    // Each opening is one row of 9 values in finestre. Zeroing the row at posfin
                    // assumes the added opening sits there with no later rows shifted, which is
                    // what Redo "AggiungoFin" writes back.
                    listapareti[j].finestre[State.posfin, p] = 0;
                }

                // refresh di eyeshot
                Refresh_eye();

                //aggiorna l'ultimo elemento della lista pareti (ultima_parete è utilizzato per uscire dal ciclo in funzione del little snapping)
                ultima_parete = listapareti.LastOrDefault();
            }

            //quando rimuoviamo un elemento, il comando Undo riaggiunge alla lista il comando rimosso
            else if (State.Comando == "RimuovoFin")
            {
                // creo una variabile di supporto
                int j = 0;
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par);
                    }
                }
                //riaggiungo una finestra
                listapareti[j].n_finestre = listapareti[j].n_finestre + 1;

                //ricostruiamo la parete dove c'era la finestra rimossa
                for (int k = listapareti[j].n_finestre - 1; k > State.posfin - 1; k--)
                {
                    for (int p = 0; p < 9; p++)
                    {
                        if (k == State.posfin)
                        {
                            // aggiungiamo gli elementi dell'array
                            listapareti[j].finestre[k, p] = State.elemfin[p];
                        }
                        else listapareti[j].finestre[k, p] = listapareti[j].finestre[k - 1, p];
                    }
                }
                //aggiorna l'ultimo elemento della lista pareti 
                ultima_parete = listapareti.LastOrDefault();
                // refresh di eyeshot
                Refresh_eye();
            }
        }
        //QUANID CLICCO SU *REDO* RIPRISTINO IL COMANDO RIMOSSO
        private void Redo_Click(object sender, RoutedEventArgs e)
        {
            // Redo disables itself when this is the last recorded state, checked before the index
            // moves forward.
            UndoRedo State = listaundoredo[Indexundoredo];
            int i = listaundoredo.IndexOf(State);
            
            //permette di premere Undo solo se ho cliccato prima Redo
            this.Undo.IsEnabled = true;

            //blocca il pulsante Redo se ho cliccato quante volte abbiamo cliccato Undo
            if (Indexundoredo == listaundoredo.Count - 1)
                this.Redo.IsEnabled = false; 

            if (State.Comando == "AggiungoPar")
            {
                listapareti.Add(State.Pareti);
                Refresh_eye();
                // ultima_parete is null once listapareti is empty.
                ultima_parete = listapareti.LastOrDefault();
            }
            else if (State.Comando == "RimuovoPar")
            {
                int j = 0;
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par);
                    }
                }
                listapareti.RemoveAt(j);
                Refresh_eye();
                ultima_parete = listapareti.LastOrDefault();
            }

            else if (State.Comando == "AggiungoFin")
            {
                //aggiungo una finestra
                int j = 0;
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par);
                    }
                }

                listapareti[j].n_finestre++;
                // aggiungiamo gli elementi dell'array
                for (int p = 0; p < 9; p++)
                {
                    listapareti[j].finestre[State.posfin, p] = State.elemfin[p];
                }
                Refresh_eye();

                //aggiorna l'ultimo elemento della lista pareti (ultima_parete è utilizzato per uscire dal ciclo in funzione del little snapping)
                ultima_parete = listapareti.LastOrDefault();
            }
            else if (State.Comando == "RimuovoFin")
            {
               // creo una variabile di supporto
                int j = 0;
                foreach (Pareti par in listapareti)
                {
                    if (par.Name == State.Pareti.Name)
                    {
                        j = listapareti.IndexOf(par);
                    }
                }

                listapareti[j].n_finestre = listapareti[j].n_finestre - 1;

                // Rows after posfin move up one slot. k + 1 reaches 19, so finestre must hold at
                // least 20 rows, the same count PointInPolygonWin scans.
                for (int k = State.posfin; k < 19; k++)
                {
                    for (int p = 0; p < 9; p++)
                    {
                        listapareti[j].finestre[k, p] = listapareti[j].finestre[k + 1, p];
                    }
                }
                // The last row, now copied one slot up, is emptied.
                for (int p = 0; p < 9; p++)
                {
                    listapareti[j].finestre[19, p] = 0;
                }
                //aggiorna l'ultimo elemento della lista pareti 
                ultima_parete = listapareti.LastOrDefault();
                // refresh di eyeshot
                Refresh_eye();
            }
            
            Indexundoredo++;
        }

        //  ---> VERIFICO IF MOUSE OVER ENDPOINT
        private bool MouseIsOverEndpoint(Point mouse_pt, out Point endline)
        {
            // resetto endline
            endline = new Point(1,1);
            return false;
        }

        //  ---> VERIFICO IF MOUSE OVER INTERSECTION (SNAP INTERSEZIONE)
        private bool MouseIsOverIntersection(Point mouse_pt, out Point intersline)
        {
            // ciclo in tutti gli elementi della lista degli spigoli
            foreach (Snap_int snap in listasnap)
            {
                // aggiorno la variabile dell'intersezione
                Point intersezione = new Point(snap.interzezione.X, snap.interzezione.Y);
                //dove la distanza fra il mouse ed il mio punto rimane entro d_min e la distanza 
                if (DrawFunc.FindDistanceToPointSquared(mouse_pt, intersezione) < over_dist_squared / ScaleRateX / ScaleRateX)
                {
                    intersline = intersezione;
                    return true;
                }
            }

            // resetto endline
            intersline = new Point(1, 1);
            return false;
        }

        //  ---> VERIFICO IF MOUSE OVER LINE (CREO IL CONTROLLO DELLA POSIZIONE DEL MOUSE RISPETTO ALLE PARETI)
        private bool MouseIsOverLine(Point mouse_pt, out Pareti hit_line)
        {
            Livelli selectedLivello = Lista_Livelli.SelectedItem as Livelli;

            // aggiorno la variabile dell'intersezione
            foreach (Pareti p in listapareti)
            {
                // A level must be selected in Lista_Livelli, and only walls on that level are
                // tested. The first wall within tolerance wins and indexPar is set as a side
                // effect.
                if (selectedLivello.Name == p.Livello)
                {
                    //punto closest
                    Point closest;
                    // distanza con un margine d_min
                    Point p1 = new Point(p.Nodo1.X, p.Nodo1.Y);
                    Point p2 = new Point(p.Nodo2.X, p.Nodo2.Y);
                    // mouse hit testing.
                    if (FindDistanceToSegment(mouse_pt, p1, p2, out closest) < (over_dist_squared /ScaleRateX /ScaleRateX) ) 
                    {
                        // aggiorno il punto p
                        hit_line = p;
                        indexPar = listapareti.IndexOf(p);
                        return true;
                    }
                }
            }

            // resetta il numero di punti
            hit_line = null;
            return false;
        }

        //  ---> VERIFICO IF MOUSE OVER LOAD
        public bool PointInPolygon(Point mouse_pt, out FloorLoad hit_load)
        {
            Livelli selectedLivello = Lista_Livelli.SelectedItem as Livelli;

            // aggiorno la variabile dell'intersezione
            foreach (FloorLoad p in listafloor)
            {
                    // Only loads on the selected level are tested.
                    if (selectedLivello.Name != p.Livello) continue;
                    // riadatto la lista per farmi dare l'elemento precedente
                    int n_elem = p.List_node.Count - 1;
                    // sottraggo vettorialmente ogni punto al mouse (se sono tutti nel poligono avrò un angolo di 2 rad)
                    double ang = GetAngle(p.List_node[n_elem].X, p.List_node[n_elem].Y, mouse_pt.X, mouse_pt.Y, p.List_node[0].X, p.List_node[0].Y);
                    for (int i = 0; i < n_elem; i++)
                    {
                    ang = ang + GetAngle(p.List_node[i].X, p.List_node[i].Y, mouse_pt.X, mouse_pt.Y, p.List_node[i + 1].X, p.List_node[i + 1].Y);
                    }
                    // This is a winding-angle test. The signed angles of all edges seen from the
                    // mouse add up to about ±2π (6.28) when the mouse is inside and about 0 when
                    // it is outside, so 1 separates the two. A square around the mouse gives four
                    // 90° turns.
                    if (Math.Abs(ang) > 1)
                    {
                    hit_load = p;
                    indexLoad = listafloor.IndexOf(p);
                        return Math.Abs(ang) > 1;
                    }
            }
            hit_load = null;
            // sommando tutti gli angoli e vediamo il valore dell'angolo
            return false;
        }

        //  ---> VERIFICO IF MOUSE OVER WINDOWS (CREO IL CONTROLLO DELLA POSIZIONE DEL MOUSE RISPETTO AD UNA POLILINEA)
        public bool PointInPolygonWin(Point mouse_pt)
        {
            Livelli selectedLivello = Lista_Livelli.SelectedItem as Livelli;

            // aggiorno ogni parete selezionata
            foreach (Pareti p in listapareti)
            {
                // Only openings of walls on the selected level are tested.
                if (selectedLivello.Name != p.Livello) continue;
                // aggiorno ogni parete selezionata
                for (int i = 0; i <20; i++)
                {
                    // controllo la posizione del cursore rispetto alla finestra con una distanza fissa di 5 cm (e tengo conto anche dell'altezza)

                    double sen = (p.finestre[i, 6] - p.finestre[i, 4]) / (p.finestre[i, 1] - p.finestre[i, 0]);
                    double cos = (p.finestre[i, 7] - p.finestre[i, 5]) / (p.finestre[i, 1] - p.finestre[i, 0]);

                    Polyline line = new Polyline();
                    // The four corners are offset 0.05 each side of the segment, giving a band
                    // 0.10 wide around the opening. The fifth point repeats the first and is not
                    // read, because n_elem = 3 plus the closing edge 3→0 covers all four sides.
                    line.Points.Add(new Point(p.finestre[i, 4] + 0.05 * cos, p.finestre[i, 5] - 0.05 * sen));
                    line.Points.Add(new Point(p.finestre[i, 4] - 0.05 * cos, p.finestre[i, 5] + 0.05 * sen));
                    line.Points.Add(new Point(p.finestre[i, 6] - 0.05 * cos, p.finestre[i, 7] + 0.05 * sen));
                    line.Points.Add(new Point(p.finestre[i, 6] + 0.05 * cos, p.finestre[i, 7] - 0.05 * sen));
                    line.Points.Add(new Point(p.finestre[i, 4] + 0.05 * cos, p.finestre[i, 5] - 0.05 * sen));

                    //calcolo il puntop di riferimento della polilinea
                    int n_elem = 3;

                    // clcolo l'angolo della polilinea come il prodotto vettoriale
                    double ang = GetAngle(line.Points[n_elem].X, line.Points[n_elem].Y, mouse_pt.X, mouse_pt.Y, line.Points[0].X, line.Points[0].Y);
                    for (int j = 0; j < n_elem; j++)
                    {
                        ang = ang + GetAngle(line.Points[j].X, line.Points[j].Y, mouse_pt.X, mouse_pt.Y, line.Points[j + 1].X, line.Points[j + 1].Y);
                    }
                    // IPar and IFin locate the opening as wall index and finestre row. The result
                    // goes out through hit_fin, which is null when nothing is hit.
                    InfoFin w = new InfoFin();
                    w.List_node_Fin = line;
                    w.IFin = i;
                    w.IPar = listapareti.IndexOf(p);
                    if (Math.Abs(ang) > 1)
                    {
                        hit_fin = w;
                        return Math.Abs(ang) > 1;
                    }

                }

            }
            hit_fin = null;
            // sommando tutti gli angoli e vediamo il valore dell'angolo
            return false;
        }
        // --->  ANGOLO ABC CON SEGNO
        public static double GetAngle(double Ax, double Ay, double Bx, double By, double Cx, double Cy) //angolo intercorrente fra i vettori BA e BC
        {
            double dot = DotProduct(Ax, Ay, Bx, By, Cx, Cy);
            // Get the cross product of AB and CB.
            double cross = CrossProductLength(Ax, Ay, Bx, By, Cx, Cy);
            // Calculate the angle.
            return Math.Atan2(cross, dot);
        }

        // ---> DOTPRODUCT
        private static double DotProduct(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            // Get the vectors' coordinates.
            double BAx = Ax - Bx;
            double BAy = Ay - By;
            double BCx = Cx - Bx;
            double BCy = Cy - By;

            // Calculate the dot product.
            return (BAx * BCx + BAy * BCy);
        }

        // ---> CROSSPRODUCT
        public static double CrossProductLength(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            // Get the vectors' coordinates.
            double BAx = Ax - Bx;
            double BAy = Ay - By;
            double BCx = Cx - Bx;
            double BCy = Cy - By;

            // Calculate the Z coordinate of the cross product.
            return (BAx * BCy - BAy * BCx);
        }

        //torna il quadrato della distanza fra il punto p e la closest point del segmento seg pt1-pt2
        public static double FindDistanceToSegment(Point pt, Point p1, Point p2, out Point closest)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;

            // t is the projection of pt onto p1→p2, with 0 at p1 and 1 at p2, and it is clamped by
            // the branches below. For a zero-length segment t is 0/0 = NaN, the result is NaN, and
            // every "<" comparison with it is false. Example: p1 (0,0), p2 (10,0), pt (4,3) gives
            // t 0.4, closest (4,0) and a return of 9.
            double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / (dx * dx + dy * dy);

            if (t < 0)
            {
                closest = new Point(p1.X, p1.Y);
                dx = pt.X - p1.X;
                dy = pt.Y - p1.Y;
            }

            else if (t > 1)
            {
                closest = new Point(p2.X, p2.Y);
                dx = pt.X - p2.X;
                dy = pt.Y - p2.Y;
            }

            else
            {
                closest = new Point(p1.X + t * dx, p1.Y + t * dy);
                dx = pt.X - closest.X;
                dy = pt.Y - closest.Y;
            }

            return dx * dx + dy * dy;
        }

        //torna la distanza (non al quadrato) fra il punto p e la closest point del segmento pt1-pt2
        public static double FindDistanceToSegmentG(Point pt, Point p1, Point p2, out Point closest)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;

            double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / (dx * dx + dy * dy);

            if (t < 0)
            {
                closest = new Point(p1.X, p1.Y);
                dx = pt.X - p1.X;
                dy = pt.Y - p1.Y;
            }
            else if (t > 1)
            {
                closest = new Point(p2.X, p2.Y);
                dx = pt.X - p2.X;
                dy = pt.Y - p2.Y;
            }
            else
            {
                closest = new Point(p1.X + t * dx, p1.Y + t * dy);
                dx = pt.X - closest.X;
                dy = pt.Y - closest.Y;
            }

            // Same projection as FindDistanceToSegment, but the root is taken. The example there
            // returns 3 instead of 9.
            return Math.Sqrt(dx * dx + dy * dy);
        }
        private double disttwopoint(Point p1, Point p2)
        {
            // This is the squared distance, so compare it only with squared tolerances.
            return (p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y) ;
        }

        //controllo la coincidenza dei vari punti con d_min
        public static bool CheckNodeCoincidence(System.Windows.Media.Media3D.Point3D p1, System.Windows.Media.Media3D.Point3D p2)
        {
            bool coincidenti = false;
            double d_min = 0.001;
            int cont1 = 0;

            // The tolerance is applied per axis, so the test is a box, not a sphere. Points 0.0009
            // apart on all three axes still count as coincident.
            if (Math.Abs(p1.X - p2.X) < d_min)
                cont1 = cont1 + 1;

            if (Math.Abs(p1.Y - p2.Y) < d_min)
                cont1 = cont1 + 1;

            if (Math.Abs(p1.Z - p2.Z) < d_min)
                cont1 = cont1 + 1;

            if (cont1 == 3)
                coincidenti = true; 

            return coincidenti;
        }
        //arrotondo le coordinate del punto
        public static Point3D RoundPoint(Point3D p1)
        {
            // Point3D is a struct, so the caller's value is unchanged and the rounded copy is
            // returned. Math.Round rounds midpoints to even.
            p1.X = Math.Round(p1.X, Variables.round);
            p1.Y = Math.Round(p1.Y, Variables.round);
            p1.Z = Math.Round(p1.Z, Variables.round);

            return p1;
        }
        //faccio il controllo delle pareti tutte allineate
        public static bool CheckLinesCoincidence(Point3D p1, Point3D p2,Point3D s1, Point3D s2)
        {
            double d_min = 0.001;
            bool coincidenti = false;
            double a1 = p2.Y - p1.Y;
            double b1 = p1.X - p2.X;
            // Each line is written as a·x + b·y = c through its first point. The parallel test
            // a1·b2 - b1·a2 is absolute, so it scales with both segment lengths.
            double c1 = b1 * p1.Y + a1 * p1.X;
            double a2 = s2.Y - s1.Y;
            double b2 = s1.X - s2.X; 
            double c2 = b2 * s1.Y + a2 * s1.X;

            //definisco due vettori che hanno le stesse variabili, se le rette sono parallele posso continuare il calcolo
            bool parallele = false;
            if (Math.Abs(a1*b2-b1*a2)<d_min)
            {
                parallele = true;
    }
            if (parallele==true)
            {
                double a3;
                if (a1 != 0)
    {
                    a3 = a2 / a1;
                }
                else
                {
                    a3 = b2 / b1;
                }
                //se le due rette parallele hanno anche lo stesso termine noto, sono coincidenti
                if (Math.Abs(c1*a3-c2)<d_min)
                coincidenti = true;
            }
            return coincidenti;
        }

        //mi serve per il controllo circa l'intersezione fra due linee
        static int orientation(Point3D p, Point3D q, Point3D r)
        {
            double d_min = 0.001;
            // Twice the signed triangle area pqr in the XY plane, with Z ignored. The 0.001
            // tolerance is absolute on this area.
            double val = (q.Y - p.Y) * (r.X - q.X) - (q.X - p.X) * (r.Y - q.Y);

            if (Math.Abs(val) < d_min)  return 0;  // colinear

            return (val > 0) ? 1 : 2; // clock or counterclock wise
        }

        //mi restituisce se i segmenti p1q1 e p2q2 si intersecano
        public static bool doIntersect(Point3D p1, Point3D q1, Point3D p2, Point3D q2)
        {
            // Find the four orientations needed for general and
            // special cases
            int o1 = orientation(p1, q1, p2);
            int o2 = orientation(p1, q1, q2);
            int o3 = orientation(p2, q2, p1);
            int o4 = orientation(p2, q2, q1);

            // General case
            if (o1 != o2 && o3 != o4)
                return true;

            // Special Cases
            // p1, q1 and p2 are colinear and p2 lies on segment p1q1
            if (o1 == 0 && onSegment(p1, p2, q1)) return true;

            // p1, q1 and q2 are colinear and q2 lies on segment p1q1
            if (o2 == 0 && onSegment(p1, q2, q1)) return true;

            // p2, q2 and p1 are colinear and p1 lies on segment p2q2
            if (o3 == 0 && onSegment(p2, p1, q2)) return true;

            // p2, q2 and q1 are colinear and q1 lies on segment p2q2
            if (o4 == 0 && onSegment(p2, q1, q2)) return true;

            return false; // Doesn't fall in any of the above cases
        }

        //mi restituisce se q giace sul segmento pr
        private static bool onSegment(Point3D p, Point3D q, Point3D r)
        {
            // A bounding-box check only. It means "on the segment" because every call comes after
            // a collinear orientation.
            if (q.X <= Math.Max(p.X, r.X) && q.X >= Math.Min(p.X, r.X) &&
                    q.Y <= Math.Max(p.Y, r.Y) && q.Y >= Math.Min(p.Y, r.Y))
                return true;

            return false;
        }


    }
}
