/*
 * Turns floor loads into line loads on walls, then into nodal forces and floor groupings, working
 * entirely on static lists of MainWindow. test_bordo and test_bordo_M run the same steps: they
 * clear listafloorpar and, for each floor, find the polygon edges lying on the line of a wall at
 * the same level. Each match stores one FloorLoadPar with its span along the wall and a load per
 * unit length. assegnocarico must run afterwards: it reads listafloorpar, adds each piece to node
 * Fz values in four node lists, then rebuilds listaconstraints and listaconstraints_M from the
 * nodes' floor names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente.Utility
{
    class Test_bordo
    {
        public void test_bordo()
        {
            // Kept outside the floor loop but reassigned at each floor's first edge, so every
            // floor measures its edges against its own load direction.
            double dir_carico = 0;

            // Each run rebuilds the partial loads from scratch, so entries from an earlier run, or
            // from test_bordo_M, are dropped.
            MainWindow.listafloorpar.Clear();

            foreach (Objects.FloorLoad Floor in MainWindow.listafloor)
            {
                // Per floor: the sum of Peso over this floor's matched edges, used as the
                // denominator of each edge's share at the end.
                double peso_tot = 0;
                double seno;

                // Indices in listafloorpar of the entries made for this floor, so the last pass
                // sets qZ only on them.
                List<int> num_ind = new List<int>();

                //dati per area floorload
                double area = 0;
                

                // Shoelace sum over consecutive node pairs; the loop bound keeps i + 1 in range.
                for (int i = 0; i < Floor.List_node.Count - 1; i++)
                {
                    if(i<Floor.List_node.Count)
                        area = area + Floor.List_node[i].X * Floor.List_node[i + 1].Y - Floor.List_node[i].Y * Floor.List_node[i + 1].X;
                else
                        area = area + Floor.List_node[i].X * Floor.List_node[0].Y - Floor.List_node[i].Y * Floor.List_node[0].X;
                }

                area = area / 2;
                // area becomes the floor's total load, plan area times G1·PsiG1 + G2·PsiG2 +
                // Q·PsiQ, and it is made positive only after the product, so node winding does not
                // matter. Example: 20 m² with G1 = 3, PsiG1 = 1, G2 = 2, PsiG2 = 1, Q = 2, PsiQ =
                // 0.3 gives 20 × 5.6 = 112.
                area = area * (Floor.G1*Floor.PsiG1+Floor.G2*Floor.PsiG2+Floor.Q*Floor.PsiQ);
                area = Math.Abs(area);

                // Each pass takes the edge from node i to node i + 1 and tests it against every
                // wall.
                for (int i = 0; i < Floor.List_node.Count - 1; i++)
                {
                    Point P1 = new Point();
                    Point P2 = new Point();
                    P1.X = Floor.List_node[i].X;
                    P1.Y = Floor.List_node[i].Y;
                    P2.X = Floor.List_node[i + 1].X;
                    P2.Y = Floor.List_node[i + 1].Y;

                    //se è il primo punto del pavimento trovo la direzione di carico
                    if (i == 0)
                    {
                        // The edge angle, signed by its Y step.
                        double ang = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);
                        // The load direction is the first edge's angle plus Floor.Dir degrees.
                        dir_carico = ang + (Floor.Dir * Math.PI / 180) ;     // rad
                        // seno is |sin| of the angle between the load direction and the edge,
                        // rounded to 4 places. It is 1 for edges across the load direction and 0
                        // for edges along it.
                        seno = Math.Round(Math.Sin(dir_carico - ang), 4);
                        if (seno < 0) seno = -seno;
                    }
                    else
                    {
                        // Later edges reuse dir_carico from the first edge. With a first edge at 0
                        // rad and Dir = 90, an edge at π/2 gets seno 0 and bears nothing, while an
                        // edge at π gets |sin(−π/2)| = 1.
                        double ang = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);
                        seno = Math.Round(Math.Sin(dir_carico - ang), 4);
                        if (seno < 0) seno = -seno;
                    }

                    // One floor edge can match several walls; each match makes its own entry and
                    // adds its Peso to peso_tot.
                    foreach (Objects.Pareti p in MainWindow.listapareti)
                    {
                        Point P3 = p.Nodo1;
                        Point P4 = p.Nodo2;
                        //solo se sono paralleli possibile intersezione
                        if (Define_snap.findparal(P3, P4, P1, P2) & Floor.Livello == p.Livello)
                        {
                            double dist;
                            Point closest;
                            // Returns the squared distance from P1 to the infinite line through
                            // the wall; since the edge is already parallel, P1 on that line puts
                            // the whole edge on it.
                            dist = Define_snap.FindDistanceToLine(P1, P3, P4, out closest);

                            // The tolerance applies to the squared distance, so P1 may sit up to
                            // about 1e-5 units off the wall line and still match; the edge need
                            // not overlap the wall, which only the clamping below restricts.
                            if (dist <= 0.0000000001 & dist >= -0.0000000001)
                            {
                                Objects.FloorLoadPar fzpar = new Objects.FloorLoadPar();
                                fzpar.NameP = p.Name;
                                // delta_parete is the wall's plan length, the divisor that turns
                                // the dot products below into distances along the wall.
                                double delta_parete = Math.Sqrt((p.Nodo2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (p.Nodo2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y));
                                // Delta1 and Delta2 are the positions of the two edge ends along
                                // the wall from its Nodo1, negative before Nodo1, which places the
                                // edge span along the wall.
                                fzpar.Delta1 = ((P1.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (P1.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y)) / delta_parete;
                                fzpar.Delta2 = ((P2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (P2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y)) / delta_parete;

                                //devo scambiare piu vicino e piu lontano se necessario
                                if (fzpar.Delta1 > fzpar.Delta2)
                                {
                                    // The swap keeps Delta1 ≤ Delta2 whatever the edge's direction
                                    // relative to the wall, so the span lengths used for Peso and
                                    // qZ are not negative.
                                    double dist_1 = fzpar.Delta1;
                                    fzpar.Delta1 = fzpar.Delta2;
                                    fzpar.Delta2 = dist_1;
                                }

                                fzpar.NameFL = Floor.Name;
                                // The weight is edge length times seno, taken before the clamping
                                // below, so an edge longer than the wall still weighs its full
                                // length.
                                fzpar.Peso = Math.Sqrt((fzpar.Delta2 - fzpar.Delta1) * (fzpar.Delta2 - fzpar.Delta1)) * seno;
                                peso_tot = peso_tot + fzpar.Peso;

                                // The span is clamped to [0, delta_parete]. For a 5 m wall and an
                                // edge from −1 to 3, Peso uses 4 × seno while the stored span
                                // becomes 0 to 3.
                                if (fzpar.Delta1 < 0)
                                {
                                    fzpar.Delta1 = 0;
                                }
                                if(fzpar.Delta1 > delta_parete)
                                {
                                    fzpar.Delta1 = delta_parete;
                                }
                                if (fzpar.Delta2 < 0)
                                {
                                    fzpar.Delta2 = 0;
                                }
                                if (fzpar.Delta2 > delta_parete)
                                {
                                    fzpar.Delta2 = delta_parete;
                                }
                                // Each entry copies the floor's Constraint, which assegnocarico
                                // later passes on to the nodes it loads.
                                fzpar.Constraint = Floor.Constraint;
                                MainWindow.listafloorpar.Add(fzpar);
                                // Stores the new entry's position; listafloorpar only grows during
                                // the run, so the index stays valid for the pass below.
                                num_ind.Add(MainWindow.listafloorpar.IndexOf(fzpar));
                            }
                        }
                    }
                }

                foreach (int index in num_ind)
                {
                    // qZ is the edge's share of the floor's total load spread over its clamped
                    // span, a load per unit length. With a total of 112 and two edges of Peso 4
                    // each, each gets 56; over a 4 m span qZ = 14.
                    MainWindow.listafloorpar[index].qZ = (MainWindow.listafloorpar[index].Peso / peso_tot) * area / (MainWindow.listafloorpar[index].Delta2 - MainWindow.listafloorpar[index].Delta1);
                }

                
            }
        }

        /// <summary>
        /// Same steps as test_bordo, line for line; both clear and refill the same listafloorpar,
        /// so only the method called last leaves its entries.
        /// </summary>
        public void test_bordo_M()
        {
            double dir_carico = 0;

            MainWindow.listafloorpar.Clear();

            foreach (Objects.FloorLoad Floor in MainWindow.listafloor)
            {
                double peso_tot = 0;
                double seno;

                List<int> num_ind = new List<int>();

                //dati per area floorload
                double area = 0;


                for (int i = 0; i < Floor.List_node.Count - 1; i++)
                {
                    if (i < Floor.List_node.Count)
                        area = area + Floor.List_node[i].X * Floor.List_node[i + 1].Y - Floor.List_node[i].Y * Floor.List_node[i + 1].X;
                    else
                        area = area + Floor.List_node[i].X * Floor.List_node[0].Y - Floor.List_node[i].Y * Floor.List_node[0].X;
                }

                area = area / 2;
                area = area * (Floor.G1 * Floor.PsiG1 + Floor.G2 * Floor.PsiG2 + Floor.Q * Floor.PsiQ);
                area = Math.Abs(area);

                // As in test_bordo, edges run between consecutive nodes and are matched only
                // against walls of the same Livello.
                for (int i = 0; i < Floor.List_node.Count - 1; i++)
                {
                    Point P1 = new Point();
                    Point P2 = new Point();
                    P1.X = Floor.List_node[i].X;
                    P1.Y = Floor.List_node[i].Y;
                    P2.X = Floor.List_node[i + 1].X;
                    P2.Y = Floor.List_node[i + 1].Y;

                    //se è il primo punto del pavimento trovo la direzione di carico
                    if (i == 0)
                    {
                        double ang = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);

                        dir_carico = ang + (Floor.Dir * Math.PI / 180);     // rad
                        seno = Math.Round(Math.Sin(dir_carico - ang), 4);
                        if (seno < 0) seno = -seno;
                    }
                    else
                    {
                        double ang = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X);
                        seno = Math.Round(Math.Sin(dir_carico - ang), 4);
                        if (seno < 0) seno = -seno;
                    }

                    foreach (Objects.Pareti p in MainWindow.listapareti)
                    {
                        Point P3 = p.Nodo1;
                        Point P4 = p.Nodo2;
                        //solo se sono paralleli possibile intersezione
                        if (Define_snap.findparal(P3, P4, P1, P2) & Floor.Livello == p.Livello)
                        {
                            double dist;
                            Point closest;
                            dist = Define_snap.FindDistanceToLine(P1, P3, P4, out closest);

                            //quando è parallele approssimo la condizione a 0
                            if (dist <= 0.0000000001 & dist >= -0.0000000001)
                            {
                                Objects.FloorLoadPar fzpar = new Objects.FloorLoadPar();
                                fzpar.NameP = p.Name;
                                double delta_parete = Math.Sqrt((p.Nodo2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (p.Nodo2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y));
                                fzpar.Delta1 = ((P1.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (P1.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y)) / delta_parete;
                                fzpar.Delta2 = ((P2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (P2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y)) / delta_parete;

                                //devo scambiare piu vicino e piu lontano se necessario
                                if (fzpar.Delta1 > fzpar.Delta2)
                                {
                                    double dist_1 = fzpar.Delta1;
                                    fzpar.Delta1 = fzpar.Delta2;
                                    fzpar.Delta2 = dist_1;
                                }

                                fzpar.NameFL = Floor.Name;
                                fzpar.Peso = Math.Sqrt((fzpar.Delta2 - fzpar.Delta1) * (fzpar.Delta2 - fzpar.Delta1)) * seno;

                                peso_tot = peso_tot + fzpar.Peso;

                                if (fzpar.Delta1 < 0)
                                {
                                    fzpar.Delta1 = 0;
                                }
                                if (fzpar.Delta1 > delta_parete)
                                {
                                    fzpar.Delta1 = delta_parete;
                                }
                                if (fzpar.Delta2 < 0)
                                {
                                    fzpar.Delta2 = 0;
                                }
                                if (fzpar.Delta2 > delta_parete)
                                {
                                    fzpar.Delta2 = delta_parete;
                                }
                                fzpar.Constraint = Floor.Constraint;

                                MainWindow.listafloorpar.Add(fzpar);
                                num_ind.Add(MainWindow.listafloorpar.IndexOf(fzpar));
                            }
                        }

                    }

                }

                foreach (int index in num_ind)
                {
                    MainWindow.listafloorpar[index].qZ = (MainWindow.listafloorpar[index].Peso / peso_tot) * area / (MainWindow.listafloorpar[index].Delta2 - MainWindow.listafloorpar[index].Delta1);
                }


            }
        }

        //deve assegnare il carico equivalente ai nodi
        public void assegnocarico()
        {
            // deltaz2 is the position along the wall, measured from its Nodo1, where the current
            // piece of a partial load acts; it decides which element receives the piece.
            double deltaz2;
            string namenodo2, namenodo_sup_M;

            foreach (Objects.FloorLoadPar fl in MainWindow.listafloorpar)    // fl = floorload parziale
            {
                foreach (Objects.Pareti p in MainWindow.listapareti)
                {
                    // Only walls whose Name equals the entry's NameP get its load; every matching
                    // wall is processed.
                    if (fl.NameP == p.Name)
                    {
                        //vedo se la parete ha o meno delle finestre
                        //2 casi esclusivi: 
                        // caso in cui la fasciacentrale sia tutta caricata (ad esempio paraetriento doppio)
                        // caso in cui ci sono più fascecentrali da caricare

                        double deltaz1_prec = 0;
                        // qzmedio is a force, qZ times the length of the piece, not a load per
                        // unit length.
                        double qzmedio;

                        // n_finestre windows split the span into n_finestre + 1 pieces, cut at
                        // each window's midpoint, the mean of finestre[i,0] and finestre[i,1];
                        // deltaz1_prec carries the previous cut, starting at 0. Example: one
                        // window from 2 to 4 cuts at 3; a span from 1 to 5 with qZ = 10 gives a
                        // piece 1–3 centred at 2 and a piece 3–5 centred at 4, each 20, total 40.
                        for (int i = 0; i < p.n_finestre + 1; i++)
                        {
                            double min;

                            if (i == 0 && p.n_finestre!=0)
                            {
                                double deltaz2_prec;
                                deltaz2_prec = (p.finestre[i, 1] + p.finestre[i, 0]) / 2;
                                deltaz2 = (Math.Max(fl.Delta1, deltaz1_prec) + Math.Min(fl.Delta2, deltaz2_prec)) / 2;
                                // When the piece and the span do not overlap this is negative, and
                                // the qzmedio >= 0 test below then skips every node.
                                qzmedio = fl.qZ * (Math.Min(fl.Delta2, deltaz2_prec) - Math.Max(fl.Delta1, deltaz1_prec));
                                deltaz1_prec = deltaz2_prec;
                            }
                            else if(i == 0 & p.n_finestre == 0)
                            {
                                // No windows: the whole span is one piece acting at its midpoint.
                                deltaz2 = (fl.Delta1 + fl.Delta2) / 2;
                                qzmedio = fl.qZ * (fl.Delta2 - fl.Delta1);
                            }
                            else if (i > 0 && i != p.n_finestre)
                            {
                                double deltaz2_prec;
                                deltaz2_prec = (p.finestre[i, 1] + p.finestre[i, 0]) / 2;
                                deltaz2 = (Math.Max(fl.Delta1, deltaz1_prec) + Math.Min(fl.Delta2, deltaz2_prec) ) / 2;
                                qzmedio = fl.qZ * (Math.Min(fl.Delta2, deltaz2_prec) - Math.Max(fl.Delta1, deltaz1_prec));
                                deltaz1_prec = deltaz2_prec;
                            }
                            else
                            {
                                // The last piece runs from the last cut to the end of the span.
                                deltaz2 = (Math.Max(fl.Delta1, deltaz1_prec) + fl.Delta2) / 2;
                                qzmedio = fl.qZ * (fl.Delta2 - Math.Max(fl.Delta1, deltaz1_prec));
                            }



                            //maschi singoli 
                            namenodo2 = "test";
                            // Picks the element on this wall with the lowest |distance of Nodo2M
                            // from the wall's Nodo1 − deltaz2| − L/2; the strict comparison keeps
                            // the first of equal scores. Example: with deltaz2 = 2, an element at
                            // 1.5 with L = 1 scores 0 and one at 4 with L = 2 scores 1, so the
                            // first wins. If no element scores under 1000, namenodo2 stays "test".
                            min = 1000;
                            foreach (Objects.Maschi m in MainWindow.listamaschi)
                            {
                                if (m.NameP == p.Name)
                                {
                                    //distanza tra deltaz e posizione di un maschio
                                    double dist = Math.Sqrt((m.Nodo2M.X - p.Nodo1.X) * (m.Nodo2M.X - p.Nodo1.X) + (m.Nodo2M.Y - p.Nodo1.Y) * (m.Nodo2M.Y - p.Nodo1.Y));
                                    if (min > ((Math.Abs(dist - deltaz2)) - (m.L) / 2))
                                    {
                                        min = Math.Abs(dist - deltaz2) - (m.L) / 2;
                                        namenodo2 = m.NameNodo2;
                                    }
                                }
                            }

                            foreach (Objects.Node n in MainWindow.listanodi)
                            {
                                // Every node with the chosen name gets the piece added to Fz; Fz
                                // is never reset in this class, so calling assegnocarico again
                                // adds the loads a second time.
                                if (n.NomeNodo == namenodo2 & qzmedio >= 0)
                                {
                                    n.Fz = n.Fz + qzmedio;
                                    // The presente check keeps each floor name at most once in
                                    // NameFL; names are recorded, and Constraint set, only for
                                    // floors whose Constraint is true.
                                    bool presente = false;
                                    foreach (string namefl in n.NameFL)
                                    {
                                        if (namefl == fl.NameFL)
                                        {
                                            presente = true;
                                        }
                                    }
                                    if (fl.Constraint && !presente)
                                    {
                                        n.NameFL.Add(fl.NameFL);
                                        n.Constraint = fl.Constraint;
                                    }
                                }
                            }

                            //Maschi S_AVG
                            namenodo2 = "test";
                            // The same choice and assignment repeat for each element list and its
                            // node list, and each gets the full qzmedio, so the four node lists
                            // carry the load independently.
                            min = 1000;
                            foreach (Objects.Maschi_S_AVG m in MainWindow.listamaschi_S_AVG)
                            {
                                if (m.NameP == p.Name)
                                {
                                    //distanza tra deltaz e posizione di un maschio
                                    double dist = Math.Sqrt((m.Nodo2M.X - p.Nodo1.X) * (m.Nodo2M.X - p.Nodo1.X) + (m.Nodo2M.Y - p.Nodo1.Y) * (m.Nodo2M.Y - p.Nodo1.Y));
                                    if (min > ((Math.Abs(dist - deltaz2)) - (m.L) / 2))
                                    {
                                        min = Math.Abs(dist - deltaz2) - (m.L) / 2;
                                        namenodo2 = m.NameNodo2;
                                    }
                                }
                            }

                            foreach (Objects.Node_S_AVG n in MainWindow.listanodi_S_AVG)
                            {
                                if (n.NomeNodo == namenodo2 & qzmedio >= 0)
                                {
                                    n.Fz = n.Fz + qzmedio;
                                    bool presente = false;
                                    foreach (string namefl in n.NameFL)
                                    {
                                        if (namefl == fl.NameFL)     
                                        {
                                            presente = true;
                                        }
                                    }
                                    if (fl.Constraint && !presente)
                                    {
                                        n.NameFL.Add(fl.NameFL);
                                        n.Constraint = fl.Constraint;
                                    }
                                }
                            }


                            //maschi M
                            namenodo_sup_M = "test";
                            // For the _M lists the load goes to the element's NameNodo_sup_M node
                            // rather than NameNodo2.
                            min = 1000;
                            foreach (Objects.Maschi_M m in MainWindow.listamaschi_M)
                            {
                                if (m.NameP == p.Name)
                                {
                                    //distanza tra deltaz e posizione di un maschio
                                    double dist = Math.Sqrt((m.Nodo2M.X - p.Nodo1.X) * (m.Nodo2M.X - p.Nodo1.X) + (m.Nodo2M.Y - p.Nodo1.Y) * (m.Nodo2M.Y - p.Nodo1.Y));
                                    if (min > ((Math.Abs(dist - deltaz2)) - (m.L) / 2))
                                    {
                                        min = Math.Abs(dist - deltaz2) - (m.L) / 2;
                                        namenodo_sup_M = m.NameNodo_sup_M;
                                    }
                                }
                            }

                            foreach (Objects.Node_M n in MainWindow.listanodi_M)
                            {
                                if (n.NomeNodo == namenodo_sup_M & qzmedio >= 0)
                                {
                                    n.Fz = n.Fz + qzmedio;
                                    bool presente = false;
                                    foreach (string namefl in n.NameFL)
                                    {
                                        if (namefl == fl.NameFL)
                                        {
                                            presente = true;
                                        }
                                    }
                                    if (fl.Constraint && !presente)
                                    {
                                        n.NameFL.Add(fl.NameFL);
                                        n.Constraint = fl.Constraint;
                                    }
                                }
                            }


                            //maschi_M_AVG
                            namenodo_sup_M = "test";
                            // Same as the block above, on the _AVG lists: listamaschi_M_AVG
                            // chooses a name among listanodi_M_AVG.
                            min = 1000;
                            foreach (Objects.Maschi_M_AVG m in MainWindow.listamaschi_M_AVG)
                            {
                                if (m.NameP == p.Name)
                                {
                                    //distanza tra deltaz e posizione di un maschio
                                    double dist = Math.Sqrt((m.Nodo2M.X - p.Nodo1.X) * (m.Nodo2M.X - p.Nodo1.X) + (m.Nodo2M.Y - p.Nodo1.Y) * (m.Nodo2M.Y - p.Nodo1.Y));
                                    if (min > ((Math.Abs(dist - deltaz2)) - (m.L) / 2))
                                    {
                                        min = Math.Abs(dist - deltaz2) - (m.L) / 2;
                                        namenodo_sup_M = m.NameNodo_sup_M;
                                    }
                                }
                            }

                            foreach (Objects.Node_M_AVG n in MainWindow.listanodi_M_AVG)
                            {
                                if (n.NomeNodo == namenodo_sup_M & qzmedio >= 0)
                                {
                                    n.Fz = n.Fz + qzmedio;
                                    bool presente = false;
                                    foreach (string namefl in n.NameFL)
                                    {
                                        if (namefl == fl.NameFL)
                                        {
                                            presente = true;
                                        }
                                    }
                                    if (fl.Constraint && !presente)
                                    {
                                        n.NameFL.Add(fl.NameFL);
                                        n.Constraint = fl.Constraint;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //constraints semplici
            MainWindow.listaconstraints.Clear();
            // Rebuilt from scratch after all loads are placed, since it reads the NameFL lists
            // filled above.
            MainWindow.countconstraints = 1;

            foreach (Objects.Node n in MainWindow.listanodi)
            {
                // The first node met for a floor name becomes master of a Constraints for that
                // floor; later nodes naming the same floor join it as slaves. Nodes with
                // Constraint false add nothing.
                foreach (String namefloorload in n.NameFL)
                {
                    bool trova = false;
                    // This branch only seeds the empty list and does the same as the trova ==
                    // false path.
                    if (MainWindow.listaconstraints.Count == 0 & n.Constraint)
                    {
                        Objects.Constraints e = new Objects.Constraints();
                        e.Nodo_master = n.NomeNodo;
                        e.NameFL = namefloorload;
                        MainWindow.listaconstraints.Add(e);
                    }
                    else if (n.Constraint)
                    {
                        foreach (Objects.Constraints editc in MainWindow.listaconstraints)
                        {
                            if (namefloorload == editc.NameFL)
                            {
                                trova = true;
                                editc.List_node_slave.Add(n.NomeNodo);
                            }
                        }
                        // Only the first node per floor name creates a Constraints, so no floor
                        // gets a second master.
                        if (trova == false)
                        {
                            Objects.Constraints c = new Objects.Constraints();
                            c.Nodo_master = n.NomeNodo;
                            c.NameFL = namefloorload;
                            MainWindow.listaconstraints.Add(c);
                        }
                    }
                }

            }

            //constraints diaframma
            MainWindow.listaconstraints_M.Clear();
            // Groups floors into diaphragms: each floor name of a constrained node ends up listed
            // in exactly one Constraints_M, and a node with several floor names pulls its new ones
            // into the diaphragm of its previous name.
            MainWindow.countconstraints_M = 1;

            // Numbers diaphragm names diaframma_1, diaframma_2 and so on, in creation order.
            int counter = 1;
            //string per nomi diaframmi
            string nameconstraints = "ciao";

            //scorro ogni nodo 
            foreach (Objects.Node_M n in MainWindow.listanodi_M)
            {
                //parametro trova che mi indica se ho trovato il diaframma di appartenenza
                bool trova = false;
                //vedo se ho solo un floorload associato
                int countsecond = 1;

                //scorro tutti i nameFl di un singolo nodo n
                foreach (String namefloorload in n.NameFL)
                {
                    // trova is reset for each floor name of the node.
                    trova = false;
                    // The first diaphragm ever made takes this node as master.
                    if (MainWindow.listaconstraints_M.Count == 0 & n.Constraint)
                    {
                        Objects.Constraints_M c = new Objects.Constraints_M();
                        c.Nodo_master = n.NomeNodo;
                        c.NomeConstraints = "diaframma_" + counter.ToString();
                        c.NameFL.Add(namefloorload);

                        MainWindow.listaconstraints_M.Add(c);
                        nameconstraints = c.NomeConstraints;

                        counter++;
                    }
                    else if (n.Constraint)
                    {
                        //scorro tutte le constraints già presenti per trovare lo stesso nome di floorload
                        foreach (Objects.Constraints_M editc in MainWindow.listaconstraints_M)
                        {
                            // The break leaves only the scan of this diaphragm's names; the outer
                            // scan over diaphragms goes on.
                            foreach (String s in editc.NameFL)
                            {
                                if (namefloorload == s)
                                {
                                    trova = true;
                                    editc.List_node_slave.Add(n.NomeNodo);
                                    // The node's later floor names merge into this diaphragm.
                                    nameconstraints = editc.NomeConstraints;
                                    //ho già assegnato il nodo e posso uscire dal foreach
                                    break;
                                }
                            }

                        }

                        //trovo se due floorload hanno lo stesso name e posso caricarlo allo stesso diaframma
                        if(trova == false & countsecond > 1)
                        {
                            // The merge target is the diaphragm named nameconstraints: the one
                            // that the node's previous floor name joined or created. The node is
                            // added as slave only if it is not already its master or slave.
                            foreach (Objects.Constraints_M editc in MainWindow.listaconstraints_M)
                            {
                                // Example: node N1 with floors F1, F2 creates diaframma_1 for F1;
                                // F2, found nowhere, then joins diaframma_1 here with N1 already
                                // master, and a later node listing F2 becomes its slave.
                                if (editc.NomeConstraints == nameconstraints)
                                {
                                    trova = true;
                                    if (editc.Nodo_master != n.NomeNodo && !editc.List_node_slave.Contains(n.NomeNodo))
                                        editc.List_node_slave.Add(n.NomeNodo);
                                    //aggiungo questa floorload
                                    editc.NameFL.Add(namefloorload);
                                    //ho già assegnato il nodo e posso uscire dal foreach
                                    break;
                                }
                            }

                        }

                        //non ho associato nessa floorload a nessun diaframma e quindi aggiungo un nuovo diaframma
                        if (trova == false)
                        {
                            // Reached for the node's first floor name when no diaphragm lists that
                            // floor; the new diaphragm becomes the merge target for the node's
                            // later names.
                            Objects.Constraints_M c = new Objects.Constraints_M();
                            c.Nodo_master = n.NomeNodo;
                            c.NomeConstraints = "diaframma_" + counter.ToString();
                            c.NameFL.Add(namefloorload);

                            MainWindow.listaconstraints_M.Add(c);
                            nameconstraints = c.NomeConstraints;

                            counter++;
                        }

                    }
                   


                    // Counts the node's floor names seen so far, so the merge branch never applies
                    // to a first name, which keeps it out of the previous node's diaphragm since
                    // nameconstraints is not reset between nodes.
                    countsecond++;

                }
            }
        }
    }
}
