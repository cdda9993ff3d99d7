/*
 * Builds the named node lists for three mesh models by turning the end and midpoint coordinates
 * stored on maschi, fasce, cordoli and links into node objects kept in static lists on MainWindow.
 * crea_nodi and crea_nodi_S_AVG run the same steps on two parallel sets of lists. In each, maschi
 * ends create or reuse nodes, fasce ends are first shifted by offsets from a temporary node list
 * and then only look up names, cordoli ends only look up names, and elastic link ends create or
 * reuse nodes flagged with Constraint. crea_nodi_M works on a third set, where only midpoint nodes
 * are shared by coordinate, every element end gets a fresh node, and links then only look up
 * names. Each method clears its own node list and resets its own counter first, so its result
 * depends only on the element lists and the order in which they are walked.
 */
using System;
using System.Windows.Media.Media3D;
using Telaio_equivalente.Objects;
namespace Telaio_equivalente
{
    partial class CreaMesh
    {
        //creo i nodi della mesh_fasce---------------------------------------------------------------------
        public void crea_nodi()
        {      
            // The list is rebuilt from scratch on each call and the counter restarts at 1, so the
            // first node created below gets the number 1 again.
            MainWindow.listanodi.Clear(); //pulisco la lista dei nodi
            MainWindow.countnode = 1;
            // Maschi are walked first because, apart from elastic links, they are the only
            // elements that add nodes here; fasce and cordoli below only take names from nodes
            // already in the list.
            foreach (Maschi m in MainWindow.listamaschi)
            {
                // Ends are rounded and written back before any comparison, because Point3D ==
                // compares X, Y and Z exactly, and two ends meant to meet could otherwise differ
                // in the last digits and give two nodes.
                m.Nodo1M = MainWindow.RoundPoint(m.Nodo1M);
                m.Nodo2M = MainWindow.RoundPoint(m.Nodo2M);

                // n and o are read after rounding, so the lookups compare the same rounded
                // coordinates that were stored back on the maschio.
                Point3D n = m.Nodo1M; //punto iniziale maschio
                Point3D o = m.Nodo2M; //punto finale maschio
                
                // esiste records whether any node already in the list has exactly the same
                // coordinates as the point being placed.
                bool esiste = false;
                if (MainWindow.listanodi.Count == 0)
                {
                    Node node = new Node();
                    node.NomeNodo = "Node_" + MainWindow.countnode;
                    node.Nodo = n;
                    node.Restreint = true;
                    MainWindow.listanodi.Add(node);
                    MainWindow.countnode++;
                    m.NameNodo1 = node.NomeNodo;
                }
                else
                {
                    // The scan does not stop at the first match: every equal node is updated and
                    // the name of the last one in list order is kept. Because this loop only adds
                    // a node when no equal one exists, the maschi nodes have distinct coordinates.
                    foreach (Node a in MainWindow.listanodi)
                    {
                        // A matched node is shared by more than one end, so its Restreint flag is
                        // cleared. A start node keeps true only if no later maschio end or elastic
                        // link end reaches it in this method.
                        if (a.Nodo == n) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo1 = a.NomeNodo;
                        }
                    }
                    // A new start point is created with Restreint true. For example, maschi
                    // (0,0,0)-(0,0,3) and (4,0,0)-(4,0,3) give Node_1 true, Node_2 false, Node_3
                    // true and Node_4 false.
                    if (esiste == false)
                    {
                        Node newnode = new Node();
                        newnode.NomeNodo = "Node_" + MainWindow.countnode;
                        newnode.Nodo = n;
                        newnode.Restreint = true;
                        MainWindow.listanodi.Add(newnode);
                        MainWindow.countnode++;
                        m.NameNodo1 = newnode.NomeNodo;
                    }
                }
                
                // The end point goes through the same lookup, but a node created for it starts
                // with Restreint false, unlike a new start point.
                esiste = false;            
                if (MainWindow.listanodi.Count == 0)
                {
                    Node node = new Node();
                    node.NomeNodo = "Node_" + MainWindow.countnode;
                    node.Nodo = o;
                    node.Restreint = false;
                    MainWindow.listanodi.Add(node);
                    MainWindow.countnode++;
                    m.NameNodo2 = node.NomeNodo;
                }
                else
                {
                    // Matching an end also clears Restreint. In the example above, a later maschio
                    // from (0,0,3) down to (0,0,0) would turn Node_1 false, and its own start
                    // would reuse Node_2.
                    foreach (Node a in MainWindow.listanodi)
                    {
                        if (a.Nodo == o) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo2 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node newnode = new Node();
                        newnode.NomeNodo = "Node_" + MainWindow.countnode;
                        newnode.Nodo = o;
                        newnode.Restreint = false;
                        MainWindow.listanodi.Add(newnode);
                        MainWindow.countnode++;
                        esiste = false;
                        m.NameNodo2 = newnode.NomeNodo;
                    }
                }      
            }
            //creo nodi per fasce       
            foreach (Fasce f in MainWindow.listafasce)
            {
                // Before naming, each fascia end is compared with the nodes in listanodi_temp,
                // which this method reads but neither fills nor clears.
                foreach(Node_temp nt in MainWindow.listanodi_temp)
                {
                    // counter is declared inside the loop and reset for every temporary node. The
                    // break below therefore fires only when a single temporary node equals both
                    // ends in the same pass.
                    int counter = 0;
                    // The comparison uses the current Nodo1F, which an earlier temporary node in
                    // this loop may already have shifted. A later temporary node is then compared
                    // with the shifted point.
                    if (nt.Nodo == f.Nodo1F)
                    {
                        // The end is moved by minus the temporary node's X and Y offset, Z is
                        // kept, and each coordinate is rounded to 6 decimals. For example, an end
                        // at (2, 0, 3) with offset (0.5, 0, 0) becomes (1.5, 0, 3).
                        f.Nodo1F = new Point3D(Math.Round(f.Nodo1F.X - nt.offset.X, 6), Math.Round(f.Nodo1F.Y - nt.offset.Y, 6), Math.Round(f.Nodo1F.Z, 6));
                        // The same offset is added to offset1, so Nodo1F + offset1 keeps its X and
                        // Y apart from rounding. In the example above offset1 grows by (0.5, 0,
                        // 0).
                        f.offset1 = new Point3D(Math.Round(f.offset1.X + nt.offset.X, 6), Math.Round(f.offset1.Y + nt.offset.Y, 6), Math.Round(f.offset1.Z, 6));
                        counter++;
                    }
                    // The second end is tested against the same temporary node on its own, whether
                    // or not the first end matched.
                    if (nt.Nodo == f.Nodo2F)
                    {
                        f.Nodo2F = new Point3D(Math.Round(f.Nodo2F.X - nt.offset.X, 6), Math.Round(f.Nodo2F.Y - nt.offset.Y, 6), Math.Round(f.Nodo2F.Z, 6));
                        f.offset2 = new Point3D(Math.Round(f.offset2.X + nt.offset.X, 6), Math.Round(f.offset2.Y + nt.offset.Y, 6), Math.Round(f.offset2.Z, 6));
                        counter++;
                    }
                    if (counter == 2)
                    {
                        break;
                    }
                }                
                // Ends and offsets are rounded again with RoundPoint, so the exact equality tests
                // below work at the same precision as the maschi nodes.
                f.Nodo1F = MainWindow.RoundPoint(f.Nodo1F);
                f.Nodo2F = MainWindow.RoundPoint(f.Nodo2F);
                f.offset1 = MainWindow.RoundPoint(f.offset1);
                f.offset2 = MainWindow.RoundPoint(f.offset2);
                // Fasce create no nodes. An end that matches nothing keeps whatever NameNodo1 or
                // NameNodo2 it had before. At this point the list holds only maschi nodes with
                // distinct coordinates, so at most one node matches each end.
                foreach (Node a in MainWindow.listanodi)
                {
                    if (f.Nodo1F == a.Nodo)
                    {
                        f.NameNodo1 = a.NomeNodo;
                    }
                    if (f.Nodo2F == a.Nodo)
                    {
                        f.NameNodo2 = a.NomeNodo;
                    }
                }
            }
            //creo nodi per cordoli          
            foreach (Telaio_Cord t in MainWindow.listacordoli)
            {
                // Cordoli ends are rounded and named the same way as fasce, without offsets and
                // without creating nodes.
                t.Nodo1C = MainWindow.RoundPoint(t.Nodo1C);
                t.Nodo2C = MainWindow.RoundPoint(t.Nodo2C);
                foreach (Node a in MainWindow.listanodi)
                {
                    if (t.Nodo1C == a.Nodo)
                    {                     
                        t.NameNodo1 = a.NomeNodo;
                    }
                    if (t.Nodo2C == a.Nodo)
                    {
                        t.NameNodo2 = a.NomeNodo;
                    }
                }
            }
            // Elastic links run last and may add nodes. Since fasce and cordoli were named before
            // this loop, they never receive the name of a node created here.
            foreach (ElasticLink e in MainWindow.listaElastic)
            {
                e.Node1 = MainWindow.RoundPoint(e.Node1);
                e.Node2 = MainWindow.RoundPoint(e.Node2);
                Point3D n = e.Node1; //punto iniziale Node
                Point3D o = e.Node2; //punto finale Node

                bool esiste = false;
                if (MainWindow.listanodi.Count == 0)
                {
                    Node node = new Node();
                    // Nodes created for elastic links use the prefix Nodo_ instead of Node_. They
                    // draw from the same counter, so numbers stay unique across both prefixes.
                    node.NomeNodo = "Nodo_" + MainWindow.countnode;
                    node.Nodo = n;
                    node.Restreint = false;
                    node.Constraint = true;
                    MainWindow.listanodi.Add(node);
                    MainWindow.countnode++;
                    e.NameNode1 = node.NomeNodo;
                }
                else
                {
                    foreach (Node a in MainWindow.listanodi)
                    {
                        // Coincidence here is decided by MainWindow.CheckNodeCoincidence instead
                        // of exact Point3D equality. As in the maschi loop, every matching node is
                        // updated and the last one's name is kept.
                        if (MainWindow.CheckNodeCoincidence(a.Nodo, n)) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            // Any node reached by an elastic link, including one created for a
                            // maschio, is marked Constraint true and loses Restreint.
                            a.Constraint = true;
                            e.NameNode1 = a.NomeNodo;
                        }
                    }
                    // A new node for a link end starts with Restreint false and Constraint true.
                    if (esiste == false)
                    {
                        Node newnode = new Node();
                        newnode.NomeNodo = "Nodo_" + MainWindow.countnode;
                        newnode.Nodo = n;
                        newnode.Restreint = false;
                        newnode.Constraint = true;
                        MainWindow.listanodi.Add(newnode);
                        MainWindow.countnode++;
                        e.NameNode1 = newnode.NomeNodo;
                    }
                }

