/*
 * Builds and prunes node tables kept in static lists on MainWindow. crea_nodi_M_AVG rebuilds
 * listanodi_M_AVG from the Maschi_M_AVG, Fasce_M_AVG and Telaio_Cord_M_AVG lists. For each
 * element, its Nodo_inf_M/Nodo_sup_M or sx/dx points are matched by position against nodes already
 * made and shared, while its other two points always get new nodes. The node names are written
 * back into the element, and link ends are then named after matching nodes. Checknodi_M and
 * Checknodi_M_AVG delete nodes whose name no element or link field holds, so they depend on those
 * written names. bubbleSort is a standalone row sorter.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System.Windows.Media.Media3D;
using devDept.Graphics;
using System.Windows.Forms;
using System;
using System.Collections;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente
{
    partial class CreaMesh
    {
        /// <summary>
        /// Node names are the decimal text of countnode_M_AVG, so each call numbers nodes from "1"
        /// in this order: Maschi_M_AVG, then Fasce_M_AVG with H at or above Variables.Hmin, then
        /// Telaio_Cord_M_AVG. Link ends never add nodes. Restreint is set true only when a node is
        /// first made for a Nodo_inf_M point; any later position search or link end that lands on
        /// that node sets it false.
        /// </summary>
        public void crea_nodi_M_AVG()//Crea i nodi di telaio con finestre e quelli di telaio senza finestre in maniera unificata
        {
            
            // Clearing first makes each call a full rebuild. Element name fields are reassigned
            // below, except on Fasce_M_AVG skipped by the Hmin filter, which keep whatever they
            // held.
            MainWindow.listanodi_M_AVG.Clear();
            
            // Example: the first Maschi_M_AVG gets "1" for Nodo_inf_M (no nodes exist yet), "2"
            // for Nodo_sup_M, "3" for Nodo1M and "4" for Nodo2M. A second one whose Nodo_inf_M
            // equals the first's Nodo_sup_M, with no other node at that point, reuses "2" and
            // names its new nodes "5", "6" and "7".
            MainWindow.countnode_M_AVG = 1;

            foreach (Maschi_M_AVG m in MainWindow.listamaschi_M_AVG)
            {
                Point3D n1_m = m.Nodo1M;
                Point3D n2_m = m.Nodo2M;
                Point3D n_inf = m.Nodo_inf_M;
                Point3D n_sup = m.Nodo_sup_M;


                // Set when the position search finds a node, so no duplicate is added for a shared
                // point; reset before each further search.
                bool trovato = false;

                // With no nodes yet there is nothing to match, so this Nodo_inf_M point gets node
                // "1", marked Restreint.
                if (MainWindow.listanodi_M_AVG.Count == 0)
                {
                    Node_M_AVG tempNode = new Node_M_AVG();
                    tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode.Nodo = n_inf;
                    tempNode.Restreint = true;
                    MainWindow.listanodi_M_AVG.Add(tempNode);
                    MainWindow.countnode_M_AVG++;
                    m.NameNodo_inf_M = tempNode.NomeNodo;
                }
                else
                {
                    // Points are compared with == on Point3D, so only exactly equal coordinates
                    // count as shared. The search does not stop at a hit: every node at that
                    // position is set Restreint false, and the name of the last one in list order
                    // goes into NameNodo_inf_M. Several nodes can share a position because Nodo1M,
                    // Nodo2M and similar points are added without a search.
                    foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                    {
                        if (n.Nodo == n_inf)
                        {
                            trovato = true;
                            n.Restreint = false;
                            m.NameNodo_inf_M = n.NomeNodo;
                        }
                    }

                    // A Nodo_inf_M point met for the first time becomes a Restreint node; it stays
                    // that way only if no later search or link end lands on its position.
                    if (trovato == false)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_inf;
                        tempNode.Restreint = true;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        m.NameNodo_inf_M = tempNode.NomeNodo;
                    }
                }

                // Reset so the Nodo_sup_M search starts from not found, whatever the inf result
                // was.
                trovato = false;

                if (MainWindow.listanodi_M_AVG.Count == 0)
                {
                    Node_M_AVG tempNode = new Node_M_AVG();
                    tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode.Nodo = n_sup;
                    tempNode.Restreint = false;
                    MainWindow.listanodi_M_AVG.Add(tempNode);
                    MainWindow.countnode_M_AVG++;
                    m.NameNodo_sup_M = tempNode.NomeNodo;

                }
                else
                {
                    // Same search as for Nodo_inf_M; a match also clears Restreint on the node
                    // found, even if it was made for an inf point.
                    foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                    {
                        if (n.Nodo == n_sup)
                        {
                            trovato = true;
                            n.Restreint = false;
                            m.NameNodo_sup_M = n.NomeNodo;
                        }
                    }

                    // Unlike an inf point, a new Nodo_sup_M node starts with Restreint false.
                    if (trovato == false)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_sup;
                        tempNode.Restreint = false;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        trovato = false;
                        m.NameNodo_sup_M = tempNode.NomeNodo;
                    }
                }

                // Nodo1M and Nodo2M are never searched for. Each element gets two new nodes even
                // if a node already exists at those coordinates, and making them never clears
                // Restreint on a node already there.
                Node_M_AVG tempNode1 = new Node_M_AVG();
                tempNode1.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                tempNode1.Nodo = n1_m;
                tempNode1.Restreint = false;
                MainWindow.listanodi_M_AVG.Add(tempNode1);
                MainWindow.countnode_M_AVG++;
                m.NameNodo1_M = tempNode1.NomeNodo;

                Node_M_AVG tempNode2 = new Node_M_AVG();
                tempNode2.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                tempNode2.Nodo = n2_m;
                tempNode2.Restreint = false;
                MainWindow.listanodi_M_AVG.Add(tempNode2);
                MainWindow.countnode_M_AVG++;
                m.NameNodo2_M = tempNode2.NomeNodo;

            }

            foreach (Fasce_M_AVG f in MainWindow.listafasce_M_AVG)
            {
                // Only Fasce_M_AVG with H at or above Variables.Hmin (0.05 by default) get nodes.
                // With that default, one with H 0.04 is skipped, and Checknodi_M_AVG likewise
                // ignores its names.
                if (f.H >= Variables.Hmin)
                {
                    Point3D n1_f = f.Nodo1F_M;
                    Point3D n2_f = f.Nodo2F_M;
                    Point3D n_sx = f.Nodo_sx_M;
                    Point3D n_dx = f.Nodo_dx_M;

                    bool trovato = false;

                    // sx and dx points are shared by position just like Nodo_inf_M/Nodo_sup_M
                    // points, but every new node they make starts with Restreint false.
                    if (MainWindow.listanodi_M_AVG.Count == 0)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_sx;
                        tempNode.Restreint = false;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        f.NameNodo_sx = tempNode.NomeNodo;
                    }
                    else
                    {
                        // A match here clears Restreint, so a Fasce_M_AVG meeting a node made for
                        // a Nodo_inf_M point frees that node.
                        foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                        {
                            if (n.Nodo == n_sx)
                            {
                                trovato = true;
                                n.Restreint = false;
                                f.NameNodo_sx = n.NomeNodo;
                            }
                        }

                        if (trovato == false)
                        {
                            Node_M_AVG tempNode = new Node_M_AVG();
                            tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                            tempNode.Nodo = n_sx;
                            tempNode.Restreint = false;
                            MainWindow.listanodi_M_AVG.Add(tempNode);
                            MainWindow.countnode_M_AVG++;
                            f.NameNodo_sx = tempNode.NomeNodo;
                        }
                    }

                    trovato = false;

                    if (MainWindow.listanodi_M_AVG.Count == 0)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_dx;
                        tempNode.Restreint = false;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        f.NameNodo_dx = tempNode.NomeNodo;
                    }
                    else
                    {
                        foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                        {
                            if (n.Nodo == n_dx)
                            {
                                trovato = true;
                                n.Restreint = false;
                                f.NameNodo_dx = n.NomeNodo;
                            }
                        }

                        if (trovato == false)
                        {
                            Node_M_AVG tempNode = new Node_M_AVG();
                            tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                            tempNode.Nodo = n_dx;
                            tempNode.Restreint = false;
                            MainWindow.listanodi_M_AVG.Add(tempNode);
                            MainWindow.countnode_M_AVG++;
                            trovato = false;
                            f.NameNodo_dx = tempNode.NomeNodo;
                        }
                    }

                    // Nodo1F_M and Nodo2F_M always get two new nodes with no position search, as
                    // Nodo1M/Nodo2M do above.
                    Node_M_AVG tempNode1 = new Node_M_AVG();
                    tempNode1.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode1.Nodo = n1_f;
                    tempNode1.Restreint = false;
                    MainWindow.listanodi_M_AVG.Add(tempNode1);
                    MainWindow.countnode_M_AVG++;
                    f.NameNodo1 = tempNode1.NomeNodo;

                    Node_M_AVG tempNode2 = new Node_M_AVG();
                    tempNode2.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode2.Nodo = n2_f;
                    tempNode2.Restreint = false;
                    MainWindow.listanodi_M_AVG.Add(tempNode2);
                    MainWindow.countnode_M_AVG++;
                    f.NameNodo2 = tempNode2.NomeNodo;
                }
            }

            // Telaio_Cord_M_AVG elements have no height filter. Each is handled like a
            // Fasce_M_AVG: shared sx/dx nodes, then two new nodes for Nodo1C_M and Nodo2C_M.
            foreach (Telaio_Cord_M_AVG c in MainWindow.listacordoli_M_AVG)
            {
                Point3D n1_c = c.Nodo1C_M;
                Point3D n2_c = c.Nodo2C_M;
                Point3D n_sx = c.NodoC_sx_M;
                Point3D n_dx = c.NodoC_dx_M;

                bool trovato = false;

                if (MainWindow.listanodi_M_AVG.Count == 0)
                {
                    Node_M_AVG tempNode = new Node_M_AVG();
                    tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode.Nodo = n_sx;
                    tempNode.Restreint = false;
                    MainWindow.listanodi_M_AVG.Add(tempNode);
                    MainWindow.countnode_M_AVG++;
                    c.NameNodo_sx = tempNode.NomeNodo;
                }
                else
                {
                    // The last match wins for NameNodo_sx, and every matching node loses
                    // Restreint.
                    foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                    {
                        if (n.Nodo == n_sx)
                        {
                            trovato = true;
                            n.Restreint = false;
                            c.NameNodo_sx = n.NomeNodo;
                        }
                    }

                    if (trovato == false)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_sx;
                        tempNode.Restreint = false;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        c.NameNodo_sx = tempNode.NomeNodo;
                    }
                }

                trovato = false;

                if (MainWindow.listanodi_M_AVG.Count == 0)
                {
                    Node_M_AVG tempNode = new Node_M_AVG();
                    tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                    tempNode.Nodo = n_dx;
                    tempNode.Restreint = false;
                    MainWindow.listanodi_M_AVG.Add(tempNode);
                    MainWindow.countnode_M_AVG++;
                    c.NameNodo_dx = tempNode.NomeNodo;
                }
                else
                {
                    foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
                    {
                        if (n.Nodo == n_dx)
                        {
                            trovato = true;
                            n.Restreint = false;
                            c.NameNodo_dx = n.NomeNodo;
                        }
                    }

                    if (trovato == false)
                    {
                        Node_M_AVG tempNode = new Node_M_AVG();
                        tempNode.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                        tempNode.Nodo = n_dx;
                        tempNode.Restreint = false;
                        MainWindow.listanodi_M_AVG.Add(tempNode);
                        MainWindow.countnode_M_AVG++;
                        trovato = false;
                        c.NameNodo_dx = tempNode.NomeNodo;
                    }
                }

                // Two new nodes per element, continuing the counter after the sx/dx step.
                Node_M_AVG tempNode1 = new Node_M_AVG();
                tempNode1.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                tempNode1.Nodo = n1_c;
                tempNode1.Restreint = false;
                MainWindow.listanodi_M_AVG.Add(tempNode1);
                MainWindow.countnode_M_AVG++;
                c.NameNodo1 = tempNode1.NomeNodo;

                Node_M_AVG tempNode2 = new Node_M_AVG();
                tempNode2.NomeNodo = Convert.ToString(MainWindow.countnode_M_AVG);
                tempNode2.Nodo = n2_c;
                tempNode2.Restreint = false;
                MainWindow.listanodi_M_AVG.Add(tempNode2);
                MainWindow.countnode_M_AVG++;
                c.NameNodo2 = tempNode2.NomeNodo;
            }

            // Runs last so link ends see every node made above. A link never creates nodes: an end
            // with no node at its exact position has its NameNodo field left unassigned by this
            // call.
            foreach (Link_M_AVG l in MainWindow.listalink_M_AVG)
            {
                // Both ends are tested against each node, and the scan has no break, so where
                // several nodes share a position the last one in the list names the end. Each node
                // touched loses Restreint, which can free a node made for a Nodo_inf_M point.
                foreach(Node_M_AVG n in MainWindow.listanodi_M_AVG)
                {
                    if (l.Nodo_1 == n.Nodo)
                    {
                        l.NameNodo_1 = n.NomeNodo;
                        n.Restreint = false;
                    }
                    if (l.Nodo_2 == n.Nodo)
                    {
                        l.NameNodo_2 = n.NomeNodo;
                        n.Restreint = false;
                    }
                }              
            }
        }
        //Algoritmo di sort semplice che riordina le keys dei dizionario altezze finestre a partire da quella di valore minore (da Link I a Link n)

        public static void bubbleSort(double[,] arr, int nfinestre,out double[,] sorted)
        {
            // Orders the first nfinestre rows of arr by column 0, ascending, moving whole rows of
            // eight columns. arr needs at least eight columns and nfinestre rows, or the indexing
            // throws IndexOutOfRangeException. Example with column 0 = 3, 1, 2: pass 0 gives 1, 3,
            // 2 and then 1, 2, 3; pass 1 makes no swap and stops.
            double max = nfinestre;
            // sorted is the same array reference as arr, not a copy, so the sort happens in place.
            // It is valid even when nfinestre is 0 and the loops never run.
            sorted = arr;
            bool swapped;

            // After pass j the j+1 largest keys sit at the end, which is why the inner loop stops
            // at max - j.
            for (var j = 0; j < max; j++)
            {
                swapped = false;

                //each iteration, the inner bubble sort loop shorten by one (max-i-1)
                for (var i = 1; i < max - j; i++)
                {
                    // Strict > leaves rows with equal keys in their input order.
                    if (arr[i - 1,0] > arr[i,0])
                    {
                        // All eight columns move together so each row's values stay with its key;
                        // columns past index 7 are not moved.
                        for(int k = 0; k < 8; k++)
                        {
                            var swap = arr[i - 1,k];
                            arr[i - 1, k] = arr[i,k];
                            arr[i,k] = swap;

                            swapped = true;
                        }
                        
                    }
                }

                // 数据性能优化, 减少循环次数
                if (!swapped)
                {
                    // A pass with no swap means the rows are already ordered, so the remaining
                    // passes are skipped.
                    sorted = arr;
                    break;
                }
            }
        }
        /// <summary>
        /// 删除没有用到的Node节点
        /// </summary>
        public void Checknodi_M()
        {
            // Names to drop are collected first and removed after the scan, because removing from
            // listanodi_M inside the foreach over it would throw InvalidOperationException.
            System.Collections.ArrayList deleteNodes = new System.Collections.ArrayList();

            // A node is kept if its NomeNodo equals any name field of a Maschi_M, a Fasce_M with H
            // at or above Variables.Hmin, a Telaio_Cord_M or a Link_M. The groups are checked in
            // that order, and later ones are skipped once a match is found.
            foreach (Node_M n in MainWindow.listanodi_M)
            {
                bool exist = false;

                foreach (Maschi_M m in MainWindow.listamaschi_M)
                {
                    if (m.NameNodo1_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo2_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo_inf_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo_sup_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    // A name held only by a Fasce_M with H below Variables.Hmin does not keep the
                    // node.
                    foreach (Fasce_M f in MainWindow.listafasce_M)
                    {
                        if (f.NameNodo1 == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo2 == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo_sx == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo_dx == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                if (exist == false)
                {
                    foreach (Telaio_Cord_M c in MainWindow.listacordoli_M)
                    {
                        if (c.NameNodo1 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo2 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo_sx == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo_dx == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                if (exist == false)
                {
                    foreach (Link_M l in MainWindow.listalink_M)
                    {
                        if (l.NameNodo_1 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (l.NameNodo_2 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                // Only nodes named by none of the four groups reach here.
                if (exist == false)
                {
                    deleteNodes.Add(n.NomeNodo);
                }

            }

            // Matching is by name string: each collected name is compared with the entries in
            // turn, and matching entries are removed by index.
            for (int i = 0; i < deleteNodes.Count; i++)
            {
                for (int j = 0; j < MainWindow.listanodi_M.Count; j++)
                {
                    if (MainWindow.listanodi_M[j].NomeNodo == deleteNodes[i].ToString())
                    {
                        MainWindow.listanodi_M.RemoveAt(j);
                    }
                }
            }
        }
        /// <summary>
        /// 删除没有用到的Node节点
        /// </summary>
        public void Checknodi_M_AVG()
        {
            // Same check as Checknodi_M, on the _M_AVG lists. Nodes are judged by the name fields
            // that crea_nodi_M_AVG writes, not by position.
            System.Collections.ArrayList deleteNodes = new System.Collections.ArrayList();

            foreach (Node_M_AVG n in MainWindow.listanodi_M_AVG)
            {
                bool exist = false;

                foreach (Maschi_M_AVG m in MainWindow.listamaschi_M_AVG)
                {
                    if (m.NameNodo1_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo2_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo_inf_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }

                    if (m.NameNodo_sup_M == n.NomeNodo)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    // As in crea_nodi_M_AVG, Fasce_M_AVG below Variables.Hmin are left out, so a
                    // name held only by such an element does not keep its node.
                    foreach (Fasce_M_AVG f in MainWindow.listafasce_M_AVG)
                    {
                        if (f.NameNodo1 == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo2 == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo_sx == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }

                        if (f.NameNodo_dx == n.NomeNodo && f.H >= Variables.Hmin)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                if (exist == false)
                {
                    // Telaio_Cord_M_AVG names count regardless of height.
                    foreach (Telaio_Cord_M_AVG c in MainWindow.listacordoli_M_AVG)
                    {
                        if (c.NameNodo1 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo2 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo_sx == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (c.NameNodo_dx == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                if (exist == false)
                {
                    // Links are checked last; a node named by nothing but a link end is still
                    // kept.
                    foreach (Link_M_AVG l in MainWindow.listalink_M_AVG)
                    {
                        if (l.NameNodo_1 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }

                        if (l.NameNodo_2 == n.NomeNodo)
                        {
                            exist = true;
                            break;
                        }
                    }
                }

                if (exist == false)
                {
                    deleteNodes.Add(n.NomeNodo);
                }

            }

            // Removal happens after the scan, for the same enumeration reason as in Checknodi_M.
            for (int i = 0; i < deleteNodes.Count; i++)
            {
                for (int j = 0; j < MainWindow.listanodi_M_AVG.Count; j++)
                {
                    if (MainWindow.listanodi_M_AVG[j].NomeNodo == deleteNodes[i].ToString())
                    {
                        MainWindow.listanodi_M_AVG.RemoveAt(j);
                    }
                }
            }
        }
    }
}
