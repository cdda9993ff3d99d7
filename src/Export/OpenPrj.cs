/*
 * Reloads a whole project from an .efp XML file the user picks, replacing the in-memory model held
 * in static lists on Definizione_Parametri, Variables and MainWindow. Loading goes ahead only once
 * the user confirms the dialog and the XML parses. The lists are then emptied, and each section of
 * the file is read in turn: material_ACC, material_CLS and material_MUR entries, sections, levels,
 * walls and floor loads. Each element becomes a new object whose fields are set by matching its
 * child element names, and the objects are appended in file order. The main window is then
 * refreshed so its combo boxes and controls show the new lists.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Xml;
using devDept.Geometry;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Has no fields; all the state it changes is static on other classes, so an instance serves
    /// only to call openprj.
    /// </summary>
    class OpenPrj
    {

        /// <summary>
        /// Runs on the calling thread; the dialog is modal, so the method waits until the user
        /// picks a file or closes the dialog.
        /// </summary>
        public void openprj()
        {
            OpenFileDialog myopenFileDialog = new OpenFileDialog();
            // Only files with the .efp extension are listed, the same extension Saveprj uses for
            // its default file name.
            myopenFileDialog.Filter = "MEF project (*.efp)|*.efp";
            bool? result = myopenFileDialog.ShowDialog();

            // ShowDialog returns a nullable bool; only an explicit true, from the user confirming
            // a file, lets loading go ahead, while false or null leaves everything untouched.
            if (result == true)
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external resources the file refers to,
                // such as a DTD or external entities; only the file's own content is parsed.
                xmlDoc.XmlResolver = null;
                // A file that is not well-formed XML makes Load throw, and nothing in this method
                // catches it; the current model is then left as it was.
                xmlDoc.Load(myopenFileDialog.FileName);

                // Materials and ring-beam sections live in two lists each, here and in Variables.
                // Both are cleared only once the file is read, and then filled together below, so
                // they hold the same entries at the same indices.
                Definizione_Parametri.listacc.Clear();
                Definizione_Parametri.listcls.Clear();
                Definizione_Parametri.listmur.Clear();
                Definizione_Parametri.listcord.Clear();
                Definizione_Parametri.listliv.Clear();

                // Walls and floor loads are kept only on MainWindow, and levels only on
                // Definizione_Parametri; neither has a matching list in Variables.
                MainWindow.listapareti.Clear();
                MainWindow.listafloor.Clear();

                Variables.Mat_clsList.Clear();
                Variables.Mat_murList.Clear();
                Variables.Mat_accList.Clear();
                Variables.Mat_cordoliList.Clear();

                // SelectNodes with an absolute path returns an empty list when nothing matches, so
                // a file without this section leaves the list empty instead of failing.
                XmlNodeList nodeMatAcc = xmlDoc.SelectNodes("/project/Materials/material_ACC");
                foreach (XmlNode node in nodeMatAcc)
                {
                    Mat_acc mymaterial = new Mat_acc();
                    // Child elements are matched by name in any order. An element with no matching
                    // branch, such as the Tipo element Saveprj writes first, is skipped. A field
                    // with no element keeps whatever value the new object starts with.
                    foreach (XmlNode property in node.ChildNodes)
                    {
                        if (property.Name == "Name") { mymaterial.Name = property.InnerText; }
                        else if (property.Name == "Fy") { mymaterial.Fy = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "E") { mymaterial.E = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "dens") { mymaterial.Dens = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "ID") { mymaterial.ID = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "FC") { mymaterial.FC = Convert.ToDouble(property.InnerText); }
                    }
                    Definizione_Parametri.listacc.Add(mymaterial);
                    Variables.Mat_accList.Add(mymaterial);
                }

                // Follows the same pattern as material_ACC, with Fm, Ft and Strain in place of Fy.
                // Name comparisons are case-sensitive, so this block needs Dens with a capital D
                // while material_ACC reads dens.
                XmlNodeList nodeMatCls = xmlDoc.SelectNodes("/project/Materials/material_CLS");
                foreach (XmlNode node in nodeMatCls)
                {
                    Mat_cls mymaterial = new Mat_cls();
                    foreach (XmlNode property in node.ChildNodes)
                    {
                        if (property.Name == "Name") { mymaterial.Name = property.InnerText; }
                        else if (property.Name == "Fm") { mymaterial.Fm = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Ft") { mymaterial.Ft = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "E") { mymaterial.E = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Strain") { mymaterial.Strain = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Dens") { mymaterial.Dens = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "ID") { mymaterial.ID = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "FC") { mymaterial.FC = Convert.ToDouble(property.InnerText); }
                    }
                    Definizione_Parametri.listcls.Add(mymaterial);
                    Variables.Mat_clsList.Add(mymaterial);
                }

                // material_MUR adds Poiss, Tau and FormTagl; FormTagl is kept as text, while the
                // others are parsed as numbers.
                XmlNodeList nodeMatMur = xmlDoc.SelectNodes("/project/Materials/material_MUR");
                foreach (XmlNode node in nodeMatMur)
                {
                    Mat_mur mymaterial = new Mat_mur();
                    foreach (XmlNode property in node.ChildNodes)
                    {
                        if (property.Name == "Name") { mymaterial.Name = property.InnerText; }
                        else if (property.Name == "Fm") { mymaterial.Fm = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Ft") { mymaterial.Ft = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "E") { mymaterial.E = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Poiss") { mymaterial.Poiss = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Strain") { mymaterial.Strain = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Dens") { mymaterial.Dens = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Tau") { mymaterial.Tau = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "FormTagl") { mymaterial.FormTagl = property.InnerText; }
                        else if (property.Name == "ID") { mymaterial.ID = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "FC") { mymaterial.FC = Convert.ToDouble(property.InnerText); }
                    }
                    Definizione_Parametri.listmur.Add(mymaterial);
                    Variables.Mat_murList.Add(mymaterial);
                }

                //Sezioni cordoli
                XmlNodeList nodechordList = xmlDoc.SelectNodes("/project/Sections_chord/section");
                // Each section element becomes one Cordoli. MaterialeCls and MaterialeAcc are
                // stored as plain text, so a section refers to a material only by that string, and
                // it is not checked against the materials just loaded.
                foreach (XmlNode nodechord in nodechordList)
                {
                    Cordoli chordcls = new Cordoli();
                    foreach (XmlNode property in nodechord.ChildNodes)
                    {
                        if (property.Name == "Name") { chordcls.Name = property.InnerText; }
                        else if (property.Name == "Altezza") { chordcls.Altezza = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Base") { chordcls.Base = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Copriferro") { chordcls.Copriferro = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Nfinf") { chordcls.Nfinf = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Fiinf") { chordcls.Fiinf = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Nfsup") { chordcls.Nfsup = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Fisup") { chordcls.Fisup = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Nbr") { chordcls.Nbr = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Pstaff") { chordcls.Pstaff = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Fistaff") { chordcls.Fistaff = Convert.ToDouble(property.InnerText); }

                        else if (property.Name == "MaterialeCls") { chordcls.MaterialeCls = property.InnerText; }
                        else if (property.Name == "MaterialeAcc") { chordcls.MaterialeAcc = property.InnerText; }                        
                    }
                    Definizione_Parametri.listcord.Add(chordcls);
                    Variables.Mat_cordoliList.Add(chordcls);
                }

                //Livelli
                XmlNodeList nodeLivelli = xmlDoc.SelectNodes("/project/Levels/level");
                // A level carries only Name, Altezza and Quota, and it goes into listliv alone.
                foreach (XmlNode nodeLivello in nodeLivelli)
                {
                    Livelli mylivello = new Livelli();
                    foreach (XmlNode property in nodeLivello.ChildNodes)
                    {
                        if (property.Name == "Name") { mylivello.Name = property.InnerText; }
                        else if (property.Name == "Altezza") { mylivello.Altezza = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Quota") { mylivello.Quota = Convert.ToDouble(property.InnerText); }                        
                    }
                    Definizione_Parametri.listliv.Add(mylivello);
                }

                //Pareti
                XmlNodeList nodePareteList = xmlDoc.SelectNodes("/project/Pareti/par");
                // A wall refers to its level, material and section by the strings Livello, MatPar
                // and SezCord and by the number ID_Mat; none of these is looked up here.
                foreach (XmlNode nodePar in nodePareteList)
                {
                    Pareti wall = new Pareti();
                    // ifin counts the Finestra elements read so far for this wall and selects the
                    // row of wall.finestre that the next one fills; it starts again at zero for
                    // each wall.
                    int ifin = 0;                    
                    foreach (XmlNode property in nodePar.ChildNodes)
                    {
                        if (property.Name == "Name") { wall.Name = property.InnerText; }
                        else if (property.Name == "ID") { wall.ID = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "Nodo1")
                        {
                            // The point is filled locally and then assigned as a whole, so a
                            // missing X or Y leaves that coordinate at 0.
                            System.Windows.Point p = new System.Windows.Point();
                            foreach (XmlNode node in property)
                            {
                                if (node.Name == "X") { p.X = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "Y") { p.Y = Convert.ToDouble(node.InnerText); }
                            }
                            wall.Nodo1 = p;
                        }
                        else if (property.Name == "Nodo2")
                        {
                            System.Windows.Point p = new System.Windows.Point();
                            foreach (XmlNode node in property)
                            {
                                if (node.Name == "X") { p.X = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "Y") { p.Y = Convert.ToDouble(node.InnerText); }
                            }
                            wall.Nodo2 = p;
                        }
                        else if (property.Name == "S") { wall.S = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "H") { wall.H = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "n_finestre") { wall.n_finestre = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "Finestra")
                        {                            
                            // Each POS_k child sets column k of the current row, for k from 0 to
                            // 8; a missing POS_k leaves that cell as it was.
                            foreach (XmlNode node in property)
                            {
                                if (node.Name == "POS_0") { wall.finestre[ifin, 0] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_1") { wall.finestre[ifin, 1] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_2") { wall.finestre[ifin, 2] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_3") { wall.finestre[ifin, 3] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_4") { wall.finestre[ifin, 4] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_5") { wall.finestre[ifin, 5] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_6") { wall.finestre[ifin, 6] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_7") { wall.finestre[ifin, 7] = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "POS_8") { wall.finestre[ifin, 8] = Convert.ToDouble(node.InnerText); }
                            }
                            // Moving on after each Finestra places windows in rows 0, 1, 2 and so
                            // on in file order, so three Finestra elements fill rows 0 to 2. The
                            // count comes from the elements themselves and is not compared with
                            // n_finestre.
                            ifin++;
                        }
                        else if (property.Name == "Livello") { wall.Livello = property.InnerText; }
                        else if (property.Name == "MatPar") { wall.MatPar = property.InnerText; }
                        else if (property.Name == "ID_Mat") { wall.ID_Mat = Convert.ToInt32(property.InnerText); }
                        else if (property.Name == "Cord") { wall.Cord = Convert.ToBoolean(property.InnerText); }                        
                        else if (property.Name == "SezCord") { wall.SezCord = property.InnerText; }
                        else if (property.Name == "anglP") { wall.anglP = Convert.ToDouble(property.InnerText); }
                    }
                    // A wall is added only after all its children are read, so an exception
                    // partway through a wall keeps that wall out of the list.
                    MainWindow.listapareti.Add(wall);
                }

                // load floors
                XmlNodeList nodecLoadList = xmlDoc.SelectNodes("/project/Load/floor");
                // Each floor element becomes a FloorLoad, and its Nodo children, in file order,
                // become the points of List_node.
                foreach (XmlNode nodeload in nodecLoadList)
                {
                    FloorLoad loadcls = new FloorLoad();
                    foreach (XmlNode property in nodeload.ChildNodes)
                    {
                        if (property.Name == "Name") { loadcls.Name = property.InnerText; }                        
                        else if (property.Name == "Livello") { loadcls.Livello = property.InnerText; }
                        else if (property.Name == "Dir") { loadcls.Dir = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Perc_dir") { loadcls.Perc_dir = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "G1") { loadcls.G1 = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "PsiG1") { loadcls.PsiG1 = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "G2") { loadcls.G2 = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "PsiG2") { loadcls.PsiG2 = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Q") { loadcls.Q = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "PsiQ") { loadcls.PsiQ = Convert.ToDouble(property.InnerText); }
                        else if (property.Name == "Constraint") { loadcls.Constraint = Convert.ToBoolean(property.InnerText); }
                        else if (property.Name == "Nodo")
                        {
                            // The point starts at the origin and only X and Y are read back, so
                            // its remaining coordinate stays 0.
                            Point2D p = new Point3D(0, 0, 0);
                            foreach (XmlNode node in property)
                            {
                                if (node.Name == "X") { p.X = Convert.ToDouble(node.InnerText); }
                                else if (node.Name == "Y") { p.Y = Convert.ToDouble(node.InnerText); }
                            }
                            // Points are appended, so List_node gains one point per Nodo element;
                            // four Nodo elements, for example, give four points.
                            loadcls.List_node.Add(p);
                        }
                    }
                    MainWindow.listafloor.Add(loadcls);
                }
                // final refresh
                ((System.Windows.Application.Current.MainWindow as MainWindow)).refresh_all_combobox();
                ((System.Windows.Application.Current.MainWindow as MainWindow)).enable_all();

                // Reached only after the whole file has loaded; a cancelled dialog or an exception
                // earlier leaves the flag unchanged.
                MainWindow.isfirsttime = false;
            }
        }
    }
}