                // The second link end repeats the same lookup and creation with the same flags.
                esiste = false;
                if (MainWindow.listanodi.Count == 0)
                {
                    Node node = new Node();
                    node.NomeNodo = "Nodo_" + MainWindow.countnode;
                    node.Nodo = o;
                    node.Restreint = false;
                    node.Constraint = true;
                    MainWindow.listanodi.Add(node);
                    MainWindow.countnode++;
                    e.NameNode2 = node.NomeNodo;
                }
                else
                {
                    foreach (Node a in MainWindow.listanodi)
                    {
                        if (MainWindow.CheckNodeCoincidence(a.Nodo, o)) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            a.Constraint = true;
                            e.NameNode2 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node newnode = new Node();
                        newnode.NomeNodo = "Nodo_" + MainWindow.countnode;
                        newnode.Nodo = o;
                        newnode.Restreint = false;
                        newnode.Constraint = true;
                        MainWindow.listanodi.Add(newnode);
                        MainWindow.countnode++;
                        esiste = false;
                        e.NameNode2 = newnode.NomeNodo;
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same steps as crea_nodi on the _S_AVG lists, counter and element types. The two
        /// node sets are numbered independently, and a change made to one method does not carry
        /// over to the other.
        /// </summary>
        public void crea_nodi_S_AVG()
        {
            // Only the _S_AVG list and counter are reset; listanodi and countnode from crea_nodi
            // are left untouched.
            MainWindow.listanodi_S_AVG.Clear(); //pulisco la lista dei nodi
            MainWindow.countnode_S_AVG = 1;
            // Maschi_S_AVG ends are rounded, matched by exact equality and flagged exactly as in
            // crea_nodi: Restreint is true only for a new start point that nothing reaches later.
            foreach (Maschi_S_AVG m in MainWindow.listamaschi_S_AVG)
            {
                m.Nodo1M = MainWindow.RoundPoint(m.Nodo1M);
                m.Nodo2M = MainWindow.RoundPoint(m.Nodo2M);

                Point3D n = m.Nodo1M; //punto iniziale maschio
                Point3D o = m.Nodo2M; //punto finale maschio
                
                bool esiste = false;
                if (MainWindow.listanodi_S_AVG.Count == 0)
                {
                    Node_S_AVG node = new Node_S_AVG();
                    node.NomeNodo = "Node_" + MainWindow.countnode_S_AVG;
                    node.Nodo = n;
                    node.Restreint = true;
                    MainWindow.listanodi_S_AVG.Add(node);
                    MainWindow.countnode_S_AVG++;
                    m.NameNodo1 = node.NomeNodo;
                }
                else
                {
                    foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                    {
                        if (a.Nodo == n) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo1 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_S_AVG newnode = new Node_S_AVG();
                        newnode.NomeNodo = "Node_" + MainWindow.countnode_S_AVG;
                        newnode.Nodo = n;
                        newnode.Restreint = true;
                        MainWindow.listanodi_S_AVG.Add(newnode);
                        MainWindow.countnode_S_AVG++;
                        m.NameNodo1 = newnode.NomeNodo;
                    }
                }
                
                esiste = false;            
                if (MainWindow.listanodi_S_AVG.Count == 0)
                {
                    Node_S_AVG node = new Node_S_AVG();
                    node.NomeNodo = "Node_" + MainWindow.countnode_S_AVG;
                    node.Nodo = o;
                    node.Restreint = false;
                    MainWindow.listanodi_S_AVG.Add(node);
                    MainWindow.countnode_S_AVG++;
                    m.NameNodo2 = node.NomeNodo;
                }
                else
                {
                    foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                    {
                        if (a.Nodo == o) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo2 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_S_AVG newnode = new Node_S_AVG();
                        newnode.NomeNodo = "Node_" + MainWindow.countnode_S_AVG;
                        newnode.Nodo = o;
                        newnode.Restreint = false;
                        MainWindow.listanodi_S_AVG.Add(newnode);
                        MainWindow.countnode_S_AVG++;
                        esiste = false;
                        m.NameNodo2 = newnode.NomeNodo;
                    }
                }      
            }
            //creo nodi per fasce       
            foreach (Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
            {
                // The offset shift reads listanodi_temp_S_AVG rather than listanodi_temp. It
                // follows the same per-temporary-node counter rule, so it breaks early only when
                // one temporary node matches both ends.
                foreach (Node_temp_S_AVG nt in MainWindow.listanodi_temp_S_AVG)
                {
                    int counter = 0;
                    if (nt.Nodo == f.Nodo1F)
                    {
                        f.Nodo1F = new Point3D(Math.Round(f.Nodo1F.X - nt.offset.X, 6), Math.Round(f.Nodo1F.Y - nt.offset.Y, 6), Math.Round(f.Nodo1F.Z, 6));
                        f.offset1 = new Point3D(Math.Round(f.offset1.X + nt.offset.X, 6), Math.Round(f.offset1.Y + nt.offset.Y, 6), Math.Round(f.offset1.Z, 6));
                        counter++;
                    }
                    if (nt.Nodo == f.Nodo2F)
                    {
                        f.Nodo2F = new Point3D(Math.Round(f.Nodo2F.X - nt.offset.X, 6), Math.Round(f.Nodo2F.Y - nt.offset.Y, 6), Math.Round(f.Nodo2F.Z, 6));
                        f.offset2 = new Point3D(Math.Round(f.offset2.X + nt.offset.X, 6), Math.Round(f.offset2.Y + nt.offset.Y, 6), Math.Round(f.offset2.Z, 6));
                        counter++;
                    }
                    if (counter == 2)
                    {
                        break;
                    }
                }                
                f.Nodo1F = MainWindow.RoundPoint(f.Nodo1F);
                f.Nodo2F = MainWindow.RoundPoint(f.Nodo2F);
                f.offset1 = MainWindow.RoundPoint(f.offset1);
                f.offset2 = MainWindow.RoundPoint(f.offset2);
                // Fasce and cordoli of this set only look names up in listanodi_S_AVG and create
                // no nodes, so they cannot pick up nodes added by the elastic links below.
                foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                {
                    if (f.Nodo1F == a.Nodo)
                    {
                        f.NameNodo1 = a.NomeNodo;
                    }
                    if (f.Nodo2F == a.Nodo)
                    {
                        f.NameNodo2 = a.NomeNodo;
                    }
                }
            }
            //creo nodi per cordoli          
            foreach (Telaio_Cord_S_AVG t in MainWindow.listacordoli_S_AVG)
            {
                t.Nodo1C = MainWindow.RoundPoint(t.Nodo1C);
                t.Nodo2C = MainWindow.RoundPoint(t.Nodo2C);
                foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                {
                    if (t.Nodo1C == a.Nodo)
                    {                     
                        t.NameNodo1 = a.NomeNodo;
                    }
                    if (t.Nodo2C == a.Nodo)
                    {
                        t.NameNodo2 = a.NomeNodo;
                    }
                }
            }
            // Elastic links of this set also create Nodo_ nodes numbered from countnode_S_AVG, and
            // they mark every node they reach with Constraint true.
            foreach (ElasticLink_S_AVG e in MainWindow.listaElastic_S_AVG)
            {
                e.Node1 = MainWindow.RoundPoint(e.Node1);
                e.Node2 = MainWindow.RoundPoint(e.Node2);
                Point3D n = e.Node1; //punto iniziale Node
                Point3D o = e.Node2; //punto finale Node

                bool esiste = false;
                if (MainWindow.listanodi_S_AVG.Count == 0)
                {
                    Node_S_AVG node = new Node_S_AVG();
                    node.NomeNodo = "Nodo_" + MainWindow.countnode_S_AVG;
                    node.Nodo = n;
                    node.Restreint = false;
                    node.Constraint = true;
                    MainWindow.listanodi_S_AVG.Add(node);
                    MainWindow.countnode_S_AVG++;
                    e.NameNode1 = node.NomeNodo;
                }
                else
                {
                    foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                    {
                        if (MainWindow.CheckNodeCoincidence(a.Nodo, n)) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            a.Constraint = true;
                            e.NameNode1 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_S_AVG newnode = new Node_S_AVG();
                        newnode.NomeNodo = "Nodo_" + MainWindow.countnode_S_AVG;
                        newnode.Nodo = n;
                        newnode.Restreint = false;
                        newnode.Constraint = true;
                        MainWindow.listanodi_S_AVG.Add(newnode);
                        MainWindow.countnode_S_AVG++;
                        e.NameNode1 = newnode.NomeNodo;
                    }
                }

                esiste = false;
                if (MainWindow.listanodi_S_AVG.Count == 0)
                {
                    Node_S_AVG node = new Node_S_AVG();
                    node.NomeNodo = "Nodo_" + MainWindow.countnode_S_AVG;
                    node.Nodo = o;
                    node.Restreint = false;
                    node.Constraint = true;
                    MainWindow.listanodi_S_AVG.Add(node);
                    MainWindow.countnode_S_AVG++;
                    e.NameNode2 = node.NomeNodo;
                }
                else
                {
                    foreach (Node_S_AVG a in MainWindow.listanodi_S_AVG)
                    {
                        if (MainWindow.CheckNodeCoincidence(a.Nodo, o)) //true se il nodo esiste già
                        {
                            esiste = true;
                            a.Restreint = false;
                            a.Constraint = true;
                            e.NameNode2 = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_S_AVG newnode = new Node_S_AVG();
                        newnode.NomeNodo = "Nodo_" + MainWindow.countnode_S_AVG;
                        newnode.Nodo = o;
                        newnode.Restreint = false;
                        newnode.Constraint = true;
                        MainWindow.listanodi_S_AVG.Add(newnode);
                        MainWindow.countnode_S_AVG++;
                        esiste = false;
                        e.NameNode2 = newnode.NomeNodo;
                    }
                }
            }
        }
        /// <summary>
        /// Builds listanodi_M with purely numeric names ("1", "2", ...). Unlike the two methods
        /// above, nothing here is rounded before the exact comparisons, and only midpoint nodes are
        /// shared by coordinate.
        /// </summary>
        public void crea_nodi_M()
        {
            // Clearing the list and restarting at 1 reassigns the numeric names from scratch on
            // every call.
            MainWindow.listanodi_M.Clear();
            MainWindow.countnode_M = 1;
            foreach (Maschi_M m in MainWindow.listamaschi_M)
            {
                // The coordinates are used exactly as stored. Two midpoints meant to coincide
                // share a node only if all three coordinates are equal.
                Point3D n = m.Nodo1M; //punto 1 maschio
                Point3D o = m.Nodo2M; //punto 2 maschio
                Point3D q = m.Nodo_inf_M; //nodo punto medio lungo maschio inf
                Point3D r = m.Nodo_sup_M; //nodo punto medio lungo maschio sup
                // newnode1 and newnode2 hold the two end nodes that are created at the bottom of
                // this iteration.
                bool esiste = false;
                Node_M newnode1, newnode2;

                // The lower midpoint q is handled first. A new node for it gets Restreint true,
                // the only case in this method where a node is created with the flag set.
                if (MainWindow.listanodi_M.Count == 0)
                {
                    Node_M node = new Node_M();
                    node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    node.Nodo = q;
                    node.Restreint = true;
                    MainWindow.listanodi_M.Add(node);
                    MainWindow.countnode_M++;
                    m.NameNodo_inf_M = node.NomeNodo;
                }
                else
                {
                    foreach (Node_M a in MainWindow.listanodi_M)
                    {
                        // A midpoint can match any node already in the list, including an end node
                        // of an earlier element. On a match it clears that node's Restreint and
                        // reuses its name.
                        if (a.Nodo == q)
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo_inf_M = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_M newnode = new Node_M();
                        newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        newnode.Nodo = q;
                        newnode.Restreint = true;
                        MainWindow.listanodi_M.Add(newnode);
                        MainWindow.countnode_M++;
                        m.NameNodo_inf_M = newnode.NomeNodo;
                    }
                }
                
                // The upper midpoint r is looked up the same way, but a new node for it starts
                // with Restreint false.
                esiste = false;            
                if (MainWindow.listanodi_M.Count == 0)
                {
                    Node_M node = new Node_M();
                    node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    node.Nodo = r;
                    node.Restreint = false;
                    MainWindow.listanodi_M.Add(node);
                    MainWindow.countnode++;
                    m.NameNodo_sup_M = node.NomeNodo;
                }
                else
                {
                    foreach (Node_M a in MainWindow.listanodi_M)
                    {
                        if (a.Nodo == r)
                        {
                            esiste = true;
                            a.Restreint = false;
                            m.NameNodo_sup_M = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_M newnode = new Node_M();
                        newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        newnode.Nodo = r;
                        newnode.Restreint = false;
                        MainWindow.listanodi_M.Add(newnode);
                        MainWindow.countnode_M++;
                        esiste = false;
                        m.NameNodo_sup_M = newnode.NomeNodo;
                    }
                }
                // Both ends are added without any lookup, so a coordinate shared by two maschi
                // gets two separate nodes. When all four points of the first maschio differ, its
                // names are "1" for q, "2" for r, "3" for n and "4" for o.
                newnode1 = new Node_M();
                newnode1.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                newnode1.Nodo = n;
                newnode1.Restreint = false;
                MainWindow.listanodi_M.Add(newnode1);
                MainWindow.countnode_M++;
                m.NameNodo1_M = newnode1.NomeNodo;

                newnode2 = new Node_M();
                newnode2.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                newnode2.Nodo = o;
                newnode2.Restreint = false;
                MainWindow.listanodi_M.Add(newnode2);
                MainWindow.countnode_M++;
                m.NameNodo2_M = newnode2.NomeNodo;
            }

            foreach (Fasce_M ff in MainWindow.listafasce_M)
            {
                // Fasce whose H is below Variables.Hmin are skipped: no node is created for them
                // and this method leaves their name fields unset.
                if (ff.H >= Variables.Hmin)
                {
                    Point3D i = ff.Nodo1F_M; //punto 1 fascia
                    Point3D j = ff.Nodo2F_M; //punto 2 fascia
                    // The left and right midpoints p and s are shared by coordinate, while the
                    // ends i and j always get new nodes. Every node created for fasce starts with
                    // Restreint false.
                    Point3D p = ff.Nodo_sx_M; //nodo punto medio lungo fascia sx
                    Point3D s = ff.Nodo_dx_M; //nodo punto medio lungo fascia dx
                    bool esiste = false;
                    Node_M newnode1, newnode2;

                    if (MainWindow.listanodi_M.Count == 0)
                    {
                        Node_M node = new Node_M();
                        node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        node.Nodo = p;
                        node.Restreint = false;
                        MainWindow.listanodi_M.Add(node);
                        MainWindow.countnode_M++;
                        ff.NameNodo_sx = node.NomeNodo;
                    }
                    else
                    {
                        foreach (Node_M a in MainWindow.listanodi_M)
                        {
                            if (a.Nodo == p)
                            {
                                esiste = true;
                                a.Restreint = false;
                                ff.NameNodo_sx = a.NomeNodo;
                            }
                        }
                        if (esiste == false)
                        {
                            Node_M newnode = new Node_M();
                            newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                            newnode.Nodo = p;
                            newnode.Restreint = false;
                            MainWindow.listanodi_M.Add(newnode);
                            MainWindow.countnode_M++;
                            ff.NameNodo_sx = newnode.NomeNodo;
                        }
                    }

                    esiste = false;
                    if (MainWindow.listanodi_M.Count == 0)
                    {
                        Node_M node = new Node_M();
                        node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        node.Nodo = s;
                        node.Restreint = false;
                        MainWindow.listanodi_M.Add(node);
                        MainWindow.countnode_M++;
                        ff.NameNodo_dx = node.NomeNodo;
                    }
                    else
                    {
                        foreach (Node_M a in MainWindow.listanodi_M)
                        {
                            if (a.Nodo == s)
                            {
                                esiste = true;
                                a.Restreint = false;
                                ff.NameNodo_dx = a.NomeNodo;
                            }
                        }
                        if (esiste == false)
                        {
                            Node_M newnode = new Node_M();
                            newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                            newnode.Nodo = s;
                            newnode.Restreint = false;
                            MainWindow.listanodi_M.Add(newnode);
                            MainWindow.countnode_M++;
                            esiste = false;
                            ff.NameNodo_dx = newnode.NomeNodo;
                        }
                    }
                    // End nodes are appended after the midpoints. When both midpoints are new, a
                    // fascia's numbers run sx midpoint, dx midpoint, end 1, end 2.
                    newnode1 = new Node_M();
                    newnode1.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    newnode1.Nodo = i;
                    newnode1.Restreint = false;
                    MainWindow.listanodi_M.Add(newnode1);
                    MainWindow.countnode_M++;
                    ff.NameNodo1 = newnode1.NomeNodo;
                    newnode2 = new Node_M();
                    newnode2.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    newnode2.Nodo = j;
                    newnode2.Restreint = false;
                    MainWindow.listanodi_M.Add(newnode2);
                    MainWindow.countnode_M++;
                    ff.NameNodo2 = newnode2.NomeNodo;
                }
            }

            // Cordoli follow the fasce pattern without the height filter: midpoints w and x are
            // shared, ends u and v always get new nodes, and none is created with Restreint true.
            foreach (Telaio_Cord_M t in MainWindow.listacordoli_M)
            {
                Point3D u = t.Nodo1C_M; //punto 1 cordolo
                Point3D v = t.Nodo2C_M; //punto 2 cordolo
                Point3D w = t.NodoC_sx_M; //nodo punto medio lungo cordolo sx
                Point3D x = t.NodoC_dx_M; //nodo punto medio lungo cordolo dx
                bool esiste = false;
                Node_M newnode1, newnode2;

                if (MainWindow.listanodi_M.Count == 0)
                {
                    Node_M node = new Node_M();
                    node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    node.Nodo = w;
                    node.Restreint = false;
                    MainWindow.listanodi_M.Add(node);
                    MainWindow.countnode_M++;
                    t.NameNodo_sx = node.NomeNodo;
                }
                else
                {
                    foreach (Node_M a in MainWindow.listanodi_M)
                    {
                        if (a.Nodo == w)
                        {
                            esiste = true;
                            a.Restreint = false;
                            t.NameNodo_sx = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_M newnode = new Node_M();
                        newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        newnode.Nodo = w;
                        newnode.Restreint = false;
                        MainWindow.listanodi_M.Add(newnode);
                        MainWindow.countnode_M++;
                        t.NameNodo_sx = newnode.NomeNodo;
                    }
                }

                esiste = false;
                if (MainWindow.listanodi_M.Count == 0)
                {
                    Node_M node = new Node_M();
                    node.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                    node.Nodo = x;
                    node.Restreint = false;
                    MainWindow.listanodi_M.Add(node);
                    MainWindow.countnode_M++;
                    t.NameNodo_dx = node.NomeNodo;
                }
                else
                {
                    foreach (Node_M a in MainWindow.listanodi_M)
                    {
                        if (a.Nodo == x)
                        {
                            esiste = true;
                            a.Restreint = false;
                            t.NameNodo_dx = a.NomeNodo;
                        }
                    }
                    if (esiste == false)
                    {
                        Node_M newnode = new Node_M();
                        newnode.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                        newnode.Nodo = x;
                        newnode.Restreint = false;
                        MainWindow.listanodi_M.Add(newnode);
                        MainWindow.countnode_M++;
                        esiste = false;
                        t.NameNodo_dx = newnode.NomeNodo;
                    }
                }
                newnode1 = new Node_M();
                newnode1.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                newnode1.Nodo = u;
                newnode1.Restreint = false;
                MainWindow.listanodi_M.Add(newnode1);
                MainWindow.countnode_M++;
                t.NameNodo1 = newnode1.NomeNodo;
                newnode2 = new Node_M();
                newnode2.NomeNodo = Convert.ToString(MainWindow.countnode_M);
                newnode2.Nodo = v;
                newnode2.Restreint = false;
                MainWindow.listanodi_M.Add(newnode2);
                MainWindow.countnode_M++;
                t.NameNodo2 = newnode2.NomeNodo;
            }

            // Links create no nodes; each end takes the name of a node with exactly the same
            // coordinates. Because end nodes are never merged, several nodes can share a
            // coordinate. The scan keeps the last match in list order and clears Restreint on
            // every match.
            foreach (Link_M l in MainWindow.listalink_M)
            {
                foreach (Node_M a in MainWindow.listanodi_M)
                {
                    // A link end that matches no node keeps its previous NameNodo_1 or NameNodo_2
                    // value.
                    if (l.Nodo_1 == a.Nodo)
                    {
                        l.NameNodo_1 = a.NomeNodo;
                        a.Restreint = false;
                    }
                    if (l.Nodo_2 == a.Nodo)
                    {
                        l.NameNodo_2 = a.NomeNodo;
                        a.Restreint = false;
                    }
                }
            }
        }
    }
}
