/*
 * Turns the walls in MainWindow.listapareti and the levels in Definizione_Parametri.listliv into a
 * frame model of spandrels, piers and nodes, published in Gv.ListSpandrels, Gv.ListPiers and
 * Gv.ListNodes. Each wall's finestre rows become Openings, and walls are grouped into facades by
 * equal anglP and equal perpendicular offset of their line. Spandrels are then created above and
 * below openings and merged in pairs across a slab within a facade. Piers are cut between
 * openings, nodes are created where piers on the same level touch, and each pier finally gets a
 * lower and an upper node. The steps must run in this order, since each reads fields the previous
 * one wrote on the shared walls, piers and nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telaio_equivalente.Objects;
using System.Windows;
using System.Windows.Controls;
using systemcolors = System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Documents;
using System.Xml.Schema;
using Telaio_equivalente;
using Nodes = Telaio_equivalente.Nodes;
using Piers = Telaio_equivalente.Piers;
using Spandrels = Telaio_equivalente.Spandrels;

namespace Telaio_equivalente
{
    partial class CreaMesh
    {
        /// <summary>
        /// Rebuilds the whole model on each call: the Gv lists are replaced, the wall facade flags
        /// are reset and all element and node names restart at 1. It also rounds every entry of
        /// each wall's finestre matrix to 6 digits in place, so the walls' own arrays change.
        /// </summary>
        public void creaMeshNew()
        {
            // Empties the shared element lists on MainWindow and, below, restarts each numbering
            // counter at 1, so a new run carries over no elements or numbers from an earlier one.
            MainWindow.listafasce.Clear();
            MainWindow.listamaschi.Clear();
            MainWindow.listacordoli.Clear();

            //Mesh da visualizzare
            MainWindow.listafasce_M.Clear();
            MainWindow.listamaschi_M.Clear();
            MainWindow.listacordoli_M.Clear();

            //mesh da scrivere in sap
            MainWindow.listafasce_S_AVG.Clear();
            MainWindow.listamaschi_S_AVG.Clear();
            MainWindow.listacordoli_S_AVG.Clear();

            //mesh da visualizzare
            MainWindow.listafasce_M_AVG.Clear();
            MainWindow.listamaschi_M_AVG.Clear();
            MainWindow.listacordoli_M_AVG.Clear();


            MainWindow.countmaschio = 1;
            MainWindow.countfasce = 1;
            MainWindow.countcordolo = 1;

            // Da visualizzare
            MainWindow.countmaschio_M = 1;
            MainWindow.countfasce_M = 1;
            MainWindow.countcordolo_M = 1;

            // Da scrivere in SAP
            MainWindow.countmaschio_S_AVG = 1;
            MainWindow.countfasce_S_AVG = 1;
            MainWindow.countcordolo_S_AVG = 1;

            //da visualizzare
            MainWindow.countmaschio_M_AVG = 1;
            MainWindow.countfasce_M_AVG = 1;
            MainWindow.countcordolo_M_AVG = 1;

            // The temporary node list and both link lists are emptied as well.
            MainWindow.listanodi_temp.Clear();


            MainWindow.listalink_M.Clear();

            //meshlink da visualizzazione
            MainWindow.listalink_M_AVG.Clear();




            List<Facade> listaFacade;

            // Length tolerance used twice: openings shorter than this are dropped, and a pier end
            // whose distance to another pier's segment is at most this counts as touching it.
            double toll = 0.005;
            int nedge = MainWindow.listapareti.Count;

            int i;

            #region ModelloFacciate

            // Fresh lists replace any from an earlier run; nodes are appended during pier merging,
            // while spandrels and piers are assigned as whole lists at the end of their steps.
            Gv.ListNodes = new List<Nodes>();
            Gv.ListSpandrels= new List<Spandrels>();
            Gv.ListPiers = new List<Piers>();

            

            // First pass: every wall's finestre rows are turned into Openings objects and stored
            // in its OpeningList.
            for (i = 0; i < nedge; i++)
            {
                Pareti tmpParete = MainWindow.listapareti[i];
                List < Openings > tempOpening= new List<Openings>();
                // Each row describes one opening; the columns read are 2 (H_top), 3 (H_bot), 4 and
                // 5 (NodeI x, y) and 6 and 7 (NodeJ x, y). The rounding below writes back into
                // this same array.
                double [,]tempOpenings=tmpParete.finestre;
                for (int j =0; j < tempOpenings.GetLength(0); j ++)
                {
                    for (int d = 0; d < tempOpenings.GetLength(1); d ++) 
                    { 
                        tempOpenings[j, d]= Math.Round(tempOpenings[j, d], 6);
                    }


                    Openings tmpOpening = new Openings();
                    tmpOpening.NodeI = new System.Windows.Point(tempOpenings[j, 4], tempOpenings[j, 5]);
                    tmpOpening.NodeJ = new System.Windows.Point(tempOpenings[j, 6], tempOpenings[j, 7]);
                    tmpOpening.H_bot = tempOpenings[j, 3];
                    tmpOpening.H_top= tempOpenings[j, 2];
                    tmpOpening.IDwall = i;
                    double L_opening = Math.Sqrt(Math.Pow(tmpOpening.NodeJ.X - tmpOpening.NodeI.X, 2) + Math.Pow(tmpOpening.NodeJ.Y - tmpOpening.NodeI.Y, 2));
                    // CosDir and SenDir are the x and y components of the unit vector from NodeI
                    // to NodeJ; for NodeI (0,0) and NodeJ (0,3) they are 0 and 1.
                    tmpOpening.CosDir = Math.Round((tmpOpening.NodeJ.X - tmpOpening.NodeI.X) / L_opening, 6);
                    tmpOpening.SenDir = Math.Round((tmpOpening.NodeJ.Y - tmpOpening.NodeI.Y) / L_opening, 6);

                    // Rotated X is the coordinate along the opening and rotated Y the
                    // perpendicular offset; with direction (0,1), the point (2,5) maps to (5,-2).
                    tmpOpening.NodeI_Rot = new System.Windows.Point((tmpOpening.NodeI.X * tmpOpening.CosDir + tmpOpening.NodeI.Y * tmpOpening.SenDir), (-tmpOpening.NodeI.X * tmpOpening.SenDir + tmpOpening.NodeI.Y * tmpOpening.CosDir));
                    tmpOpening.NodeJ_Rot = new System.Windows.Point((tmpOpening.NodeJ.X * tmpOpening.CosDir + tmpOpening.NodeJ.Y * tmpOpening.SenDir), (-tmpOpening.NodeJ.X * tmpOpening.SenDir + tmpOpening.NodeJ.Y * tmpOpening.CosDir));

                    // Directions are computed before this length check, so a zero-length opening
                    // gets NaN components from 0/0, but it is dropped here and never reaches
                    // OpeningList.
                    if (L_opening > toll) { tempOpening.Add(tmpOpening); }
                }
                tmpParete.OpeningList=tempOpening;
                // Reset so that the facade grouping below assigns every wall again on each run.
                tmpParete.FacadeAssign = false;
            }

            // Second pass: groups walls into facades, each holding the indices of walls on one
            // line.
            listaFacade = new List<Facade>();
            int nFacade = 0;

            for (int i_wall = 0; i_wall < nedge; i_wall++)
            {
                Pareti curWall = MainWindow.listapareti[i_wall];

                // A wall not yet assigned opens a new facade and collects every later unassigned
                // wall on the same line. Walls already collected are skipped, so each wall ends up
                // in exactly one facade.
                if (curWall.FacadeAssign == false)
                {
                    Facade tmpFacade = new Facade();
                    tmpFacade.IDwall = new List<int>() { i_wall };
                    // nFacade is the index this facade will have once it is added at the end of
                    // the loop, because nothing is added to listaFacade in between; the first
                    // facade gets 0.
                    nFacade = listaFacade.Count;
                    curWall.IDfacade= nFacade;
                    tmpFacade.Spandrel = new List<Spandrels>();

                    for (int nextWall = i_wall+1 ; nextWall < nedge; nextWall++)
                    {
                        Pareti newWall = MainWindow.listapareti[nextWall];
                        if (newWall.FacadeAssign == false)
                        {

                            // anglP must match exactly; only then are the two line offsets
                            // compared.
                            if (curWall.anglP== newWall.anglP)
                            {

                                double x1_input = curWall.Nodo1.X;
                                double y1_input = curWall.Nodo1.Y;
                                double x2_input = curWall.Nodo2.X;
                                double y2_input =    curWall.Nodo2.Y;
                                double L_input_x = x2_input - x1_input;
                                double L_input_y = y2_input - y1_input;
                                double L_input_Beam = Math.Sqrt(L_input_x * L_input_x + L_input_y * L_input_y);

                                // The components are rounded to 6 digits, as for the openings.
                                // SenDir holds the x component and CosDir the y component.
                                double SenDir = Math.Round(L_input_x / L_input_Beam, 6);
                                double CosDir = Math.Round(L_input_y / L_input_Beam, 6);

                                double x1_Rot = (x1_input * SenDir + y1_input * CosDir);
                                // y1_Rot is the signed perpendicular distance of the wall's line
                                // from the origin, the same for every point of that line. Example:
                                // a wall from (0,2) to (4,2) gives SenDir 1, CosDir 0 and y1_Rot
                                // 2; a wall from (5,2) to (9,2) also gives 2, while one along y =
                                // 3 gives 3.
                                double y1_Rot = (-x1_input * CosDir + y1_input * SenDir);
                                double x2_Rot = x2_input * SenDir + y2_input * CosDir;
                                double y2_Rot = -x2_input * CosDir + y2_input * SenDir;


                                x1_input = newWall.Nodo1.X;
                                y1_input = newWall.Nodo1.Y;
                                x2_input = newWall.Nodo2.X;
                                y2_input = newWall.Nodo2.Y;
                                L_input_x = x2_input - x1_input;
                                L_input_y = y2_input - y1_input;
                                L_input_Beam = Math.Sqrt(L_input_x * L_input_x + L_input_y * L_input_y);

                                double SenDir_new = Math.Round(L_input_x / L_input_Beam, 6);
                                double CosDir_new = Math.Round(L_input_y / L_input_Beam, 6);

                                double x1_Rot_new = (x1_input* SenDir_new + y1_input * CosDir_new);
                                  double y1_Rot_new = (-x1_input * CosDir_new + y1_input * SenDir_new);
                                  double x2_Rot_new = x2_input* SenDir_new + y2_input * CosDir_new;
                                  double y2_Rot_new = -x2_input * CosDir_new + y2_input* SenDir_new;


                                // The comparison uses the offsets rounded to 6 digits with no
                                // tolerance, so collinear walls whose offsets differ in the sixth
                                // decimal end up in different facades.
                                if (Math.Round(y1_Rot, 6) == Math.Round(y1_Rot_new, 6))
                                {
                                    tmpFacade.IDwall.Add(nextWall);
                                    newWall.FacadeAssign = true;

                                    nFacade = listaFacade.Count;
                                    newWall.IDfacade = nFacade; 
                                }  
                            }
                        }
                        // Stores the wall back at its index, so that the FacadeAssign and IDfacade
                        // set on the local variable reach the list.
                        MainWindow.listapareti[nextWall]= newWall;
                    }
                    listaFacade.Add(tmpFacade);
                    curWall.FacadeAssign = true;

                    MainWindow.listapareti[i_wall] = curWall;
                }
            }

            // nspandrel numbers spandrels over all facades in creation order; these names are
            // provisional, because the merge step renames every kept spandrel.
            int nspandrel = 0;

            for (int i_facade = 0; i_facade < listaFacade.Count; i_facade++)

            {

                Facade curFacade = listaFacade[i_facade];



                for (int next = 0; next < curFacade.IDwall.Count; next++)

                {

                    int IDWall = curFacade.IDwall[next];



                    Pareti curWall = MainWindow.listapareti[IDWall];





                    double zbase = 0;

                    double ztop = 0;

                    int idlvl = 0;



                    // zbase takes the level's Quota and ztop Quota minus Altezza, so Quota 3 and
                    // Altezza 3 give zbase 3 and ztop 0; idlvl is the level's 1-based position. If
                    // no level name matches, both heights stay 0 and idlvl ends at the level
                    // count.
                    foreach (Livelli lvl in Definizione_Parametri.listliv)

                    {

                        idlvl++;

                        if (lvl.Name == curWall.Livello)

                        {

                            zbase = lvl.Quota;

                            ztop = lvl.Quota - lvl.Altezza;

                            break;

                        }

                    }



                    // Openings are visited in OpeningList order, which is the finestre row order
                    // without the dropped rows.
                    for (int win = 0; win < curWall.OpeningList.Count; win++)

                    {

                        Openings curWin = curWall.OpeningList[win];

                        // An opening with positive H_bot gets a spandrel below it, centred H_bot/2
                        // above ztop; with ztop 0 and H_bot 0.9 the centroid is at 0.45.
                        if (curWin.H_bot > 0)
                        {

                            Spandrels sp;

                            sp = new Spandrels();

                            nspandrel++;

                            sp.Name = "Spandrel_" + System.Convert.ToString(nspandrel);

                            double cx = Math.Round((curWin.NodeI.X + curWin.NodeJ.X) * 0.5, 6);

                            double cy = Math.Round((curWin.NodeI.Y + curWin.NodeJ.Y) * 0.5, 6);

                            double cz = Math.Round(ztop + curWin.H_bot * 0.5, 6);



                            sp.H = Math.Round(curWin.H_bot * 1, 6);

                            sp.Centroid = new Point3D(cx, cy, cz);

                            sp.NodeI = new Point3D(curWin.NodeI.X, curWin.NodeI.Y, cz);

                            sp.NodeJ = new Point3D(curWin.NodeJ.X, curWin.NodeJ.Y, cz);

                            // Both offsets hold +H_bot/2, the distance from the spandrel axis down
                            // to ztop.
                            sp.Offset_I = new Point3D(0, 0, Math.Round(curWin.H_bot * 0.5, 6));

                            sp.Offset_J = new Point3D(0, 0, Math.Round(curWin.H_bot * 0.5, 6));

                            // A bottom spandrel belongs to the level below, so the bottom spandrel
                            // of the wall at position 2 gets Level 1.
                            sp.Level = idlvl - 1;



                            sp.merged = false;



                            curFacade.Spandrel.Add(sp);

                        }



                        // An opening with positive H_top gets a spandrel above it, hanging H_top/2
                        // below zbase; with zbase 3 and H_top 0.6 the centroid is at 2.7 and both
                        // offsets are -0.3. An opening with both heights positive yields two
                        // spandrels.
                        if (curWin.H_top > 0)

                        {

                            Spandrels sp;

                            sp = new Spandrels();

                            nspandrel++;

                            sp.Name = "Spandrel_" + System.Convert.ToString(nspandrel);

                            double cx = Math.Round((curWin.NodeI.X + curWin.NodeJ.X) * 0.5, 6);

                            double cy = Math.Round((curWin.NodeI.Y + curWin.NodeJ.Y) * 0.5, 6);

                            double cz = Math.Round(zbase - curWin.H_top * 0.5, 6);



                            sp.H = Math.Round(curWin.H_top * 1, 6);

                            sp.Centroid = new Point3D(cx, cy, cz);

                            sp.NodeI = new Point3D(curWin.NodeI.X, curWin.NodeI.Y, cz);

                            sp.NodeJ = new Point3D(curWin.NodeJ.X, curWin.NodeJ.Y, cz);

                            sp.Offset_I = new Point3D(0, 0, Math.Round(-curWin.H_top * 0.5, 6));

                            sp.Offset_J = new Point3D(0, 0, Math.Round(-curWin.H_top * 0.5, 6));

                            // Level idlvl matches the idlvl - 1 of a bottom spandrel on the next
                            // level up, which is what lets the merge step pair them across the
                            // slab between those levels.
                            sp.Level = idlvl;



                            sp.merged = false;



                            curFacade.Spandrel.Add(sp);

                        }

                    }

                }

            }

            #endregion
            #region MergeSpandrel

            // Every spandrel of every facade goes into TotSpandrel exactly once, either on its own
            // or inside one merged spandrel with a single partner; no merging happens across
            // facades.
            List <Spandrels> TotSpandrel = new List <Spandrels>();
            int nspandel=0;
            for (int i_facade = 0; i_facade < listaFacade.Count; i_facade++)
            {
                Facade curFacade=listaFacade[i_facade];
                for(int i_sp =0; i_sp<curFacade.Spandrel.Count;i_sp++)
                {
                    Spandrels curSpandrel = curFacade.Spandrel[i_sp];
                    // Spandrels that an earlier one already took as a partner carry merged = true
                    // and are skipped here.
                    if(curSpandrel.merged == false)
                    {
                        Point curNodeI= new Point( curSpandrel.NodeI.X, curSpandrel.NodeI.Y );
                        Point curNodeJ = new Point(curSpandrel.NodeJ.X, curSpandrel.NodeJ.Y);
                        double x = curNodeJ.X - curNodeI.X;
                        double y = curNodeJ.Y - curNodeI.Y;
                        double lplin = Math.Sqrt (Math.Pow(x, 2)+Math.Pow(y, 2));
                        // Here too the directions are rounded to 6 digits.
                        double SenDir = Math.Round(x / lplin, 6);
                        double CosDir = Math.Round(y / lplin, 6);
                        // Rotated X is the coordinate along the spandrel; the smaller and larger
                        // of the two ends give its extent on that axis.
                        Point curNodeI_r= new Point( (curNodeI.X * SenDir + curNodeI.Y * CosDir), (-curNodeI.X * CosDir + curNodeI.Y * SenDir));
                        Point curNodeJ_r = new Point((curNodeJ.X * SenDir + curNodeJ.Y * CosDir), (-curNodeJ.X * CosDir + curNodeJ.Y * SenDir));
                        Spandrels NewSpandrel = new Spandrels();
                        bool mergedsp = false;
                        int curLevel = curSpandrel.Level;
                        // Only later spandrels are searched, and the first one that passes the
                        // test is taken (break), so each spandrel merges with at most one partner.
                        for (int j_sp = i_sp+1; j_sp <curFacade.Spandrel.Count;j_sp++)
                        {
                            Spandrels nextSapndrel = curFacade.Spandrel[j_sp];
                            int nextLevel = nextSapndrel.Level;
                            // A spandrel already merged with an earlier one is not merged again.
                            if (curLevel == nextLevel && nextSapndrel.merged == false)
                            {
                                double z_slab = 0;
                                int id_new_lvl=0;
                                // z_slab is the Quota of the level at 1-based position nextLevel.
                                // For Level 0 no position matches, so it stays 0.
                                foreach (Livelli lvl in Definizione_Parametri.listliv)
                                {
                                    id_new_lvl++;
                                    if (id_new_lvl == nextLevel) {
                                        z_slab = lvl.Quota;
                                        break;
                                    } 
                                }
                                Point nextNodeI = new Point(nextSapndrel.NodeI.X, nextSapndrel.NodeI.Y);
                                Point nextNodeJ = new Point(nextSapndrel.NodeJ.X, nextSapndrel.NodeJ.Y);
                                // x, y, lplin, SenDir and CosDir are overwritten with the
                                // candidate's values. The current spandrel's rotated ends were
                                // computed earlier, and from here on lplin is the candidate's
                                // length.
                                x = nextNodeJ.X - nextNodeI.X;
                                y = nextNodeJ.Y- nextNodeI.Y;
                                lplin = Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
                                SenDir = Math.Round(x / lplin, 6);
                                CosDir = Math.Round(y / lplin, 6);
                                Point nextNodeI_r = new Point((nextNodeI.X * SenDir + nextNodeI.Y * CosDir), (-nextNodeI.X * CosDir + nextNodeI.Y * SenDir));
                                Point nextNodeJ_r = new Point((nextNodeJ.X * SenDir + nextNodeJ.Y * CosDir), (-nextNodeJ.X * CosDir + nextNodeJ.Y * SenDir));

                                // x1 and x3 bound the current spandrel and x2 and x4 the
                                // candidate. beta is the gap between them: the candidate's start
                                // minus the current's end when the current starts first, otherwise
                                // the current's start minus the candidate's end. Overlapping
                                // extents give a negative beta; a current 0..1.2 and a candidate
                                // 1.5..3.0 give 0.3.
                                double x1 = Math.Min(curNodeI_r.X, curNodeJ_r.X);
                                double x2 = Math.Min(nextNodeI_r.X, nextNodeJ_r.X);
                                double x3 = Math.Max(curNodeI_r.X, curNodeJ_r.X);
                                double x4 = Math.Max(nextNodeI_r.X, nextNodeJ_r.X);
                                double beta;
                                if(x1<= x2)
                                {
                                    beta = x2 - x3;
                                }
                                else { beta = x1 - x4; }
                                // A merge happens when one spandrel lies below the slab at z_slab
                                // and the other above it, and the gap is at most half the
                                // candidate's length. With a 1.5 candidate, a gap of up to 0.75
                                // still merges.
                                if(beta <= lplin/2 && (curSpandrel.Centroid.Z - z_slab) * (nextSapndrel.Centroid.Z - z_slab) < 0)
                                {
                                    Point N1i = new Point((curNodeI_r.X + nextNodeI_r.X) * 0.5, (curNodeI_r.Y + nextNodeI_r.Y) * 0.5);
                                    Point N2i = new Point((curNodeJ_r.X + nextNodeJ_r.X) * 0.5, (curNodeJ_r.Y + nextNodeJ_r.Y) * 0.5);

                                    Point tmpNodeI = new Point(Math.Round(N1i.X * SenDir - N1i.Y * CosDir, 6), Math.Round((N1i.X * CosDir + N1i.Y * SenDir), 6));
                                    Point tmpNodeJ = new Point(Math.Round(N2i.X * SenDir - N2i.Y * CosDir, 6), Math.Round((N2i.X * CosDir + N2i.Y * SenDir), 6));

                                    // Worked example: a 0.6 top spandrel at 2.7 and a 0.9 bottom
                                    // spandrel at 3.45 give z_new 3.075 and H 1.5. With z_slab 3,
                                    // the offset is 0.075.
                                    double z_new = Math.Round((curSpandrel.Centroid.Z+ nextSapndrel.Centroid.Z)*0.5,6);
                                    NewSpandrel.NodeI = new Point3D(tmpNodeI.X, tmpNodeI.Y, z_new);
                                    NewSpandrel.NodeJ = new Point3D(tmpNodeJ.X, tmpNodeJ.Y, z_new);
                                    NewSpandrel.Centroid = new Point3D(Math.Round((tmpNodeI.X + tmpNodeJ.X)*0.5,6), Math.Round((tmpNodeI.Y + tmpNodeJ.Y) * 0.5, 6), z_new);
                                    // The merged height is the sum of both parts' heights.
                                    NewSpandrel.H = curSpandrel.H + nextSapndrel.H;
                                    // Unlike single spandrels, whose offsets are half their
                                    // height, a merged spandrel's offsets measure from its axis to
                                    // the slab at z_slab.
                                    NewSpandrel.Offset_I = new Point3D(0, 0, Math.Round((z_new - z_slab),6));
                                    NewSpandrel.Offset_J = new Point3D(0, 0, Math.Round((z_new - z_slab), 6));




                                    NewSpandrel.Level = curSpandrel.Level;
                                    // Both flags are set and written back into the facade list, so
                                    // the outer loop skips the partner when it reaches it.
                                    curSpandrel.merged= true;
                                    nextSapndrel.merged= true;
                                    
                                    curFacade.Spandrel [i_sp] = curSpandrel;
                                    curFacade.Spandrel[j_sp] = nextSapndrel;
                                    mergedsp= true;
                                    break;
                                }
                            }
                        }


                        // nspandel counts output spandrels, so names run Spandrel_1, Spandrel_2
                        // and so on without gaps, with or without merges. For an unmerged
                        // spandrel, NewSpandrel is named but not added.
                        nspandel++;
                        NewSpandrel.Name = "Spandrel_" + System.Convert.ToString(nspandel);
                        if (mergedsp == true) { TotSpandrel.Add(NewSpandrel); }
                        else
                        {
                            curSpandrel.Name = "Spandrel_" + System.Convert.ToString(nspandel); TotSpandrel.Add(curSpandrel);
                        }

                    }
                }
            }


            // Replaces the list set at the start with the merged result.
            Gv.ListSpandrels = TotSpandrel;

            #endregion


            #region CreazionePilastri
            // Third pass: cuts each wall into piers and records their heights, offsets and facade.
            List<Piers> tmpPierList = new List<Piers>();
            int nPier = 0;


            for (int i_wall  =0; i_wall  < nedge; i_wall++)
            {

                Pareti curWall = MainWindow.listapareti[i_wall];

                double zbase = 0;

                double ztop = 0;

                int idlvl = 0;



                // zbase, ztop and idlvl are found as in the spandrel step.
                foreach (Livelli lvl in Definizione_Parametri.listliv)

                {

                    idlvl++;

                    if (lvl.Name == curWall.Livello)
                    {
                        zbase = lvl.Quota;

                        ztop = lvl.Quota - lvl.Altezza;
                        break;

                    }

                }

                List<Openings> OpeningList= curWall.OpeningList;
                int nWindows= OpeningList.Count;

                Point WallNode1= new Point (curWall.Nodo1.X, curWall.Nodo1.Y);
                Point WallNode2 = new Point(curWall.Nodo2.X, curWall.Nodo2.Y);

                // A wall with openings splits into nWindows + 1 piers around them; a wall without
                // openings yields one pier along its whole length.
                if (nWindows > 0)
                {

                    // The direction comes from the first opening, with its x component in SenDir
                    // and its y component in CosDir, as for walls; the same rotation is then
                    // applied to the start point of every opening of this wall.
                    double SenDir = OpeningList[0].CosDir;
                    double CosDir = OpeningList[0].SenDir;
                    Point WallNode1_r = new Point(Math.Round(WallNode1.X * SenDir + WallNode1.Y * CosDir, 6), Math.Round((-WallNode1.X * CosDir + WallNode1.Y * SenDir), 6));
                   

                    // Crea lista di punti nodo1 finestra ruotati
                    List <Point> OpeningNode1_r = new List <Point>();
                    // The rotated start points of the openings and WallNode1_r are passed to
                    // UtilGG.ReorderList, and its result ord_idx is used below as the order in
                    // which openings are walked from WallNode1 to WallNode2.
                    for(int i_finestra  =0; i_finestra  < nWindows; i_finestra ++)
                    {
                        Point tmpOpening = new Point();
                        tmpOpening.X= Math.Round(OpeningList[i_finestra].NodeI.X * SenDir + OpeningList[i_finestra].NodeI.Y * CosDir,6);
                        tmpOpening.Y= Math.Round((-OpeningList[i_finestra].NodeI.X * CosDir + OpeningList[i_finestra].NodeI.Y * SenDir),6);

                        OpeningNode1_r.Add(tmpOpening);

                    }

                    //riordino la lista di finestre disponendole lungo x
                    int[] ord_idx = UtilGG.ReorderList(OpeningNode1_r, WallNode1_r);


                    Point NodeI;
                    Point NodeJ;
                    // Runs for i_point from 0 to nWindows inclusive. Each pier spans from the end
                    // of the previous opening to the start of the next; the first starts at
                    // WallNode1 and the last ends at WallNode2. With two openings the piers are
                    // WallNode1 to open1.NodeI, open1.NodeJ to open2.NodeI, and open2.NodeJ to
                    // WallNode2.
                    for (int i_point  = 0; !(i_point  > nWindows); i_point++)
                    {
                        double top_append=0;
                        double bot_append=0;


                        if (i_point == 0)
                        {
                            NodeI = WallNode1;
                        }
                        else
                        {
                           NodeI = OpeningList[ord_idx[i_point - 1]].NodeJ;
                            top_append = top_append + OpeningList[ord_idx[i_point - 1]].H_top;
                            bot_append = bot_append + OpeningList[ord_idx[i_point - 1]].H_bot;
                        }

                        if (i_point == nWindows)
                        {
                            NodeJ = WallNode2;
                        }
                        else
                        {

                            NodeJ = OpeningList[ord_idx[i_point]].NodeI;
                            top_append = top_append + OpeningList[ord_idx[i_point]].H_top;
                            bot_append = bot_append + OpeningList[ord_idx[i_point]].H_bot;
                        }

                        // Halving makes each append the mean of the neighbouring openings'
                        // heights, with a missing neighbour counting as 0: H_top 0.6 and 0.4 on
                        // either side give 0.5, while 0.6 next to a wall end gives 0.3.
                        top_append = Math.Round(top_append * 0.5,6);
                        bot_append = Math.Round(bot_append * 0.5,6);





                        Piers tmpPier= new Piers();

                        tmpPier.NodeI=NodeI;
                        tmpPier.NodeJ=NodeJ;




                        double cx = Math.Round((NodeI.X + NodeJ.X) * 0.5,6);

                        double cy = Math.Round((NodeI.Y + NodeJ.Y) * 0.5,6);

                        // The pier's clear height is the level height zbase - ztop minus both
                        // appends; with 3, a top append of 0.5 and a bottom append of 0.9 it is
                        // 1.6, and the centroid sits at ztop + 0.9 + 0.8 = 1.7.
                        double l_pier = Math.Round(zbase - ztop - top_append - bot_append,6) ;

                        double cz = Math.Round(ztop + bot_append + l_pier * 0.5,6);






                        tmpPier.Centroid = new Point3D(cx, cy, cz);




                        // Pier names are numbered over all walls in wall order and, within a wall,
                        // in the walking order set by ord_idx.
                        nPier++;

                        tmpPier.Name =  "Pier_" + System.Convert.ToString(nPier); 

                        // The pier's CosDir receives the x component and its SenDir the y
                        // component, the same orientation the openings store.
                        tmpPier.CosDir = SenDir;

                        tmpPier.SenDir = CosDir;

                        tmpPier.Thickness = curWall.S;

                        tmpPier.H = l_pier;

                        // Ztop plus Offset_top gives the pier's upper end; the level's lower
                        // elevation plus Offset_bot gives its lower end.
                        tmpPier.Offset_top = new Point3D(0, 0, -top_append);

                        tmpPier.Offset_bot = new Point3D(0, 0, bot_append);

                        // Ztop holds the level's upper elevation zbase, which the node step uses
                        // as the height of the nodes it creates.
                        tmpPier.Ztop = zbase;

                        tmpPier.lvlname=curWall.Livello;
                        tmpPier.IDwall= i_wall ;
                        // IDfacade links the pier to the facade grouping and is the key the node
                        // assignment filters on.
                        tmpPier.IDfacade = curWall.IDfacade;


                        tmpPierList.Add(tmpPier);
                        
                    }




                }
                else
                {
                    //creo un pilastro senza la finestra

                    double top_append = 0;

                    double bot_append = 0;
                    Point tmpNodeI = new Point();
                    Point tmpNodeJ = new Point();
                    tmpNodeI = WallNode1;

                    tmpNodeJ = WallNode2;

                   


                    // Without openings, the direction comes from the wall's own end points, with
                    // the x component in SenDir and the y component in CosDir.
                    double x_distanza = tmpNodeJ.X - tmpNodeI.X;
                    double y_distanza = tmpNodeJ.Y - tmpNodeI.Y;
                    double lpierr = Math.Sqrt(x_distanza * x_distanza + y_distanza * y_distanza);



                    double SenDir = Math.Round(x_distanza / lpierr, 6);
                    double CosDir = Math.Round(y_distanza / lpierr, 6);




                    // Both appends are zero here, so the pier's height is the full level height
                    // zbase - ztop and its centroid is at mid height.
                    top_append = Math.Round(top_append * 0.5,6);
                    bot_append = Math.Round(bot_append * 0.5,6);

                    Piers tmpPier = new Piers();
                    tmpPier.NodeI = tmpNodeI;
                    tmpPier.NodeJ = tmpNodeJ;




                    double cx = Math.Round((tmpNodeI.X + tmpNodeJ.X) * 0.5,6);

                    double cy = Math.Round((tmpNodeI.Y + tmpNodeJ.Y) * 0.5,6);

                    double l_pier = Math.Round(zbase - ztop - top_append - bot_append,6);

                    double cz = Math.Round(ztop + bot_append + l_pier * 0.5,6);






                    tmpPier.Centroid = new Point3D(cx, cy, cz);






                    nPier++;

                    tmpPier.Name = "Pier_" + System.Convert.ToString(nPier); 

                    tmpPier.CosDir = SenDir;

                    tmpPier.SenDir = CosDir;

                    tmpPier.Thickness = curWall.S;

                    tmpPier.H = l_pier;

                    tmpPier.Offset_top = new Point3D(0, 0, -top_append);

                    tmpPier.Offset_bot = new Point3D(0, 0, bot_append);

                    tmpPier.Ztop = zbase;

                    tmpPier.lvlname = curWall.Livello;



                    tmpPier.IDwall=i_wall ;
                    tmpPier.IDfacade= curWall.IDfacade;

                    tmpPierList.Add(tmpPier);





                }
        }

            #endregion


            #region MergeNodi
            // Fourth pass: each pair of piers is compared once (k after i), and only pairs with
            // the same lvlname are tested for contact.
            int npierr= tmpPierList.Count ;

            for (int i_pier  = 0; i_pier  < npierr; i_pier++)
            {
                Piers curPier = tmpPierList[i_pier];
                Point NodeI = curPier.NodeI;
                Point NodeJ = curPier.NodeJ;

                // CONTROLLA NODI COMUNI TRA DUE PILASTRI SULLO STESSO LIVELLO

                int j_pier = tmpPierList.Count;
                for (int k_pier  = i_pier + 1; k_pier  < j_pier; k_pier++)
                {
                    Piers nextPier = tmpPierList[k_pier];
                    Point NextNodeI = nextPier.NodeI;
                    Point NextNodeJ = nextPier.NodeJ;
                    string CurLvlName = curPier.lvlname; 
                    string NextLvlName = nextPier.lvlname;
                    if (CurLvlName == NextLvlName)
                    {
                        double d1 = MainWindow.FindDistanceToSegmentG(NodeI, NextNodeI, NextNodeJ, out Point pt_clos_1);
                        double d2 = MainWindow.FindDistanceToSegmentG(NodeJ, NextNodeI, NextNodeJ, out Point pt_clos_2);

                        double d1B = MainWindow.FindDistanceToSegmentG(NextNodeI, NodeI, NodeJ, out Point pt_closB_1);
                        double d2B = MainWindow.FindDistanceToSegmentG(NextNodeJ, NodeI, NodeJ, out Point pt_closB_2);

                        // Lists that are still null are created before any branch adds to them.
                        if (curPier.InterNode == null) { curPier.InterNode = new List<string>(); }
                        if (curPier.InterPier == null) { curPier.InterPier = new List<string>(); }
                        if (nextPier.InterNode == null) { nextPier.InterNode = new List<string>(); }
                        if (nextPier.InterPier == null) { nextPier.InterPier = new List<string>(); }
                        if (curPier.InterNodeBase == null) { curPier.InterNodeBase = new List<string>(); }
                        if (nextPier.InterNodeBase == null) { nextPier.InterNodeBase = new List<string>(); }

                        // The pier whose segment is touched, here nextPier, records the other pier
                        // in InterPier and the new node in InterNode; in the d1B and d2B branches
                        // the roles swap and curPier records them.
                        if (d1 <= toll)
                        {
                            nextPier.InterPier.Add(curPier.Name);

                            Nodes newNode = new Nodes();
                            // Gv.ListNodes is only appended to during a run, so a name built from
                            // count + 1 is unique and equals the node's position plus one.
                            int nameindex = Gv.ListNodes.Count+1;

                            newNode.Name = "N" + System.Convert.ToString(nameindex);

                            nextPier.InterNode.Add(newNode.Name);

                            // The node sits at the touching end's plan position at the level's
                            // upper elevation curPier.Ztop. When both piers share a facade, its
                            // facade list holds that ID twice.
                            newNode.Coord = new Point3D(NodeI.X, NodeI.Y, curPier.Ztop);

                            newNode.LvlName = curPier.lvlname;

                            newNode.Piers = new List<string>() { curPier.Name, nextPier.Name };
                            newNode.facade= new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                           

                            Gv.ListNodes.Add(newNode);

                            // On Level_1 a second node at z = 0, tagged Level_0, marks the base
                            // under the same point. Level_1 piers later take their lower end from
                            // these base nodes, because the downward search is skipped for them.
                            if (newNode.LvlName == "Level_1")
                            {
                                Nodes tmpNode2 = new Nodes();
                                nameindex = Gv.ListNodes.Count + 1;
                                tmpNode2.Name = "N" + System.Convert.ToString(nameindex);
                                tmpNode2.Coord = new Point3D(NodeI.X, NodeI.Y, 0);
                                tmpNode2.Piers = new List<string>() { curPier.Name, nextPier.Name };
                                tmpNode2.LvlName = "Level_0";
                                tmpNode2.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                                Gv.ListNodes.Add(tmpNode2);
                                nextPier.InterNodeBase.Add(tmpNode2.Name);
                            }

                            // Stores the updated pier back at its index in tmpPierList.
                            tmpPierList[k_pier] = nextPier;


                        }else if (d2 <= toll)
                        {
                            nextPier.InterPier.Add(curPier.Name);

                            Nodes newNode = new Nodes();
                            int nameindex = Gv.ListNodes.Count+1;

                            newNode.Name = "N" + System.Convert.ToString(nameindex);

                            nextPier.InterNode.Add(newNode.Name);

                            // Same as the d1 branch, except that the node is placed at the current
                            // pier's NodeJ.
                            newNode.Coord = new Point3D(NodeJ.X, NodeJ.Y, curPier.Ztop);
                            newNode.LvlName = curPier.lvlname;
                            newNode.Piers = new List<string>() { curPier.Name, nextPier.Name };
                            newNode.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };

                            Gv.ListNodes.Add(newNode);

                            if (newNode.LvlName == "Level_1")
                            {
                                Nodes tmpNode2 = new Nodes();
                                nameindex = Gv.ListNodes.Count + 1;
                                tmpNode2.Name = "N" + System.Convert.ToString(nameindex);
                                tmpNode2.Coord = new Point3D(NodeJ.X, NodeJ.Y, 0);
                                tmpNode2.Piers = new List<string>() { curPier.Name, nextPier.Name };
                                tmpNode2.LvlName = "Level_0";
                                tmpNode2.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                                Gv.ListNodes.Add(tmpNode2);
                                nextPier.InterNodeBase.Add(tmpNode2.Name);
                            }


                            tmpPierList[k_pier] = nextPier;
                        }else if (d1B <= toll)
                        {
                            curPier.InterPier.Add(nextPier.Name);

                            Nodes newNode = new Nodes();
                            int nameindex = Gv.ListNodes.Count + 1;

                            newNode.Name = "N" + System.Convert.ToString(nameindex);

                            curPier.InterNode.Add(newNode.Name);

                            // Here an end of the next pier touches the current pier's segment, so
                            // the node takes that end's position and curPier records the link.
                            newNode.Coord = new Point3D(NextNodeI.X, NextNodeI.Y, curPier.Ztop);
                           
                            newNode.LvlName = curPier.lvlname;


                            newNode.Piers = new List<string>() { curPier.Name, nextPier.Name };
                            newNode.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };

                            Gv.ListNodes.Add(newNode);

                            if (newNode.LvlName == "Level_1")
                            {
                                Nodes tmpNode2 = new Nodes();
                                nameindex = Gv.ListNodes.Count + 1;
                                tmpNode2.Name = "N" + System.Convert.ToString(nameindex);
                                tmpNode2.Coord = new Point3D(NextNodeI.X, NextNodeI.Y, 0);
                                tmpNode2.Piers = new List<string>() { curPier.Name, nextPier.Name };
                                tmpNode2.LvlName = "Level_0";
                                tmpNode2.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                                Gv.ListNodes.Add(tmpNode2);
                                curPier.InterNodeBase.Add(tmpNode2.Name);
                            }

                            // Stores the updated current pier back at its index.
                            tmpPierList[i_pier] = curPier;

                        }else if (d2B <= toll)
                        {
                            curPier.InterPier.Add(nextPier.Name);

                            Nodes newNode = new Nodes();
                            int nameindex = Gv.ListNodes.Count + 1;

                            newNode.Name = "N" + System.Convert.ToString(nameindex);

                            curPier.InterNode.Add(newNode.Name);

                            // Same as the d1B branch, using the next pier's NodeJ.
                            newNode.Coord = new Point3D(NextNodeJ.X, NextNodeJ.Y, curPier.Ztop);
                            
                            newNode.LvlName = curPier.lvlname;

                            newNode.Piers = new List<string>() { curPier.Name, nextPier.Name };
                            newNode.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                           

                            Gv.ListNodes.Add(newNode);

                            if (newNode.LvlName == "Level_1")
                            {
                                Nodes tmpNode2 = new Nodes();
                                nameindex = Gv.ListNodes.Count + 1;
                                tmpNode2.Name = "N" + System.Convert.ToString(nameindex); 
                                tmpNode2.Coord = new Point3D(NextNodeJ.X, NextNodeJ.Y, 0);
                                tmpNode2.Piers = new List<string>() { curPier.Name, nextPier.Name };
                                tmpNode2.LvlName = "Level_0";
                                tmpNode2.facade = new List<int>() { curPier.IDfacade, nextPier.IDfacade };
                                Gv.ListNodes.Add(tmpNode2);
                                curPier.InterNodeBase.Add(tmpNode2.Name);
                            }

                            tmpPierList[i_pier] = curPier;

                        }
                    }
                }
               
            }

            #endregion
            #region AssegnoNodi

            // Last pass: for each pier, gathers candidate nodes and picks the lower one as
            // FEMNodeI and the upper one as FEMNodeJ.
            int npier = tmpPierList.Count;

            for (int i_pier = 0; i_pier < npier; i_pier++)
            {
                Piers curPier = tmpPierList[i_pier];
                string pierName = curPier.Name;
                List<Nodes> PierNodes = new List<Nodes>();



                // nNodes is read before any own node is added below, so the downward search only
                // looks at nodes that existed when this pier's turn began.
                int nNodes = Gv.ListNodes.Count;
                for (int i_node = 0; i_node < nNodes; i_node++)
                {
                    Nodes curNode = Gv.ListNodes[i_node];

                    // A node is a candidate for every pier named in its Piers list.
                    for (int nextpier = 0; nextpier < curNode.Piers.Count; nextpier++)

                    {
                        string Pier2Name = curNode.Piers[nextpier];
                        if (pierName == Pier2Name)
                        {

                            PierNodes.Add(curNode);

                        }
                    }

                }


                // A pier that touches no other pier, such as one between two openings, gets its own
                // node at its centre at the level's upper elevation, and on Level_1 a base node at
                // z = 0 too, as the merge step gives the others.
                if (PierNodes.Count == 0)
                {
                    Nodes ownNode = new Nodes();
                    ownNode.Name = "N" + System.Convert.ToString(Gv.ListNodes.Count + 1);
                    ownNode.Coord = new Point3D(curPier.Centroid.X, curPier.Centroid.Y, curPier.Ztop);
                    ownNode.LvlName = curPier.lvlname;
                    ownNode.Piers = new List<string>() { curPier.Name };
                    ownNode.facade = new List<int>() { curPier.IDfacade };
                    Gv.ListNodes.Add(ownNode);
                    PierNodes.Add(ownNode);
                    if (ownNode.LvlName == "Level_1")
                    {
                        Nodes baseNode = new Nodes();
                        baseNode.Name = "N" + System.Convert.ToString(Gv.ListNodes.Count + 1);
                        baseNode.Coord = new Point3D(curPier.Centroid.X, curPier.Centroid.Y, 0);
                        baseNode.LvlName = "Level_0";
                        baseNode.Piers = new List<string>() { curPier.Name };
                        baseNode.facade = new List<int>() { curPier.IDfacade };
                        Gv.ListNodes.Add(baseNode);
                        PierNodes.Add(baseNode);
                    }
                }

                int nPierNodes = PierNodes.Count;

                // For piers not on Level_1, the search below adds, for each node the pier already
                // has, the facade node nearest to a point H below that node.
                if (curPier.lvlname != "Level_1")
                {
                    // The loop runs only over the first nPierNodes entries, so nodes added inside
                    // it are not searched from again.
                    for (int i_pnode = 0; i_pnode < nPierNodes; i_pnode++)
                    {
                        List<double> CdtLoc = new List<double>();
                        List<int> IDfNodes = new List<int>();
                        Nodes tmpNode= PierNodes[i_pnode];
                        int facade_id= curPier.IDfacade;
                        
                        // Candidates are all nodes whose facade list contains the pier's facade; a
                        // node that lists that facade twice is scored twice with the same
                        // distance.
                        for (int i_loc=0; i_loc< nNodes;i_loc++)
                        {
                            Nodes curNode= Gv.ListNodes[i_loc];
                            double hPier = curPier.H;
                            List<int> curNodeFacade = curNode.facade;
                            for (int j = 0; j < curNodeFacade.Count; j++)
                            {
                                if (curNodeFacade[j] == facade_id)
                                {
                                    double distx = tmpNode.Coord.X - curNode.Coord.X;
                                    double disty = tmpNode.Coord.Y - curNode.Coord.Y;
                                    // The pier's node is lowered by the pier height before
                                    // measuring. A node at z 6 with H 2.1 is measured from z 3.9,
                                    // so a node straight below at z 3 scores 0.9 and the node
                                    // itself scores 2.1.
                                    double distz = tmpNode.Coord.Z - hPier - curNode.Coord.Z;
                                    double lp = Math.Sqrt(Math.Pow(distx, 2) + Math.Pow(disty, 2) + Math.Pow(distz, 2));
                                    CdtLoc.Add(lp);
                                    IDfNodes.Add(i_loc);
                                    
                                }


                            }
                        }
                        // Keeps the strictly smallest distance, so ties go to the earlier node;
                        // with no candidate, best_id stays 0 and Gv.ListNodes[0] is added.
                        int n_dist= IDfNodes.Count;
                        double best_match= double.MaxValue;
                        int best_id=0;
                        for(int dst=0; dst< n_dist; dst++)
                        {
                            if (CdtLoc[dst] < best_match)
                            {
                                best_match= CdtLoc[dst];
                                best_id= IDfNodes[dst];
                            }
                        }
                        // The chosen node can already be in PierNodes; such a duplicate does not
                        // change the nearest choice below.
                        PierNodes.Add(Gv.ListNodes[best_id]);




                    }
                   
                }


                int npnode = PierNodes.Count;
                double bestMatch1z = double.MaxValue;
                double bestMatch2z = double.MaxValue;
                int bestMatch1=0;

                
                int bestMatch2 = 0;
                // Splits PierNodes into nodes above the centroid (distz > 0) and nodes at or below
                // it, and keeps the nearest of each by 3D distance to the centroid.
                for (int i_nod = 0; i_nod < npnode; i_nod++)
                {
                   
                   
                    double distx = PierNodes[i_nod].Coord.X - curPier.Centroid.X;
                    double disty = PierNodes[i_nod].Coord.Y - curPier.Centroid.Y;
                    double distz = PierNodes[i_nod].Coord.Z - curPier.Centroid.Z;
                    double distance = Math.Sqrt(Math.Pow(distx, 2) + Math.Pow(disty, 2) + Math.Pow(distz, 2));
                    if (distz >0)
                    {
                        if (distance < bestMatch1z)
                        {
                            bestMatch1z = distance;

                            bestMatch1 = i_nod;

                        }

                    }
                    else 
                    {
                  
                        if (distance < bestMatch2z)
                        {
                            bestMatch2z = distance;
                           
                            bestMatch2 = i_nod;

                        }
                     }

                    

                }

               

                // With no candidate above or below, that end falls back to PierNodes[0].
                Nodes Node1 = PierNodes[bestMatch1];
                Nodes Node2 = PierNodes[bestMatch2];

                // The nearest node at or below the centroid becomes FEMNodeI, and the nearest node
                // above it becomes FEMNodeJ.
                curPier.FEMNodeI = Node2.Name;
                curPier.FEMNodeJ = Node1.Name;

                tmpPierList[i_pier] = curPier;
            }

            // Publishes the piers with their node links; together with the spandrel and node
            // lists, this is the result of the method.
            Gv.ListPiers = tmpPierList;


            #endregion

        }
    }
}
