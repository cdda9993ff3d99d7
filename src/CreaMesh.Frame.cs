/*
 * Rebuilds the equivalent-frame model of the walls into static lists on MainWindow. It keeps four
 * parallel variants: plain, _M, _S_AVG and _M_AVG. First it empties every output list and resets
 * every counter. Then, wall by wall, it sorts the openings, makes one pier per stretch between
 * them, and makes an upper and a lower spandrel for each opening, plus a ring beam when the wall
 * has one. Later passes add elastic links between piers that meet on a level, add links from
 * upper-storey piers to the piers below, and set each spandrel's Link flag by testing for overlap
 * across storeys.
 */
using System;
using System.Windows.Media.Media3D;

using Telaio_equivalente.Objects;

using System.Linq;
using Point = System.Windows.Point;




namespace Telaio_equivalente
{
    partial class CreaMesh
    {
        /// <summary>
        /// Needs MainWindow.listapareti and the level, ring-beam and concrete lists in
        /// Definizione_Parametri to be filled before the call. The output lists are cleared first,
        /// so calling it again rebuilds the model rather than adding to it. The passes must run in
        /// this order: the elastic-link, Link_M and Link-flag passes read piers and spandrels that
        /// the first wall loop has already built.
        /// </summary>
        public void creaMesh()
        {
            // cap_split starts false and is set true only inside the wall loop. That happens when
            // a wall without a ring beam has at least one opening, or when a lower spandrel rests
            // on an upper spandrel below it whose RigidBeam is false.
            Variables.cap_split = false;
            // All twenty output lists are emptied so the lists hold only the elements of this run.
            MainWindow.listafasce.Clear();
            MainWindow.listamaschi.Clear();
            MainWindow.listacordoli.Clear();
            MainWindow.listafasce_M.Clear();
            MainWindow.listamaschi_M.Clear();
            MainWindow.listacordoli_M.Clear();

            MainWindow.listafasce_S_AVG.Clear();
            MainWindow.listamaschi_S_AVG.Clear();
            MainWindow.listacordoli_S_AVG.Clear();

            MainWindow.listafasce_M_AVG.Clear();
            MainWindow.listamaschi_M_AVG.Clear();
            MainWindow.listacordoli_M_AVG.Clear();

            MainWindow.listaElastic.Clear();
            MainWindow.listaElastic_S_AVG.Clear();

            // Counters restart at 1, so names begin at Wall_1, Spandrel_1, Ring_beam_ and Elastic1
            // on every run.
            MainWindow.countelastic = 1;
            MainWindow.countelastic_S_AVG = 1;

            MainWindow.countmaschio = 1;
            MainWindow.countfasce = 1;
            MainWindow.countcordolo = 1;

            MainWindow.countmaschio_M = 1;
            MainWindow.countfasce_M = 1;
            MainWindow.countcordolo_M = 1;

            MainWindow.countmaschio_S_AVG = 1;
            MainWindow.countfasce_S_AVG = 1;
            MainWindow.countcordolo_S_AVG = 1;

            MainWindow.countmaschio_M_AVG = 1;
            MainWindow.countfasce_M_AVG = 1;
            MainWindow.countcordolo_M_AVG = 1;

            MainWindow.listanodi_temp.Clear();
            MainWindow.listalink_M.Clear();
            MainWindow.listalink_M_AVG.Clear();

            // Single running number used as the name of _M and _M_AVG piers, spandrels, ring beams
            // and links. Both copies of an element are named before it is incremented, so they get
            // the same number. For example, a wall with one opening and a ring beam uses 1 and 2
            // for its two piers, 3 and 4 for the spandrels, and 5 for the ring beam.
            int counttot = 1;
            // Each wall is finished before the next one starts. So when the lower-spandrel search
            // below scans listafasce, it finds only spandrels of earlier walls and of this wall's
            // earlier openings.
            foreach (Pareti par in MainWindow.listapareti) // scorro partendo da muri dritti
            {
                // Linear search in which the last level whose Name equals par.Livello wins. If
                // none matches, Liv stays a new Livelli with default Quota and Altezza, and all of
                // this wall's nodes take those values.
                Telaio_equivalente.Objects.Livelli Liv = new Telaio_equivalente.Objects.Livelli();
                foreach (Telaio_equivalente.Objects.Livelli livello in Definizione_Parametri.listliv)
                {
                    if (livello.Name == par.Livello)
                        Liv = livello;
                }

                // Same last-match search for the ring-beam section named in par.SezCord. With no
                // match, the default section's Altezza and MaterialeCls are used.
                Telaio_equivalente.Objects.Cordoli sez_cordolo = new Telaio_equivalente.Objects.Cordoli();
                foreach (Telaio_equivalente.Objects.Cordoli cordolo in Definizione_Parametri.listcord)
                {
                    if (cordolo.Name == par.SezCord)
                        sez_cordolo = cordolo;
                }

                // ctrave is the ring-beam depth. It is forced to zero for walls without a ring
                // beam, so every later "- ctrave" or "ctrave / 2" term drops out for them.
                double ctrave = sez_cordolo.Altezza;
                if (!par.Cord)
                {
                    ctrave = 0;
                }



                // finestre refers to the same array object as par.finestre. Rounding every cell to
                // 6 decimals therefore changes the wall's stored opening data too, and later
                // tolerance and equality checks work on these rounded values.
                double[,] finestre = par.finestre;
                for (int i = 0; i < finestre.GetLength(0); i++)
                {
                    for (int j = 0; j < finestre.GetLength(1); j++)
                    {
                        finestre[i, j] = Math.Round(finestre[i, j], 6);
                    }
                }
                // Only the first n_finestre rows are passed for sorting. From here on, row j is
                // treated as the j-th opening along the wall: pier j ends at columns 4–5 of row j,
                // and pier j+1 starts at columns 6–7 of row j.
                bubbleSort(finestre, par.n_finestre, out finestre);

                // pM1 is the start point of the current pier, at the level's base elevation Quota
                // − Altezza. It is moved to the end of each opening at the bottom of the pier
                // loop.
                Point pN1 = par.Nodo1;
                Point3D pM1 = new Point3D(pN1.X, pN1.Y, Liv.Quota - Liv.Altezza);
                MainWindow.RoundPoint(ref pM1, 6);
                // A wall with n openings has n+1 piers, and spandrel j joins piers j and j+1. Each
                // array therefore has one slot per pier, filled in pier order.
                Point3D[] pVr = new Point3D[par.n_finestre + 1]; //punti intermedi nodi verticali fasce
                Point3D[] pVr1 = new Point3D[par.n_finestre + 1]; //punti intermedi nodi verticali fasce- estremo 1
                // pVr2[j] holds the XY vector from pier j's start to its end, with its length in
                // Z. It is written only in the branches for walls with openings, which are the
                // only walls for which the spandrel loop reads it.
                Point3D[] pVr2 = new Point3D[par.n_finestre + 1]; //punti intermedi nodi verticali fasce- estremo 2
                // Runs once per pier, from the wall's Nodo1 side to its Nodo2 side. Each pass
                // fills one slot of pVr, pVr1 and pVr2 and adds one pier to each of the four
                // lists.
                for (int j = 0; j < par.n_finestre + 1; j++)
                {
                    // Four copies of the pier are built side by side with the same geometry
                    // inputs. The plain and S_AVG copies are named Wall_ plus countmaschio and use
                    // offsets. The M and M_AVG copies are named from counttot and store absolute
                    // node coordinates.
                    Telaio_equivalente.Objects.Maschi maschio = new Telaio_equivalente.Objects.Maschi();
                    Telaio_equivalente.Objects.Maschi_M maschioM = new Telaio_equivalente.Objects.Maschi_M();
                    Telaio_equivalente.Objects.Maschi_S_AVG maschioS_AVG = new Telaio_equivalente.Objects.Maschi_S_AVG();
                    Telaio_equivalente.Objects.Maschi_M_AVG maschioM_AVG = new Telaio_equivalente.Objects.Maschi_M_AVG();
                    maschio.NameP = par.Name;
                    maschio.NameM = "Wall_" + MainWindow.countmaschio.ToString();
                    maschio.Livelli = Liv;
                    maschio.B = par.S;
                    maschio.Material = par.MatPar;
                    maschio.AnglM = par.anglP;

                    maschioM.NameP = par.Name;
                    maschioM.NameM = Convert.ToString(counttot);
                    maschioM.Livelli = Liv;
                    maschioM.B = par.S;
                    maschioM.ID_mat = par.ID_Mat;
                    maschioM.AnglM = par.anglP;

                    maschioS_AVG.NameP = par.Name;
                    maschioS_AVG.NameM = "Wall_" + MainWindow.countmaschio.ToString();
                    maschioS_AVG.Livelli = Liv;
                    maschioS_AVG.B = par.S;
                    maschioS_AVG.Material = par.MatPar;
                    maschioS_AVG.AnglM = par.anglP;

                    maschioM_AVG.NameP = par.Name;
                    maschioM_AVG.NameM = Convert.ToString(counttot);
                    maschioM_AVG.Livelli = Liv;
                    maschioM_AVG.B = par.S;
                    maschioM_AVG.ID_mat = par.ID_Mat;
                    maschioM_AVG.AnglM = par.anglP;


                    // Pier j ends where opening j starts. Its nodes sit at the midpoint of that
                    // stretch, at the level base and at the level top. Example: pM1 at (0,0),
                    // opening start at (2,0), Quota 6 and Altezza 3 give Nodo1M (1,0,3) and Nodo2M
                    // (1,0,6).
                    if (j < par.n_finestre)
                    {
                        Point3D pM12 = new Point3D((pM1.X + finestre[j, 4]) / 2, (pM1.Y + finestre[j, 5]) / 2, Liv.Quota - Liv.Altezza);
                        Point3D pM2 = new Point3D((pM1.X + finestre[j, 4]) / 2, (pM1.Y + finestre[j, 5]) / 2, Liv.Quota);
                        MainWindow.RoundPoint(ref pM12, 6);
                        MainWindow.RoundPoint(ref pM2, 6);
                        maschio.Nodo1M = pM12;
                        maschio.Nodo2M = pM2;
                        maschio.Node1 = new Point();
                        maschio.Node2 = new Point();
                        maschio.Node1 = new Point(pM1.X, pM1.Y);
                        maschio.Node2 = new Point(finestre[j, 4], finestre[j, 5]);

                        maschioM.Nodo_inf_M = maschio.Nodo1M;
                        maschioM.Nodo_sup_M = maschio.Nodo2M;

                        maschioS_AVG.Nodo1M = maschio.Nodo1M;
                        maschioS_AVG.Nodo2M = maschio.Nodo2M;


                        maschioM_AVG.Nodo_inf_M = maschio.Nodo1M;
                        maschioM_AVG.Nodo_sup_M = maschio.Nodo2M;

                        // pVr keeps the pier top midpoints and pVr1 the bottom midpoints.
                        // Spandrels and ring beams hang between consecutive entries of these.
                        pVr[j] = maschio.Nodo2M;
                        pVr1[j] = maschio.Nodo1M;
                    }
                    else if (j == par.n_finestre)
                    {
                        // The last pier runs from the end of the last opening to the wall's Nodo2.
                        // For a wall without openings it is the only pier and spans from Nodo1 to
                        // Nodo2.
                        Point3D pM13 = new Point3D((pM1.X + par.Nodo2.X) / 2, (pM1.Y + par.Nodo2.Y) / 2, Liv.Quota - Liv.Altezza);
                        Point3D pM3 = new Point3D((pM1.X + par.Nodo2.X) / 2, (pM1.Y + par.Nodo2.Y) / 2, Liv.Quota);
                        MainWindow.RoundPoint(ref pM13, 6);
                        MainWindow.RoundPoint(ref pM3, 6);
                        maschio.Nodo1M = pM13;
                        maschio.Nodo2M = pM3;
                        maschio.Node1 = new Point();
                        maschio.Node2 = new Point();
                        maschio.Node1 = new Point(pM1.X, pM1.Y);
                        maschio.Node2 = new Point(par.Nodo2.X, par.Nodo2.Y);

                        maschioM.Nodo_inf_M = maschio.Nodo1M;
                        maschioM.Nodo_sup_M = maschio.Nodo2M;

                        maschioS_AVG.Nodo1M = maschio.Nodo1M;
                        maschioS_AVG.Nodo2M = maschio.Nodo2M;

                        maschioM_AVG.Nodo_inf_M = maschio.Nodo1M;
                        maschioM_AVG.Nodo_sup_M = maschio.Nodo2M;

                        pVr[j] = maschio.Nodo2M;
                        pVr1[j] = maschio.Nodo1M;
                    }
                    //caso particolare: finestra prima maschio di parete, senza finestre

                    if (j == 0 && par.n_finestre == 0)
                    {
                        // Wall without openings: one pier over the whole length from Nodo1 to
                        // Nodo2, rounded to 6 decimals, with no spandrel to shorten it.
                        maschio.L = Math.Round(Math.Sqrt(
                                    (par.Nodo2.X - par.Nodo1.X) * (par.Nodo2.X - par.Nodo1.X)
                                    + (par.Nodo2.Y - par.Nodo1.Y) * (par.Nodo2.Y - par.Nodo1.Y)), 6);

                        // With no spandrels, the offsets only account for the ring beam: offset1
                        // is +ctrave/2 and offset2 is −ctrave/2. Example: ctrave 0.3 gives 0.15
                        // and −0.15. A wall without a ring beam gets zero for both.
                        Point3D pM3 = new Point3D(0, 0, ctrave / 2);
                        // When the level's base elevation is within 0.001 of zero, the bottom
                        // offset is cancelled. Only the top offset then remains, −0.15 in the
                        // example above.
                        if (Math.Abs(maschio.Livelli.Quota - maschio.Livelli.Altezza)<0.001)
                        {
                            pM3.Z = 0;
                        }
                        Point3D pM4 = new Point3D(0, 0, -ctrave / 2);
                        MainWindow.RoundPoint(ref pM3, 6);
                        MainWindow.RoundPoint(ref pM4, 6);
                        maschio.Node1 = new Point();
                        maschio.Node2 = new Point();
                        maschio.Node1 = new Point(par.Nodo1.X, par.Nodo1.Y);
                        maschio.Node2 = new Point(par.Nodo2.X, par.Nodo2.Y);
                        maschio.offset1 = pM3;
                        maschio.offset2 = pM4;

                        // The _M copy stores absolute nodes instead of offsets. The bottom node is
                        // the base midpoint, and the top node is the top midpoint lowered by the
                        // full ring-beam depth. Example: top Z 6 and ctrave 0.3 give 5.7.
                        maschioM.L = maschio.L;
                        maschioM.Nodo1M = maschioM.Nodo_inf_M;
                        Point3D pM7 = new Point3D(maschioM.Nodo_sup_M.X, maschioM.Nodo_sup_M.Y, maschioM.Nodo_sup_M.Z - ctrave);
                        MainWindow.RoundPoint(ref pM7, 6);
                        maschioM.Nodo2M = pM7;


                        maschioS_AVG.L = maschio.L;
                        maschioS_AVG.offset1 = maschio.offset1;
                        maschioS_AVG.offset2 = maschio.offset2;

                        maschioM_AVG.L = maschio.L;
                        maschioM_AVG.Nodo1M = maschioM_AVG.Nodo_inf_M;
                        Point3D pM71 = new Point3D(maschioM_AVG.Nodo_sup_M.X, maschioM_AVG.Nodo_sup_M.Y, maschioM_AVG.Nodo_sup_M.Z - ctrave);
                        MainWindow.RoundPoint(ref pM71, 6);
                        maschioM_AVG.Nodo2M = pM71;
                    }
                    // First pier of a wall with openings. The wall end beside it has no spandrel,
                    // so its side counts as height 0 in the average of lower spandrel heights.
                    if (j == 0 && par.n_finestre != 0)
                    {
                        double media_inf = (finestre[j, 3] + 0.0) / 2;
                        // Pier length is the straight-line distance from the wall start to the
                        // start of opening 0. The same length is copied to all four variants.
                        double tmp_inf = Math.Sqrt(
                            (pM1.X - finestre[j, 4]) * (pM1.X - finestre[j, 4])
                            + (pM1.Y - finestre[j, 5]) * (pM1.Y - finestre[j, 5]));
                        maschio.L = Math.Round(tmp_inf,6);
                        maschioM.L = maschio.L;
                        maschioS_AVG.L = maschio.L;
                        maschioM_AVG.L = maschio.L;


                        // The bottom offset is the larger of half the lower spandrel height and
                        // the spandrel height less L/2·0.577. Example: height 1.0 and L 1.0 give
                        // max(0.5, 0.7115) = 0.7115. With L 4.0 the second term is −0.154, so the
                        // result is 0.5.
                        tmp_inf = Math.Max(media_inf, finestre[j, 3] - tmp_inf / 2 * 0.577);
                        Point3D pM8 = new Point3D(0, 0, tmp_inf);
                        // The _M copy adds the same offset to the bottom node's elevation. This
                        // moves the pier's lower end up by the same amount the plain copy
                        // expresses as offset1.
                        Point3D pM81 = new Point3D(maschioM.Nodo_inf_M.X, maschioM.Nodo_inf_M.Y, tmp_inf + maschioM.Nodo_inf_M.Z);
                        // The S_AVG and M_AVG variants take the plain average only, with no length
                        // term. For these variants the bottom offset is media_inf itself.
                        Point3D pM9 = new Point3D(0, 0, media_inf);
                        Point3D pM91 = new Point3D(maschioM_AVG.Nodo_inf_M.X, maschioM_AVG.Nodo_inf_M.Y, media_inf + maschioM_AVG.Nodo_inf_M.Z);
                        MainWindow.RoundPoint(ref pM8, 6);
                        MainWindow.RoundPoint(ref pM81, 6);
                        MainWindow.RoundPoint(ref pM9, 6);
                        MainWindow.RoundPoint(ref pM91, 6);
                        maschio.offset1 = pM8;
                        maschioM.Nodo1M = pM81;

                        maschioS_AVG.offset1 = pM9;
                        maschioM_AVG.Nodo1M = pM91;

                        // H less half the upper spandrel height. Only media_sup − H, which is
                        // minus half that height, is used below.
                        double media_sup = (par.H - finestre[j, 2] + par.H) / 2;
                        // Same distance as tmp_inf before its clamp, computed again because
                        // tmp_inf has already been overwritten.
                        double tmp_sup = Math.Sqrt(
                            (pM1.X - finestre[j, 4]) * (pM1.X - finestre[j, 4])
                            + (pM1.Y - finestre[j, 5]) * (pM1.Y - finestre[j, 5]));

                        // Vector from pier start to pier end. The spandrel loop adds half of it to
                        // the pier midpoint to reach the pier's far edge.
                        Point3D pM5 = new Point3D(finestre[j, 4] - pM1.X, finestre[j, 5] - pM1.Y, tmp_sup);
                        MainWindow.RoundPoint(ref pM5, 6);
                        pVr2[j] = pM5;

                        // The top offset is the smaller of −half the upper spandrel height and
                        // L/2·0.577 − that height, then lowered by ctrave. Example: height 0.6, L
                        // 1.0 and ctrave 0.3 give min(−0.3, −0.3115) − 0.3 = −0.6115.
                        tmp_sup = Math.Min(media_sup - par.H, (tmp_sup / 2 *0.577)- finestre[j, 2])-ctrave;
                        Point3D pM10 = new Point3D(0, 0, tmp_sup);
                        Point3D pM101 = new Point3D(maschioM.Nodo_sup_M.X, maschioM.Nodo_sup_M.Y, tmp_sup + maschioM.Nodo_sup_M.Z);
                        // For the S_AVG copy the top offset is −half the upper spandrel height −
                        // ctrave, which is −0.6 in the example above. The M_AVG top node is the
                        // pier top Z moved by the same amount.
                        Point3D pM11 = new Point3D(0, 0, media_sup - par.H - ctrave);
                        Point3D pM111 = new Point3D(maschioM_AVG.Nodo_sup_M.X, maschioM_AVG.Nodo_sup_M.Y, media_sup + maschioM_AVG.Nodo_sup_M.Z - par.H - ctrave);
                        MainWindow.RoundPoint(ref pM10, 6);
                        MainWindow.RoundPoint(ref pM101, 6);
                        MainWindow.RoundPoint(ref pM11, 6);
                        MainWindow.RoundPoint(ref pM111, 6);
                        maschio.offset2 = pM10;
                        maschioM.Nodo2M = pM101;

                        maschioS_AVG.offset2 = pM11;
                        maschioM_AVG.Nodo2M = pM111;

                    }
                    else if (j > 0 && j < par.n_finestre)
                    {
                        // Interior pier: it has openings on both sides, so the lower spandrel
                        // heights of openings j−1 and j are averaged.
                        double media_inf = (finestre[j, 3] + finestre[j - 1, 3]) / 2;
                        // pM1 now holds the end of opening j−1, so this is the length of the pier
                        // between the two openings.
                        double tmp_inf = Math.Sqrt(
                            (pM1.X - finestre[j, 4]) * (pM1.X - finestre[j, 4])
                            + (pM1.Y - finestre[j, 5]) * (pM1.Y - finestre[j, 5]));
                        maschio.L = Math.Round(tmp_inf,6);
                        maschioM.L = maschio.L;
                        maschioS_AVG.L = maschio.L;
                        maschioM_AVG.L = maschio.L;

                        // Same clamp as the first pier, using the taller of the two lower
                        // spandrels. Example: heights 0.8 and 1.2 with L 2.0 give max(1.0, 1.2 −
                        // 0.577) = 1.0.
                        tmp_inf = Math.Max(media_inf, Math.Max(finestre[j, 3], finestre[j - 1, 3]) - tmp_inf / 2 * 0.577);
                        Point3D pM8 = new Point3D(0, 0, tmp_inf);
                        Point3D pM81 = new Point3D(maschioM.Nodo_inf_M.X, maschioM.Nodo_inf_M.Y, tmp_inf + maschioM.Nodo_inf_M.Z);
                        Point3D pM9 = new Point3D(0, 0, media_inf);
                        Point3D pM91 = new Point3D(maschioM_AVG.Nodo_inf_M.X, maschioM_AVG.Nodo_inf_M.Y, media_inf + maschioM_AVG.Nodo_inf_M.Z);
                        MainWindow.RoundPoint(ref pM8, 6);
                        MainWindow.RoundPoint(ref pM81, 6);
                        MainWindow.RoundPoint(ref pM9, 6);
                        MainWindow.RoundPoint(ref pM91, 6);
                        maschio.offset1 = pM8;
                        maschioM.Nodo1M = pM81;
                        
                        maschioS_AVG.offset1 = pM9;
                        maschioM_AVG.Nodo1M = pM91;



                        // Wall height minus the mean of the two upper spandrel heights. Only
                        // media_sup − H is used below, which is minus that mean.
                        double media_sup = (par.H - finestre[j, 2] + par.H - finestre[j - 1, 2]) / 2;
                        double tmp_sup = Math.Sqrt(
                            (pM1.X - finestre[j, 4]) * (pM1.X - finestre[j, 4])
                            + (pM1.Y - finestre[j, 5]) * (pM1.Y - finestre[j, 5]));
                        // Vector from pier start to pier end, used by the spandrels on both sides
                        // of this pier to reach its edges.
                        pVr2[j] = new Point3D(finestre[j, 4] - pM1.X, finestre[j, 5] - pM1.Y, tmp_sup);

                        // Same rule as the first pier, with the average and the taller of the two
                        // upper spandrel heights. Upper spandrels 0.6 and 1.0, H 3, L 1.0 and ring
                        // beam 0.3 give media_sup − H = −0.8 against −1.0 + 0.2885 = −0.7115. The
                        // offset is then −0.8 − 0.3 = −1.1.
                        tmp_sup = Math.Min(media_sup - par.H, -Math.Max(finestre[j, 2], finestre[j - 1, 2]) + tmp_sup / 2 * 0.577) - ctrave;
                        Point3D pM10 = new Point3D(0, 0, tmp_sup);
                        Point3D pM101 = new Point3D(maschioM.Nodo_sup_M.X, maschioM.Nodo_sup_M.Y, tmp_sup + maschioM.Nodo_sup_M.Z);
                        // The S_AVG and M_AVG copies again use the average alone. In the example
                        // above it was already the smaller term, so they also get −1.1.
                        Point3D pM11 = new Point3D(0, 0, media_sup - par.H - ctrave);
                        Point3D pM111 = new Point3D(maschioM_AVG.Nodo_sup_M.X, maschioM_AVG.Nodo_sup_M.Y, media_sup + maschioM_AVG.Nodo_sup_M.Z - par.H - ctrave);
                        MainWindow.RoundPoint(ref pM10, 6);
                        MainWindow.RoundPoint(ref pM101, 6);
                        MainWindow.RoundPoint(ref pM11, 6);
                        MainWindow.RoundPoint(ref pM111, 6);
                        maschio.offset2 = pM10;
                        maschioM.Nodo2M = pM101;

                        maschioS_AVG.offset2 = pM11;
                        maschioM_AVG.Nodo2M = pM111;
                    }
                    else if (j == par.n_finestre && j != 0)
                    {
                        // Last pier of a wall with openings. The j != 0 guard leaves the single
                        // pier of a wall without openings to the branch above. Its only
                        // neighbouring spandrel is that of opening n−1, averaged with 0 for the
                        // wall end.
                        double media_inf = (finestre[j - 1, 3] + 0.0) / 2;
                        // Length from the end of the last opening to the wall's Nodo2.
                        double tmp_inf = Math.Sqrt(
                            (pM1.X - par.Nodo2.X) * (pM1.X - par.Nodo2.X)
                            + (pM1.Y - par.Nodo2.Y) * (pM1.Y - par.Nodo2.Y));
                        maschio.L = Math.Round(tmp_inf, 6);
                        maschioM.L = maschio.L;
                        maschioS_AVG.L = maschio.L;
                        maschioM_AVG.L = maschio.L;

                        // Same clamp as the first pier, using the lower spandrel of the last
                        // opening. Example: height 1.0 and L 3.0 give max(0.5, 1.0 − 0.8655) =
                        // 0.5.
                        tmp_inf = Math.Max(media_inf, finestre[j - 1, 3] - tmp_inf / 2 * 0.577);
                        Point3D pM8 = new Point3D(0, 0, tmp_inf);
                        Point3D pM81 = new Point3D(maschioM.Nodo_inf_M.X, maschioM.Nodo_inf_M.Y, tmp_inf + maschioM.Nodo_inf_M.Z);
                        Point3D pM9 = new Point3D(0, 0, media_inf);
                        Point3D pM91 = new Point3D(maschioM_AVG.Nodo_inf_M.X, maschioM_AVG.Nodo_inf_M.Y, media_inf + maschioM_AVG.Nodo_inf_M.Z);
                        MainWindow.RoundPoint(ref pM8, 6);
                        MainWindow.RoundPoint(ref pM81, 6);
                        MainWindow.RoundPoint(ref pM9, 6);
                        MainWindow.RoundPoint(ref pM91, 6);
                        maschio.offset1 = pM8;
                        maschioM.Nodo1M = pM81;

                        maschioS_AVG.offset1 = pM9;
                        maschioM_AVG.Nodo1M = pM91;



                        // H less half the upper spandrel height of the last opening, the wall end
                        // counting as height 0.
                        double media_sup = (par.H - finestre[j - 1, 2] + par.H) / 2;
                        double tmp_sup = Math.Sqrt(
                            (pM1.X - par.Nodo2.X) * (pM1.X - par.Nodo2.X)
                            + (pM1.Y - par.Nodo2.Y) * (pM1.Y - par.Nodo2.Y));
                        // Vector from the end of the last opening to the wall end. It is read as
                        // pVr2[j+1] by the last spandrel.
                        Point3D pM12 = new Point3D(par.Nodo2.X - pM1.X, par.Nodo2.Y - pM1.Y, tmp_sup);
                        MainWindow.RoundPoint(ref pM12, 6);
                        pVr2[j] = pM12;

                        // Same rule as the first pier, for the last opening's upper spandrel.
                        // Example: height 0.6, L 3.0 and ctrave 0 give min(−0.3, 0.8655 − 0.6) =
                        // −0.3.
                        tmp_sup = Math.Min(media_sup - par.H, tmp_sup / 2 * 0.577 - finestre[j - 1, 2]) - ctrave;

                        Point3D pM14 = new Point3D(0, 0, tmp_sup);
                        Point3D pM141 = new Point3D(maschioM.Nodo_sup_M.X, maschioM.Nodo_sup_M.Y, tmp_sup + maschioM.Nodo_sup_M.Z);
                        Point3D pM15 = new Point3D(0, 0, media_sup - par.H - ctrave);
                        Point3D pM151 = new Point3D(maschioM_AVG.Nodo_sup_M.X, maschioM_AVG.Nodo_sup_M.Y, media_sup + maschioM_AVG.Nodo_sup_M.Z - par.H - ctrave);
                        MainWindow.RoundPoint(ref pM14, 6);
                        MainWindow.RoundPoint(ref pM141, 6);
                        MainWindow.RoundPoint(ref pM15, 6);
                        MainWindow.RoundPoint(ref pM151, 6);
                        maschio.offset2 = pM14;
                        maschioM.Nodo2M = pM141;

                        maschioS_AVG.offset2 = pM15;
                        maschioM_AVG.Nodo2M = pM151;
                    }
                    // The four lists are appended together, so index k points to the same pier in
                    // listamaschi, listamaschi_M, listamaschi_S_AVG and listamaschi_M_AVG.
                    MainWindow.listamaschi.Add(maschio);
                    MainWindow.countmaschio++;

                    MainWindow.listamaschi_M.Add(maschioM);
                    MainWindow.countmaschio_M++;

                    MainWindow.listamaschi_S_AVG.Add(maschioS_AVG);
                    MainWindow.countmaschio_S_AVG++;

                    MainWindow.listamaschi_M_AVG.Add(maschioM_AVG);
                    MainWindow.countmaschio_M_AVG++;

                    // counttot advances once per pier, after both the M and M_AVG copies took the
                    // same number.
                    counttot++;
                    // The next pier starts at the end of opening j (columns 6–7). Z keeps the
                    // level base, because only X and Y are overwritten.
                    pM1.X = finestre[j, 6];
                    pM1.Y = finestre[j, 7];
                }
                // Second pass over the same wall, once per opening. It builds an upper spandrel
                // between pier top nodes, a lower spandrel between pier bottom nodes, and a ring
                // beam when the wall has one. It relies on pVr, pVr1 and pVr2 from the pier loop
                // being complete.
                for (int j = 0; j < par.n_finestre; j++)
                {
                    // Upper spandrel in all four variants. Column 2 of the opening row is its
                    // height. It is marked sup = true, which the later searches and Link passes
                    // rely on.
                    Telaio_equivalente.Objects.Fasce spandrel = new Telaio_equivalente.Objects.Fasce();
                    Telaio_equivalente.Objects.Fasce_M spandrel_M = new Telaio_equivalente.Objects.Fasce_M();
                    Telaio_equivalente.Objects.Fasce_S_AVG spandrel_S_AVG = new Telaio_equivalente.Objects.Fasce_S_AVG();
                    Telaio_equivalente.Objects.Fasce_M_AVG spandrel_M_AVG = new Telaio_equivalente.Objects.Fasce_M_AVG();


                    spandrel.NameP = par.Name;
                    spandrel.NameF = "Spandrel_" + MainWindow.countfasce.ToString();
                    spandrel.Material = par.MatPar;
                    // Ends are the top midpoints of the two piers beside the opening. The offsets
                    // set further down move them out to the pier edges.
                    spandrel.Nodo1F = pVr[j];
                    spandrel.Nodo2F = pVr[j + 1];
                    spandrel.H = finestre[j, 2];
                    spandrel.B = par.S;
                    spandrel.Livelli = Liv;
                    spandrel.sup = true;
                    // The upper spandrel counts as rigid exactly when the wall has a ring beam. A
                    // lower spandrel of the storey above copies this flag when it finds this
                    // spandrel below it.
                    spandrel.RigidBeam = par.Cord;
                    spandrel_S_AVG.NameP = par.Name;
                    spandrel_S_AVG.NameF = "Spandrel_" + MainWindow.countfasce.ToString();
                    spandrel_S_AVG.Material = par.MatPar;
                    spandrel_S_AVG.Nodo1F = pVr[j];
                    spandrel_S_AVG.Nodo2F = pVr[j + 1];
                    spandrel_S_AVG.H = finestre[j, 2];
                    spandrel_S_AVG.B = par.S;
                    spandrel_S_AVG.Livelli = Liv;
                    spandrel_S_AVG.sup = true;
                    spandrel_S_AVG.RigidBeam = par.Cord;
                    // Any opening in a wall without a ring beam sets cap_split, and nothing in
                    // this method clears it afterwards.
                    if (!par.Cord)
                    {
                        Variables.cap_split = true;
                    }

                    spandrel_M.NameP = par.Name;
                    // The M copies are named from counttot, while the plain and S_AVG copies use
                    // countfasce. The two numberings run independently.
                    spandrel_M.NameF = Convert.ToString(counttot);
                    spandrel_M.Material = par.MatPar;
                    spandrel_M.ID_mat = par.ID_Mat;

                    // The _M spandrel axis sits at the pier top, less half the spandrel height,
                    // less the ring-beam depth. Example: top 6, height 0.6 and ctrave 0.3 give
                    // 5.4. Both ends use pVr[j].Z, which equals pVr[j+1].Z because every top node
                    // of a wall is at Liv.Quota.
                    Point3D pM16 = new Point3D(pVr[j].X, pVr[j].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    Point3D pM17 = new Point3D(pVr[j + 1].X, pVr[j + 1].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    MainWindow.RoundPoint(ref pM16, 6);
                    MainWindow.RoundPoint(ref pM17, 6);
                    spandrel_M.Nodo_sx_M = pM16;
                    spandrel_M.Nodo_dx_M = pM17;
                    spandrel_M.H = finestre[j, 2];
                    spandrel_M.B = par.S;
                    spandrel_M.Livelli = Liv;
                    spandrel_M.sup = true;

                    spandrel_M_AVG.NameP = par.Name;
                    spandrel_M_AVG.NameF = Convert.ToString(counttot);
                    spandrel_M_AVG.Material = par.MatPar;
                    spandrel_M_AVG.ID_mat = par.ID_Mat;

                    Point3D pM161 = new Point3D(pVr[j].X, pVr[j].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    Point3D pM171 = new Point3D(pVr[j + 1].X, pVr[j + 1].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    MainWindow.RoundPoint(ref pM161, 6);
                    MainWindow.RoundPoint(ref pM171, 6);
                    spandrel_M_AVG.Nodo_sx_M = pM161;
                    spandrel_M_AVG.Nodo_dx_M = pM171;
                    spandrel_M_AVG.H = finestre[j, 2];
                    spandrel_M_AVG.B = par.S;
                    spandrel_M_AVG.Livelli = Liv;
                    spandrel_M_AVG.sup = true;

                    // offset1 is half of pier j's vector, taking its midpoint to its far edge.
                    // offset2 is minus half of pier j+1's vector, taking its midpoint back to its
                    // near edge. Both drop by half the spandrel height. Example: pier vector (2,0)
                    // and height 0.6 give offset1 (1, 0, −0.3).
                    Point3D pM20 = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, -finestre[j, 2] / 2);
                    Point3D pM21 = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, -finestre[j, 2] / 2);

                    Point3D pM20A = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, - finestre[j, 2] / 2);
                    Point3D pM21A = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, - finestre[j, 2] / 2);
                    // The _M copies store the resulting edge points directly: pier midpoint plus
                    // half vector, at the same elevation as the axis nodes.
                    Point3D pM22 = new Point3D(pVr2[j].X / 2 + pVr[j].X, pVr2[j].Y / 2 + pVr[j].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    Point3D pM23 = new Point3D(-pVr2[j + 1].X / 2 + pVr[j + 1].X, -pVr2[j + 1].Y / 2 + pVr[j + 1].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);

                    Point3D pM22A = new Point3D(pVr2[j].X / 2 + pVr[j].X, pVr2[j].Y / 2 + pVr[j].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);
                    Point3D pM23A = new Point3D(-pVr2[j + 1].X / 2 + pVr[j + 1].X, -pVr2[j + 1].Y / 2 + pVr[j + 1].Y, pVr[j].Z - finestre[j, 2] / 2 - ctrave);

                    MainWindow.RoundPoint(ref pM20, 6);
                    MainWindow.RoundPoint(ref pM21, 6);
                    MainWindow.RoundPoint(ref pM20A, 6);
                    MainWindow.RoundPoint(ref pM21A, 6);
                    MainWindow.RoundPoint(ref pM22, 6);
                    MainWindow.RoundPoint(ref pM23, 6);
                    MainWindow.RoundPoint(ref pM22A, 6);
                    MainWindow.RoundPoint(ref pM23A, 6);

                    spandrel.offset1 = pM20;
                    spandrel.offset2 = pM21;
                    spandrel_S_AVG.offset1 = pM20A;
                    spandrel_S_AVG.offset2 = pM21A;
                    spandrel_M.Nodo1F_M = pM22;
                    spandrel_M.Nodo2F_M = pM23;
                    spandrel_M_AVG.Nodo1F_M = pM22A;
                    spandrel_M_AVG.Nodo2F_M = pM23A;

                    MainWindow.listafasce.Add(spandrel);
                    // Each variant counter advances once per upper spandrel, and once more below
                    // for the lower one.
                    MainWindow.countfasce++;
                    MainWindow.listafasce_M.Add(spandrel_M);
                    MainWindow.countfasce_M++;
                    MainWindow.listafasce_S_AVG.Add(spandrel_S_AVG);
                    MainWindow.countfasce_S_AVG++;
                    MainWindow.listafasce_M_AVG.Add(spandrel_M_AVG);
                    MainWindow.countfasce_M_AVG++;
                    // counttot moves past the number shared by the two M copies of the upper
                    // spandrel.
                    counttot++;


                    // Lower spandrel in all four variants. Column 3 of the opening row is its
                    // height, and it is marked sup = false.
                    Telaio_equivalente.Objects.Fasce spandrel_inf = new Telaio_equivalente.Objects.Fasce();
                    Telaio_equivalente.Objects.Fasce_M spandrel_inf_M = new Telaio_equivalente.Objects.Fasce_M();
                    Telaio_equivalente.Objects.Fasce_S_AVG spandrel_inf_S_AVG = new Telaio_equivalente.Objects.Fasce_S_AVG();
                    Telaio_equivalente.Objects.Fasce_M_AVG spandrel_inf_M_AVG = new Telaio_equivalente.Objects.Fasce_M_AVG();

                    // These flags record whether an upper spandrel of the storey below lies along
                    // this lower spandrel, and whether that spandrel is rigid.
                    bool rigid_sup = false;
                    bool rigid_sup_S_AVG = false;
                    bool exists_sup = false;
                    bool exists_sup_S_AVG = false;

                    // Scans the spandrels built so far for an upper spandrel whose level top
                    // elevation matches this level's base. It then asks doIntersect whether the
                    // segment between this opening's bottom pier nodes meets that spandrel's
                    // top-node segment. The first hit ends the scan.
                    foreach (Telaio_equivalente.Objects.Fasce spandrel_vincolante in MainWindow.listafasce)
                    {
                        if (spandrel_vincolante.sup)
                        {
                            // Example: Quota 6 and Altezza 3 give base 3, so only upper spandrels
                            // whose level has Quota within 0.001 of 3 are tested.
                            var quota_base = Liv.Quota - Liv.Altezza;
                            if (Math.Abs(spandrel_vincolante.Livelli.Quota - quota_base) < 0.001)
                            {
                                Point3D point1 = spandrel_vincolante.Nodo1F;
                                Point3D point2 = spandrel_vincolante.Nodo2F;
                                if (MainWindow.doIntersect(pVr1[j], pVr1[j + 1], point1, point2))
                                {
                                    rigid_sup = spandrel_vincolante.RigidBeam;
                                    exists_sup = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Repeats the search over the S_AVG list, whose entries were given the same
                    // nodes, level and RigidBeam as their plain counterparts.
                    foreach (Telaio_equivalente.Objects.Fasce_S_AVG spandrel_vincolante in MainWindow.listafasce_S_AVG)
                    {
                        if (spandrel_vincolante.sup)
                        {
                            var quota_base = Liv.Quota - Liv.Altezza;
                            if (Math.Abs(spandrel_vincolante.Livelli.Quota - quota_base) < 0.001)
                            {
                                Point3D point1 = spandrel_vincolante.Nodo1F;
                                Point3D point2 = spandrel_vincolante.Nodo2F;
                                if (MainWindow.doIntersect(pVr1[j], pVr1[j + 1], point1, point2))
                                {
                                    rigid_sup_S_AVG = spandrel_vincolante.RigidBeam;
                                    exists_sup_S_AVG = true;
                                    break;
                                }
                            }
                        }
                    }

                    // A lower spandrel resting on a non-rigid upper spandrel sets cap_split. When
                    // nothing is found below, cap_split is left as it is.
                    if (exists_sup && !rigid_sup)
                    {
                        Variables.cap_split = true;
                    }
                    if (exists_sup_S_AVG && !rigid_sup_S_AVG)
                    {
                        Variables.cap_split = true;
                    }

                    spandrel_inf.NameP = par.Name;
                    spandrel_inf.NameF = "Spandrel_" + MainWindow.countfasce.ToString();
                    spandrel_inf.Material = par.MatPar;
                    spandrel_inf.Nodo1F = pVr1[j];
                    spandrel_inf.Nodo2F = pVr1[j + 1];
                    spandrel_inf.H = finestre[j, 3];
                    spandrel_inf.B = par.S;
                    spandrel_inf.Livelli = Liv;
                    spandrel_inf.sup = false;
                    // The lower spandrel copies the rigidity of the spandrel found beneath it. If
                    // none was found, it stays false.
                    spandrel_inf.RigidBeam = rigid_sup;


                    spandrel_inf_S_AVG.NameP = par.Name;
                    spandrel_inf_S_AVG.NameF = "Spandrel_" + MainWindow.countfasce.ToString();
                    spandrel_inf_S_AVG.Material = par.MatPar;
                    spandrel_inf_S_AVG.Nodo1F = pVr1[j];
                    spandrel_inf_S_AVG.Nodo2F = pVr1[j + 1];
                    spandrel_inf_S_AVG.H = finestre[j, 3];
                    spandrel_inf_S_AVG.B = par.S;
                    spandrel_inf_S_AVG.Livelli = Liv;
                    spandrel_inf_S_AVG.sup = false;
                    spandrel_inf_S_AVG.RigidBeam = rigid_sup_S_AVG;


                    spandrel_inf_M.NameP = par.Name;
                    spandrel_inf_M.NameF = Convert.ToString(counttot);
                    spandrel_inf_M.Material = par.MatPar;
                    spandrel_inf_M.ID_mat = par.ID_Mat;
                    // The _M lower spandrel axis sits half its height above the pier bottom.
                    // Example: base 3 and height 1.0 give 3.5. Both ends use pVr1[j].Z, which is
                    // the same level base for every bottom node of the wall.
                    Point3D pM24 = new Point3D(pVr1[j].X, pVr1[j].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    Point3D pM25 = new Point3D(pVr1[j + 1].X, pVr1[j + 1].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    MainWindow.RoundPoint(ref pM24, 6);
                    MainWindow.RoundPoint(ref pM25, 6);
                    spandrel_inf_M.Nodo_sx_M = pM24;
                    spandrel_inf_M.Nodo_dx_M = pM25;
                    spandrel_inf_M.H = finestre[j, 3];
                    spandrel_inf_M.B = par.S;
                    spandrel_inf_M.Livelli = Liv;
                    spandrel_inf_M.sup = false;

                    spandrel_inf_M_AVG.NameP = par.Name;
                    spandrel_inf_M_AVG.NameF = Convert.ToString(counttot);
                    spandrel_inf_M_AVG.Material = par.MatPar;
                    spandrel_inf_M_AVG.ID_mat = par.ID_Mat;
                    Point3D pM241 = new Point3D(pVr1[j].X, pVr1[j].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    Point3D pM251 = new Point3D(pVr1[j + 1].X, pVr1[j + 1].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    MainWindow.RoundPoint(ref pM241, 6);
                    MainWindow.RoundPoint(ref pM251, 6);
                    spandrel_inf_M_AVG.Nodo_sx_M = pM241;
                    spandrel_inf_M_AVG.Nodo_dx_M = pM251;
                    spandrel_inf_M_AVG.H = finestre[j, 3];
                    spandrel_inf_M_AVG.B = par.S;
                    spandrel_inf_M_AVG.Livelli = Liv;
                    spandrel_inf_M_AVG.sup = false;



                    // Same edge offsets as the upper spandrel, but raised by half the lower
                    // spandrel height instead of lowered.
                    Point3D pM26 = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, finestre[j, 3] / 2);
                    Point3D pM27 = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, finestre[j, 3] / 2);
                    Point3D pM26A = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, finestre[j, 3] / 2);
                    Point3D pM27A = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, finestre[j, 3] / 2);
                    Point3D pM28 = new Point3D(pVr2[j].X / 2 + pVr1[j].X, pVr2[j].Y / 2 + pVr1[j].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    Point3D pM29 = new Point3D(-pVr2[j + 1].X / 2 + pVr1[j + 1].X, -pVr2[j + 1].Y / 2 + pVr1[j + 1].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    Point3D pM28A = new Point3D(pVr2[j].X / 2 + pVr1[j].X, pVr2[j].Y / 2 + pVr1[j].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    Point3D pM29A = new Point3D(-pVr2[j + 1].X / 2 + pVr1[j + 1].X, -pVr2[j + 1].Y / 2 + pVr1[j + 1].Y, pVr1[j].Z + finestre[j, 3] / 2);
                    MainWindow.RoundPoint(ref pM26, 6);
                    MainWindow.RoundPoint(ref pM27, 6);
                    MainWindow.RoundPoint(ref pM26A, 6);
                    MainWindow.RoundPoint(ref pM27A, 6);
                    MainWindow.RoundPoint(ref pM28, 6);
                    MainWindow.RoundPoint(ref pM29, 6);
                    MainWindow.RoundPoint(ref pM28A, 6);
                    MainWindow.RoundPoint(ref pM29A, 6);

                    spandrel_inf.offset1 = pM26;
                    spandrel_inf.offset2 = pM27;
                    spandrel_inf_S_AVG.offset1 = pM26A;
                    spandrel_inf_S_AVG.offset2 = pM27A;
                    spandrel_inf_M.Nodo1F_M = pM28;
                    spandrel_inf_M.Nodo2F_M = pM29;
                    spandrel_inf_M_AVG.Nodo1F_M = pM28A;
                    spandrel_inf_M_AVG.Nodo2F_M = pM29A;

                    MainWindow.listafasce.Add(spandrel_inf);
                    MainWindow.countfasce++;
                    MainWindow.listafasce_M.Add(spandrel_inf_M);
                    MainWindow.countfasce_M++;
                    MainWindow.listafasce_S_AVG.Add(spandrel_inf_S_AVG);
                    MainWindow.countfasce_S_AVG++;
                    MainWindow.listafasce_M_AVG.Add(spandrel_inf_M_AVG);
                    MainWindow.countfasce_M_AVG++;
                    // One counttot number for each M pair of the lower spandrel.
                    counttot++;
                    
                    // Ring beams exist only for walls with a ring beam, one per opening. They run
                    // between the same top pier nodes as the upper spandrel.
                    if (par.Cord)
                    {
                        Telaio_equivalente.Objects.Telaio_Cord cordolo = new Telaio_equivalente.Objects.Telaio_Cord();
                        Telaio_equivalente.Objects.Telaio_Cord_S_AVG cordoloS_AVG = new Telaio_equivalente.Objects.Telaio_Cord_S_AVG();
                        Telaio_equivalente.Objects.Telaio_Cord_M cordoloM = new Telaio_equivalente.Objects.Telaio_Cord_M();
                        Telaio_equivalente.Objects.Telaio_Cord_M_AVG cordoloM_AVG = new Telaio_equivalente.Objects.Telaio_Cord_M_AVG();

                        // Looks up the ID of the concrete material named by the ring-beam section.
                        // The first match wins, and idC stays 0 when no name matches.
                        int idC = 0;
                        foreach (Mat_cls cl in Definizione_Parametri.listcls)
                        {
                            if (cl.Name == sez_cordolo.MaterialeCls)
                            {
                                idC = cl.ID;
                                break;
                            }
                        }

                        cordolo.NameP = par.Name;
                        // The name is taken from countfasce after both spandrels of this opening
                        // have advanced it. countcordolo is counted but not used in the name.
                        cordolo.NameC = "Ring_beam_" + MainWindow.countfasce.ToString();
                        cordolo.NameCSection = sez_cordolo.Name;
                        cordolo.Nodo1C = pVr[j];
                        cordolo.Nodo2C = pVr[j + 1];
                        // The ring-beam ends are moved out to the pier edges, with no vertical
                        // shift, so the beam lies at the pier top level.
                        Point3D pM30 = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, 0);
                        Point3D pM31 = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, 0);
                        MainWindow.RoundPoint(ref pM30, 6);
                        MainWindow.RoundPoint(ref pM31, 6);
                        cordolo.offset1 = pM30;
                        cordolo.offset2 = pM31;

                        cordoloS_AVG.NameP = par.Name;
                        cordoloS_AVG.NameC = "Ring_beam_" + MainWindow.countfasce.ToString();
                        cordoloS_AVG.NameCSection = sez_cordolo.Name;
                        cordoloS_AVG.Nodo1C = pVr[j];
                        cordoloS_AVG.Nodo2C = pVr[j + 1];
                        Point3D pM30S_AVG = new Point3D(pVr2[j].X / 2, pVr2[j].Y / 2, 0);
                        Point3D pM31S_AVG = new Point3D(-pVr2[j + 1].X / 2, -pVr2[j + 1].Y / 2, 0);
                        MainWindow.RoundPoint(ref pM30S_AVG, 6);
                        MainWindow.RoundPoint(ref pM31S_AVG, 6);
                        cordoloS_AVG.offset1 = pM30S_AVG;
                        cordoloS_AVG.offset2 = pM31S_AVG;

                        cordoloM.NameP = par.Name;
                        cordoloM.NameC = Convert.ToString(counttot);
                        cordoloM.NameCSection = sez_cordolo.Name;
                        // The _M ring beam runs at mid-depth below the pier top. Example: top 6
                        // and ctrave 0.3 give 5.85. NodoC_sx_M and NodoC_dx_M are the pier
                        // midpoints, and Nodo1C_M and Nodo2C_M are the pier edges.
                        Point3D pM32 = new Point3D(pVr[j].X, pVr[j].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM33 = new Point3D(pVr[j + 1].X, pVr[j + 1].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM34 = new Point3D(pVr2[j].X / 2 + pVr[j].X, pVr2[j].Y / 2 + pVr[j].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM35 = new Point3D(-pVr2[j + 1].X / 2 + pVr[j + 1].X, -pVr2[j + 1].Y / 2 + pVr[j + 1].Y, pVr[j].Z - ctrave / 2);
                        MainWindow.RoundPoint(ref pM32, 6);
                        MainWindow.RoundPoint(ref pM33, 6);
                        MainWindow.RoundPoint(ref pM34, 6);
                        MainWindow.RoundPoint(ref pM35, 6);
                        cordoloM.NodoC_sx_M = pM32;
                        cordoloM.NodoC_dx_M = pM33;
                        cordoloM.Nodo1C_M = pM34;
                        cordoloM.Nodo2C_M = pM35;
                        cordoloM.ID_mat = idC;

                        cordoloM_AVG.NameP = par.Name;
                        cordoloM_AVG.NameC = Convert.ToString(counttot);
                        cordoloM_AVG.NameCSection = sez_cordolo.Name;
                        Point3D pM321 = new Point3D(pVr[j].X, pVr[j].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM331 = new Point3D(pVr[j + 1].X, pVr[j + 1].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM341 = new Point3D(pVr2[j].X / 2 + pVr[j].X, pVr2[j].Y / 2 + pVr[j].Y, pVr[j].Z - ctrave / 2);
                        Point3D pM351 = new Point3D(-pVr2[j + 1].X / 2 + pVr[j + 1].X, -pVr2[j + 1].Y / 2 + pVr[j + 1].Y, pVr[j].Z - ctrave / 2);

                        MainWindow.RoundPoint(ref pM321, 6);
                        MainWindow.RoundPoint(ref pM331, 6);
                        MainWindow.RoundPoint(ref pM341, 6);
                        MainWindow.RoundPoint(ref pM351, 6);
                        cordoloM_AVG.NodoC_sx_M = pM321;
                        cordoloM_AVG.NodoC_dx_M = pM331;
                        cordoloM_AVG.Nodo1C_M = pM341;
                        cordoloM_AVG.Nodo2C_M = pM351;
                        cordoloM_AVG.ID_mat = idC;

                        MainWindow.listacordoli.Add(cordolo);
                        MainWindow.countcordolo++;

                        MainWindow.listacordoli_S_AVG.Add(cordoloS_AVG);
                        MainWindow.countcordolo_S_AVG++;

                        MainWindow.listacordoli_M.Add(cordoloM);
                        MainWindow.countcordolo_M++;

                        MainWindow.listacordoli_M_AVG.Add(cordoloM_AVG);
                        MainWindow.countcordolo_M_AVG++;
                        // counttot advances only when a ring beam was added, so walls without ring
                        // beams use two numbers per opening instead of three.
                        counttot++;
                    }
                }
            }
            // Elastic-link pass for plain piers. Level j of listliv is matched by the name
            // "Level_" + (j+1), so only piers whose level names follow that pattern are linked.
            // Every unordered pair of piers on the level is tested once.
            for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
            {
                Telaio_equivalente.Objects.Livelli curr_liv = Definizione_Parametri.listliv[j];
                string curr_liv_name = "Level_" + (j + 1);
                var quota = curr_liv.Quota;

                // The pier count is taken once, because this pass only reads the list.
                int iend_maschi = MainWindow.listamaschi.Count;

                for (int k = 0; k < iend_maschi; k++)
                {
                    Telaio_equivalente.Objects.Maschi maschio_1 = MainWindow.listamaschi[k];
                    Point point1 = new Point();
                    Point point2 = new Point();
               
                    // Rebuilds the pier's top segment in plan: its top midpoint ± L/2 along angle
                    // AnglM, given in degrees. Example: L 2 at 90° gives a segment from (x, y+1)
                    // to (x, y−1).
                    double dx = 0.5 * maschio_1.L * Math.Cos(maschio_1.AnglM * Math.PI / 180);
                    double dy = 0.5 * maschio_1.L * Math.Sin(maschio_1.AnglM * Math.PI / 180);
                    point1.X = maschio_1.Nodo2M.X + dx;
                    point1.Y = maschio_1.Nodo2M.Y + dy;
                    point2.X = maschio_1.Nodo2M.X - dx;
                    point2.Y = maschio_1.Nodo2M.Y - dy;

                    // h starts at k+1, so each pair is tested once and a pier is never paired with
                    // itself.
                    for (int h = k + 1; h < iend_maschi; h++)
                    {
                        Telaio_equivalente.Objects.Maschi maschio_2 = MainWindow.listamaschi[h];
                        Point pointa = new Point();
                        Point pointb = new Point();

                        dx = 0.5 * maschio_2.L * Math.Cos(maschio_2.AnglM * Math.PI / 180);
                        dy = 0.5 * maschio_2.L * Math.Sin(maschio_2.AnglM * Math.PI / 180);
                        pointa.X = maschio_2.Nodo2M.X + dx;
                        pointa.Y = maschio_2.Nodo2M.Y + dy;
                        pointb.X = maschio_2.Nodo2M.X - dx;
                        pointb.Y = maschio_2.Nodo2M.Y - dy;


                        var app = false;
                        Point point, pointm, pointn, pointv;
                        // The starting value of 10 is always overwritten before use, since the
                        // distances are read only inside the app branch.
                        double dist1 = 10;
                        double dist2 = 10;
                        double dist3 = 10;
                        double dist4 = 10;
                        double tol = 0.001;
                        Point3D p1 = new Point3D();
                        Point3D p2 = new Point3D();
                        Point3D p = new Point3D();

                        // Both piers must carry the current level's name, and piers of other
                        // levels are skipped.
                        if (maschio_1.Livelli.Name == curr_liv_name && maschio_2.Livelli.Name == curr_liv_name)
                        {
                            app = true;
                        }

                        

                        if (app)
                        {
                            bool cond = false;

                            // Four end-to-segment distances. Any below 0.001 means an end of one
                            // pier's top segment touches the other pier, as at an L, T or
                            // end-to-end junction. The out point is the nearest point on that
                            // segment.
                            dist1 = MainWindow.FindDistanceToSegment(point1, pointa, pointb, out point);
                            dist2 = MainWindow.FindDistanceToSegment(point2, pointa, pointb, out pointm);
                            dist3 = MainWindow.FindDistanceToSegment(pointa, point1, point2, out pointn);
                            dist4 = MainWindow.FindDistanceToSegment(pointb, point1, point2, out pointv);

                            p1 = maschio_1.Nodo2M;
                            p2 = maschio_2.Nodo2M;


                            // When several distances pass the test, each later check overwrites p.
                            // The junction point is therefore the nearest point of the last
                            // passing check.
                            if (dist1 < tol)
                            {
                                cond = true;
                                p.X = point.X;
                                p.Y = point.Y;
                            }
                            if (dist2 < tol)
                            {
                                cond = true;
                                p.X = pointm.X;
                                p.Y = pointm.Y;
                            }
                            if (dist3 < tol)
                            {
                                cond = true;
                                p.X = pointn.X;
                                p.Y = pointn.Y;
                            }
                            if (dist4 < tol)
                            {
                                cond = true;
                                p.X = pointv.X;
                                p.Y = pointv.Y;
                            }
                            if (cond)
                            {
                                // Point3D is a value type, so p1 and p2 are copies. Setting their
                                // Z to the level Quota does not move the piers' own nodes.
                                p1.Z = quota;
                                p2.Z = quota;
                                p.Z = quota;
                                // A link joins each pier's top midpoint to the junction point,
                                // unless CheckNodeCoincidence reports that the two coincide.
                                // Example: two collinear 2 m piers meeting end to end give two
                                // links, each 1 m long in plan.
                                if (!MainWindow.CheckNodeCoincidence(p, p1))
                                {
                                    ElasticLink el = new ElasticLink();
                                    el.Node1 = p1;
                                    el.Node2 = p;
                                    el.Livelli = curr_liv;
                                    el.Name = "Elastic" + Convert.ToString(MainWindow.countelastic);
                                    MainWindow.listaElastic.Add(el);
                                    MainWindow.countelastic++;
                                }
                                if (!MainWindow.CheckNodeCoincidence(p, p2))
                                {
                                    ElasticLink el = new ElasticLink();
                                    el.Node1 = p2;
                                    el.Node2 = p;
                                    el.Livelli = curr_liv;
                                    el.Name = "Elastic" + Convert.ToString(MainWindow.countelastic);
                                    MainWindow.listaElastic.Add(el);
                                    MainWindow.countelastic++;
                                }
                            }
                        }
                    }
                }
            }
            // Link_M pass. Each _M pier on "Level_" + (j+2) is tested against walls on "Level_" +
            // (j+1). A wall qualifies when the pier's bottom midpoint lies within half the wall's
            // thickness of the wall's axis in plan.
            foreach (Maschi_M maschio_M in MainWindow.listamaschi_M)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (maschio_M.Livelli.Name == "Level_" + (j + 2).ToString())
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            Point pinf = new Point(maschio_M.Nodo_inf_M.X, maschio_M.Nodo_inf_M.Y);
                            var check = MainWindow.FindDistanceToSegment(pinf, muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                // distcheck starts at 1000 and falls to the best match among the
                                // lower wall's piers. If none of them is in the list, Nodo_2 keeps
                                // its default value.
                                double distcheck = 1000;
                                Link_M lm = new Link_M();
                                lm.NameL = Convert.ToString(counttot);
                                Point3D nodo_1 = new Point3D(maschio_M.Nodo_inf_M.X, maschio_M.Nodo_inf_M.Y, maschio_M.Nodo_inf_M.Z);
                                MainWindow.RoundPoint(ref nodo_1, 6);
                                lm.Nodo_1 = nodo_1;
                                foreach (Maschi_M macc in MainWindow.listamaschi_M)
                                {
                                    if (macc.NameP == name)
                                    {
                                        // reldist compares the distance to the candidate pier's
                                        // bottom midpoint with half its length, so it is zero when
                                        // this pier's point lies at distance L/2 from that
                                        // midpoint. Example: candidate L 2 at (0,0) and point
                                        // (1,0) give |1 − 1| = 0.
                                        var small_offx = pinf.X - macc.Nodo_inf_M.X;
                                        var small_offy = pinf.Y - macc.Nodo_inf_M.Y;
                                        var reldist = Math.Abs(Math.Sqrt(small_offx * small_offx + small_offy * small_offy) - macc.L / 2);
                                        if (distcheck > reldist)
                                        {
                                            distcheck = reldist;
                                            // The link goes from this pier's bottom node to the
                                            // chosen pier's top node, joining the two storeys.
                                            lm.Nodo_2 = macc.Nodo_sup_M;
                                        }
                                    }
                                }
                                // The link is kept only if its ends differ in some coordinate at 4
                                // decimals, and counttot advances only for kept links.
                                if (Math.Round(lm.Nodo_1.X, 4) != Math.Round(lm.Nodo_2.X, 4) ||
                                    Math.Round(lm.Nodo_1.Y, 4) != Math.Round(lm.Nodo_2.Y, 4) ||
                                    Math.Round(lm.Nodo_1.Z, 4) != Math.Round(lm.Nodo_2.Z, 4))
                                {
                                    MainWindow.listalink_M.Add(lm);
                                    counttot++;
                                }
                            }
                        }
                    }
                }
            }
            // Same pass for M_AVG piers. Here reldist is rounded to 6 decimals before the
            // comparison, and Nodo_1 is stored without rounding.
            foreach (Maschi_M_AVG maschio_M in MainWindow.listamaschi_M_AVG)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (maschio_M.Livelli.Name == "Level_" + (j + 2).ToString())
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            Point pinf = new Point(maschio_M.Nodo_inf_M.X, maschio_M.Nodo_inf_M.Y);
                            var check = MainWindow.FindDistanceToSegment(pinf, muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                double distcheck = 1000;
                                Link_M_AVG lm_AVG = new Link_M_AVG();
                                lm_AVG.NameL = Convert.ToString(counttot);
                                lm_AVG.Nodo_1 = new Point3D(maschio_M.Nodo_inf_M.X, maschio_M.Nodo_inf_M.Y, maschio_M.Nodo_inf_M.Z);
                                foreach (Maschi_M_AVG macc in MainWindow.listamaschi_M_AVG)
                                {
                                    if (macc.NameP == name)
                                    {
                                        var small_offx = pinf.X - macc.Nodo_inf_M.X;
                                        var small_offy = pinf.Y - macc.Nodo_inf_M.Y;
                                        var reldist = Math.Abs(Math.Sqrt(small_offx * small_offx + small_offy * small_offy) - macc.L / 2);
                                        reldist = Math.Round(reldist, 6);
                                        if (distcheck > reldist)
                                        {
                                            distcheck = reldist;
                                            lm_AVG.Nodo_2 = macc.Nodo_sup_M;
                                        }
                                    }
                                }
                                if (Math.Round(lm_AVG.Nodo_1.X, 4) != Math.Round(lm_AVG.Nodo_2.X, 4) ||
                                    Math.Round(lm_AVG.Nodo_1.Y, 4) != Math.Round(lm_AVG.Nodo_2.Y, 4) ||
                                    Math.Round(lm_AVG.Nodo_1.Z, 4) != Math.Round(lm_AVG.Nodo_2.Z, 4))
                                {
                                    MainWindow.listalink_M_AVG.Add(lm_AVG);
                                    counttot++;
                                }
                            }
                        }
                    }
                }
            }
            // Link flags for plain lower spandrels on "Level_" + (j+2) whose plan centre lies
            // within half the thickness of a wall on "Level_" + (j+1). Such a spandrel is first
            // marked Link = true.
            foreach (Fasce fasciam in MainWindow.listafasce)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fasciam.Livelli.Name == "Level_" + (j + 2).ToString() && !fasciam.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            // (Nodo1F + offset1 + Nodo2F + offset2)/2 is the midpoint between the
                            // two edge points, so it is the spandrel's plan centre.
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fasciam.Nodo1F.X + fasciam.Nodo2F.X + fasciam.offset1.X + fasciam.offset2.X) / 2,
                                (fasciam.Nodo1F.Y + fasciam.Nodo2F.Y + fasciam.offset1.Y + fasciam.offset2.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fasciam.Link = true;
                                // l1 is the plan length between the spandrel's two edge points.
                                var l1 = Math.Sqrt(Math.Pow(fasciam.Nodo1F.X - fasciam.Nodo2F.X + fasciam.offset1.X - fasciam.offset2.X, 2)
                                    + Math.Pow(fasciam.Nodo1F.Y - fasciam.Nodo2F.Y + fasciam.offset1.Y - fasciam.offset2.Y, 2));
                                // Only upper spandrels of the wall found below are compared with
                                // this lower spandrel.
                                foreach (Fasce fascia in MainWindow.listafasce)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F.X - fascia.Nodo2F.X + fascia.offset1.X - fascia.offset2.X, 2)
                                            + Math.Pow(fascia.Nodo1F.Y - fascia.Nodo2F.Y + fascia.offset1.Y - fascia.offset2.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F.X + fascia.Nodo2F.X + fascia.offset1.X + fascia.offset2.X) / 2 - (fasciam.Nodo1F.X + fasciam.Nodo2F.X + fasciam.offset1.X + fasciam.offset2.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F.Y + fascia.Nodo2F.Y + fascia.offset1.Y + fascia.offset2.Y) / 2 - (fasciam.Nodo1F.Y + fasciam.Nodo2F.Y + fasciam.offset1.Y + fasciam.offset2.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            // When the plan centres are closer than half the sum
                                            // of the two lengths, the spandrels overlap along the
                                            // wall and both lose Link. Example: lengths 2 and 2
                                            // with centres 1.5 apart clear both, while centres 2
                                            // apart leave Link true.
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fasciam.Link = false;
                                                // continue only moves on to the next candidate, so
                                                // one lower spandrel can clear several upper ones.
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Mirror pass for upper spandrels on "Level_" + (j+1) over walls on "Level_" + (j+2).
            // It sets Link = true, then clears it against overlapping lower spandrels of that
            // wall. An upper spandrel cleared by the pass above becomes true again here and is
            // cleared again by the same overlap test.
            foreach (Fasce fascm in MainWindow.listafasce)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fascm.Livelli.Name == "Level_" + (j + 1).ToString() && fascm.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fascm.Nodo1F.X + fascm.Nodo2F.X + fascm.offset1.X + fascm.offset2.X) / 2,
                                (fascm.Nodo1F.Y + fascm.Nodo2F.Y + fascm.offset1.Y + fascm.offset2.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 2).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fascm.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fascm.Nodo1F.X - fascm.Nodo2F.X + fascm.offset1.X - fascm.offset2.X, 2)
                                    + Math.Pow(fascm.Nodo1F.Y - fascm.Nodo2F.Y + fascm.offset1.Y - fascm.offset2.Y, 2));
                                foreach (Fasce fascia in MainWindow.listafasce)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (!fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F.X - fascia.Nodo2F.X + fascia.offset1.X - fascia.offset2.X, 2)
                                            + Math.Pow(fascia.Nodo1F.Y - fascia.Nodo2F.Y + fascia.offset1.Y - fascia.offset2.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F.X + fascia.Nodo2F.X + fascia.offset1.X + fascia.offset2.X) / 2 - (fascm.Nodo1F.X + fascm.Nodo2F.X + fascm.offset1.X + fascm.offset2.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F.Y + fascia.Nodo2F.Y + fascia.offset1.Y + fascia.offset2.Y) / 2 - (fascm.Nodo1F.Y + fascm.Nodo2F.Y + fascm.offset1.Y + fascm.offset2.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fascm.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Same lower-to-upper Link pass over the S_AVG spandrels, which use the same
            // edge-point centre and lengths.
            foreach (Fasce_S_AVG fasciam in MainWindow.listafasce_S_AVG)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fasciam.Livelli.Name == "Level_" + (j + 2).ToString() && !fasciam.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fasciam.Nodo1F.X + fasciam.Nodo2F.X + fasciam.offset1.X + fasciam.offset2.X) / 2,
                                (fasciam.Nodo1F.Y + fasciam.Nodo2F.Y + fasciam.offset1.Y + fasciam.offset2.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fasciam.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fasciam.Nodo1F.X - fasciam.Nodo2F.X + fasciam.offset1.X - fasciam.offset2.X, 2)
                                    + Math.Pow(fasciam.Nodo1F.Y - fasciam.Nodo2F.Y + fasciam.offset1.Y - fasciam.offset2.Y, 2));
                                foreach (Fasce_S_AVG fascia in MainWindow.listafasce_S_AVG)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F.X - fascia.Nodo2F.X + fascia.offset1.X - fascia.offset2.X, 2)
                                            + Math.Pow(fascia.Nodo1F.Y - fascia.Nodo2F.Y + fascia.offset1.Y - fascia.offset2.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F.X + fascia.Nodo2F.X + fascia.offset1.X + fascia.offset2.X) / 2 - (fasciam.Nodo1F.X + fasciam.Nodo2F.X + fasciam.offset1.X + fasciam.offset2.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F.Y + fascia.Nodo2F.Y + fascia.offset1.Y + fascia.offset2.Y) / 2 - (fasciam.Nodo1F.Y + fasciam.Nodo2F.Y + fasciam.offset1.Y + fasciam.offset2.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fasciam.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Same upper-to-lower Link pass over the S_AVG spandrels.
            foreach (Fasce_S_AVG fascm in MainWindow.listafasce_S_AVG)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fascm.Livelli.Name == "Level_" + (j + 1).ToString() && fascm.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fascm.Nodo1F.X + fascm.Nodo2F.X + fascm.offset1.X + fascm.offset2.X) / 2,
                                (fascm.Nodo1F.Y + fascm.Nodo2F.Y + fascm.offset1.Y + fascm.offset2.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 2).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fascm.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fascm.Nodo1F.X - fascm.Nodo2F.X + fascm.offset1.X - fascm.offset2.X, 2)
                                    + Math.Pow(fascm.Nodo1F.Y - fascm.Nodo2F.Y + fascm.offset1.Y - fascm.offset2.Y, 2));
                                foreach (Fasce_S_AVG fascia in MainWindow.listafasce_S_AVG)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (!fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F.X - fascia.Nodo2F.X + fascia.offset1.X - fascia.offset2.X, 2)
                                            + Math.Pow(fascia.Nodo1F.Y - fascia.Nodo2F.Y + fascia.offset1.Y - fascia.offset2.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F.X + fascia.Nodo2F.X + fascia.offset1.X + fascia.offset2.X) / 2 - (fascm.Nodo1F.X + fascm.Nodo2F.X + fascm.offset1.X + fascm.offset2.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F.Y + fascia.Nodo2F.Y + fascia.offset1.Y + fascia.offset2.Y) / 2 - (fascm.Nodo1F.Y + fascm.Nodo2F.Y + fascm.offset1.Y + fascm.offset2.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fascm.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Elastic-link pass for S_AVG piers, built the same way as the plain pass. Its links
            // are numbered by countelastic_S_AVG, which starts again at 1.
            for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
            {
                Telaio_equivalente.Objects.Livelli curr_liv = Definizione_Parametri.listliv[j];
                string curr_liv_name = "Level_" + (j + 1);
                var quota = curr_liv.Quota;

                int iend_maschi = MainWindow.listamaschi_S_AVG.Count;

                for (int k = 0; k < iend_maschi; k++)
                {
                    Telaio_equivalente.Objects.Maschi_S_AVG maschio_1 = MainWindow.listamaschi_S_AVG[k];
                    Point point1 = new Point();
                    Point point2 = new Point();

                    double dx = 0.5 * maschio_1.L * Math.Cos(maschio_1.AnglM * Math.PI / 180);
                    double dy = 0.5 * maschio_1.L * Math.Sin(maschio_1.AnglM * Math.PI / 180);
                    point1.X = maschio_1.Nodo2M.X + dx;
                    point1.Y = maschio_1.Nodo2M.Y + dy;
                    point2.X = maschio_1.Nodo2M.X - dx;
                    point2.Y = maschio_1.Nodo2M.Y - dy;

                    for (int h = k + 1; h < iend_maschi; h++)
                    {
                        Telaio_equivalente.Objects.Maschi_S_AVG maschio_2 = MainWindow.listamaschi_S_AVG[h];
                        Point pointa = new Point();
                        Point pointb = new Point();

                        dx = 0.5 * maschio_2.L * Math.Cos(maschio_2.AnglM * Math.PI / 180);
                        dy = 0.5 * maschio_2.L * Math.Sin(maschio_2.AnglM * Math.PI / 180);
                        pointa.X = maschio_2.Nodo2M.X + dx;
                        pointa.Y = maschio_2.Nodo2M.Y + dy;
                        pointb.X = maschio_2.Nodo2M.X - dx;
                        pointb.Y = maschio_2.Nodo2M.Y - dy;

                        var app = false;
                        Point point, pointm, pointn, pointv;
                        double tol = 0.001;
                        Point3D p1 = new Point3D();
                        Point3D p2 = new Point3D();
                        Point3D p = new Point3D();

                        if (maschio_1.Livelli.Name == curr_liv_name && maschio_2.Livelli.Name == curr_liv_name)
                        {
                            app = true;
                        }

                        if (app)
                        {
                            bool cond = false;

                            double dist1 = MainWindow.FindDistanceToSegment(point1, pointa, pointb, out point);
                            double dist2 = MainWindow.FindDistanceToSegment(point2, pointa, pointb, out pointm);
                            double dist3 = MainWindow.FindDistanceToSegment(pointa, point1, point2, out pointn);
                            double dist4 = MainWindow.FindDistanceToSegment(pointb, point1, point2, out pointv);

                            p1 = maschio_1.Nodo2M;
                            p2 = maschio_2.Nodo2M;

                            if (dist1 < tol)
                            {
                                cond = true;
                                p.X = point.X;
                                p.Y = point.Y;
                            }
                            if (dist2 < tol)
                            {
                                cond = true;
                                p.X = pointm.X;
                                p.Y = pointm.Y;
                            }
                            if (dist3 < tol)
                            {
                                cond = true;
                                p.X = pointn.X;
                                p.Y = pointn.Y;
                            }
                            if (dist4 < tol)
                            {
                                cond = true;
                                p.X = pointv.X;
                                p.Y = pointv.Y;
                            }
                            if (cond)
                            {
                                p1.Z = quota;
                                p2.Z = quota;
                                p.Z = quota;
                                if (!MainWindow.CheckNodeCoincidence(p, p1))
                                {
                                    ElasticLink_S_AVG el = new ElasticLink_S_AVG();
                                    el.Node1 = p1;
                                    el.Node2 = p;
                                    el.Livelli = curr_liv;
                                    el.Name = "Elastic" + Convert.ToString(MainWindow.countelastic_S_AVG);
                                    MainWindow.listaElastic_S_AVG.Add(el);
                                    MainWindow.countelastic_S_AVG++;
                                }
                                if (!MainWindow.CheckNodeCoincidence(p, p2))
                                {
                                    ElasticLink_S_AVG el = new ElasticLink_S_AVG();
                                    el.Node1 = p2;
                                    el.Node2 = p;
                                    el.Livelli = curr_liv;
                                    el.Name = "Elastic" + Convert.ToString(MainWindow.countelastic_S_AVG);
                                    MainWindow.listaElastic_S_AVG.Add(el);
                                    MainWindow.countelastic_S_AVG++;
                                }
                            }
                        }
                    }
                }
            }

            // Link pass for _M lower spandrels. Nodo1F_M and Nodo2F_M already hold the edge
            // points, so the centre and length come from them alone, with no offsets.
            foreach (Fasce_M fasciam in MainWindow.listafasce_M)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fasciam.Livelli.Name == "Level_" + (j + 2).ToString() && !fasciam.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fasciam.Nodo1F_M.X + fasciam.Nodo2F_M.X) / 2,
                                (fasciam.Nodo1F_M.Y + fasciam.Nodo2F_M.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fasciam.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fasciam.Nodo1F_M.X - fasciam.Nodo2F_M.X, 2)
                                    + Math.Pow(fasciam.Nodo1F_M.Y - fasciam.Nodo2F_M.Y, 2));
                                foreach (Fasce_M fascia in MainWindow.listafasce_M)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F_M.X - fascia.Nodo2F_M.X, 2)
                                            + Math.Pow(fascia.Nodo1F_M.Y - fascia.Nodo2F_M.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F_M.X + fascia.Nodo2F_M.X) / 2 - (fasciam.Nodo1F_M.X + fasciam.Nodo2F_M.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F_M.Y + fascia.Nodo2F_M.Y) / 2 - (fasciam.Nodo1F_M.Y + fasciam.Nodo2F_M.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fasciam.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Mirror pass for _M upper spandrels over walls of the storey above.
            foreach (Fasce_M fascm in MainWindow.listafasce_M)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fascm.Livelli.Name == "Level_" + (j + 1).ToString() && fascm.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fascm.Nodo1F_M.X + fascm.Nodo2F_M.X) / 2,
                                (fascm.Nodo1F_M.Y + fascm.Nodo2F_M.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 2).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fascm.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fascm.Nodo1F_M.X - fascm.Nodo2F_M.X, 2)
                                    + Math.Pow(fascm.Nodo1F_M.Y - fascm.Nodo2F_M.Y, 2));
                                foreach (Fasce_M fascia in MainWindow.listafasce_M)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (!fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F_M.X - fascia.Nodo2F_M.X, 2)
                                            + Math.Pow(fascia.Nodo1F_M.Y - fascia.Nodo2F_M.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F_M.X + fascia.Nodo2F_M.X) / 2 - (fascm.Nodo1F_M.X + fascm.Nodo2F_M.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F_M.Y + fascia.Nodo2F_M.Y) / 2 - (fascm.Nodo1F_M.Y + fascm.Nodo2F_M.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fascm.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }



            // Same lower-to-upper Link pass over the M_AVG spandrels, using their stored edge
            // nodes.
            foreach (Fasce_M_AVG fasciam in MainWindow.listafasce_M_AVG)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fasciam.Livelli.Name == "Level_" + (j + 2).ToString() && !fasciam.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fasciam.Nodo1F_M.X + fasciam.Nodo2F_M.X) / 2,
                                (fasciam.Nodo1F_M.Y + fasciam.Nodo2F_M.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 1).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fasciam.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fasciam.Nodo1F_M.X - fasciam.Nodo2F_M.X, 2)
                                    + Math.Pow(fasciam.Nodo1F_M.Y - fasciam.Nodo2F_M.Y, 2));
                                foreach (Fasce_M_AVG fascia in MainWindow.listafasce_M_AVG)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F_M.X - fascia.Nodo2F_M.X, 2)
                                            + Math.Pow(fascia.Nodo1F_M.Y - fascia.Nodo2F_M.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F_M.X + fascia.Nodo2F_M.X) / 2 - (fasciam.Nodo1F_M.X + fasciam.Nodo2F_M.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F_M.Y + fascia.Nodo2F_M.Y) / 2 - (fasciam.Nodo1F_M.Y + fasciam.Nodo2F_M.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fasciam.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Same upper-to-lower Link pass over the M_AVG spandrels. It is the last pass, after
            // which every spandrel list has its Link flags set.
            foreach (Fasce_M_AVG fascm in MainWindow.listafasce_M_AVG)
            {
                for (int j = 0; j < Definizione_Parametri.listliv.Count(); j++)
                {
                    if (fascm.Livelli.Name == "Level_" + (j + 1).ToString() && fascm.sup)
                    {
                        foreach (Pareti muro in MainWindow.listapareti)
                        {
                            var check = MainWindow.FindDistanceToSegment(new Point(
                                (fascm.Nodo1F_M.X + fascm.Nodo2F_M.X) / 2,
                                (fascm.Nodo1F_M.Y + fascm.Nodo2F_M.Y) / 2),
                                muro.Nodo1, muro.Nodo2, out Point point) < muro.S / 2
                                && muro.Livello == "Level_" + (j + 2).ToString();
                            if (check)
                            {
                                string name = muro.Name;
                                fascm.Link = true;
                                var l1 = Math.Sqrt(Math.Pow(fascm.Nodo1F_M.X - fascm.Nodo2F_M.X, 2)
                                    + Math.Pow(fascm.Nodo1F_M.Y - fascm.Nodo2F_M.Y, 2));
                                foreach (Fasce_M_AVG fascia in MainWindow.listafasce_M_AVG)
                                {
                                    if (fascia.NameP == name)
                                    {
                                        if (!fascia.sup)
                                        {
                                            var l2 = Math.Sqrt(Math.Pow(fascia.Nodo1F_M.X - fascia.Nodo2F_M.X, 2)
                                            + Math.Pow(fascia.Nodo1F_M.Y - fascia.Nodo2F_M.Y, 2));
                                            var disttopcentr = Math.Sqrt(Math.Pow((fascia.Nodo1F_M.X + fascia.Nodo2F_M.X) / 2 - (fascm.Nodo1F_M.X + fascm.Nodo2F_M.X) / 2, 2)
                                        + Math.Pow((fascia.Nodo1F_M.Y + fascia.Nodo2F_M.Y) / 2 - (fascm.Nodo1F_M.Y + fascm.Nodo2F_M.Y) / 2, 2));
                                            disttopcentr = Math.Round(disttopcentr, 6);
                                            var maxdist = Math.Round(((l1 / 2) + (l2 / 2)), 6);
                                            if (disttopcentr < maxdist)
                                            {
                                                fascia.Link = false;
                                                fascm.Link = false;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
