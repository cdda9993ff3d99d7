/*
 * Writes the current project model to an indented UTF-8 XML file in the format OpenPrj.openprj
 * reads back. Saveprj goes through the static lists on Definizione_Parametri and MainWindow in a
 * fixed order: material_ACC, material_CLS and material_MUR entries, sections, levels, walls, then
 * floor loads. It writes one child element per field under a single project root. Numbers and
 * booleans become text through Convert.ToString, and the element names match the ones the loader
 * looks for.
 */
using devDept.Geometry;
using System;
using System.Xml;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Holds no state; each call to Saveprj writes a complete file from the static lists.
    /// </summary>
    public class SavePrjClass
    {
        /// <summary>
        /// Without an argument the file is Untitled.efp, resolved against the current working
        /// directory. Any file already at that path is deleted first, so the new content replaces
        /// it entirely.
        /// </summary>
        public void Saveprj(string filename = "Untitled.efp")
        {
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            // Passing false leaves out the byte order mark, so the file starts directly with the
            // XML declaration.
            settings.Encoding = new System.Text.UTF8Encoding(false);
            settings.Indent = true;

            // The writer holds the file open until Close at the end. Every WriteStartElement below
            // is paired with a WriteEndElement, so the nesting is complete before the file is
            // closed.
            XmlWriter writer = XmlWriter.Create(filename, settings);

            writer.WriteStartDocument();
            writer.WriteStartElement("project");
            
            //Materials
            writer.WriteStartElement("Materials");
            int j = 0;
            foreach (Mat_acc material in Definizione_Parametri.listacc)
            {
                writer.WriteStartElement("material_ACC");
                                              
                // openprj ignores Tipo because its loader has no branch for that name; on load,
                // the element tag material_ACC alone decides the material type.
                writer.WriteElementString("Tipo", "Acciaio"); // 0
                writer.WriteElementString("Name", material.Name); // 1
                writer.WriteElementString("Fy", Convert.ToString(material.Fy)); // 2
                writer.WriteElementString("E", Convert.ToString(material.E)); // 3
                writer.WriteElementString("dens", Convert.ToString(material.Dens)); // 4
                writer.WriteElementString("ID", Convert.ToString(material.ID)); // 5
                writer.WriteElementString("FC", Convert.ToString(material.FC)); // 6
                
                writer.WriteEndElement();
                j = j + 1;
            }

            foreach (Mat_cls material in Definizione_Parametri.listcls)
            {
                writer.WriteStartElement("material_CLS");
                
                writer.WriteElementString("Tipo", "Cls");
                writer.WriteElementString("Name", material.Name);
                writer.WriteElementString("Fm", Convert.ToString(material.Fm));
                writer.WriteElementString("Ft", Convert.ToString(material.Ft));
                writer.WriteElementString("E", Convert.ToString(material.E));
                writer.WriteElementString("Strain", Convert.ToString(material.Strain));
                // Written as Dens with a capital D to match the branch openprj uses for
                // material_CLS.
                writer.WriteElementString("Dens", Convert.ToString(material.Dens));
                writer.WriteElementString("ID", Convert.ToString(material.ID));
                writer.WriteElementString("FC", Convert.ToString(material.FC)); // 8
                
                writer.WriteEndElement();
                j = j + 1;
            }

            foreach (Mat_mur material in Definizione_Parametri.listmur)
            {
                writer.WriteStartElement("material_MUR");

                writer.WriteElementString("Tipo", "Muratura");
                writer.WriteElementString("Name", material.Name);
                writer.WriteElementString("Fm", Convert.ToString(material.Fm));
                writer.WriteElementString("Ft", Convert.ToString(material.Ft));
                writer.WriteElementString("E", Convert.ToString(material.E));
                writer.WriteElementString("Poiss", Convert.ToString(material.Poiss));
                writer.WriteElementString("Strain", Convert.ToString(material.Strain));
                writer.WriteElementString("Dens", Convert.ToString(material.Dens));
                writer.WriteElementString("Tau", Convert.ToString(material.Tau));
                // Convert.ToString on a string returns that same string, so FormTagl is stored as
                // its own text.
                writer.WriteElementString("FormTagl", Convert.ToString(material.FormTagl));
                writer.WriteElementString("ID", Convert.ToString(material.ID));
                writer.WriteElementString("FC", Convert.ToString(material.FC));
                
                writer.WriteEndElement();
                j = j + 1;
            }
            // Closes Materials; all three material kinds share this one parent, which is why each
            // of the loader's material paths starts with /project/Materials.
            writer.WriteEndElement();

            //Sezioni cordoli
            writer.WriteStartElement("Sections_chord");
            int k = 0;
            foreach (Cordoli cordolo in Definizione_Parametri.listcord)
            {
                writer.WriteStartElement("section");
                writer.WriteElementString("Name", cordolo.Name);
                writer.WriteElementString("Altezza", Convert.ToString(cordolo.Altezza));
                writer.WriteElementString("Base", Convert.ToString(cordolo.Base));
                writer.WriteElementString("Copriferro", Convert.ToString(cordolo.Copriferro));
                writer.WriteElementString("Nfinf", Convert.ToString(cordolo.Nfinf));
                writer.WriteElementString("Fiinf", Convert.ToString(cordolo.Fiinf));
                writer.WriteElementString("Nfsup", Convert.ToString(cordolo.Nfsup));
                writer.WriteElementString("Fisup", Convert.ToString(cordolo.Fisup));
                writer.WriteElementString("Nbr", Convert.ToString(cordolo.Nbr));
                writer.WriteElementString("Pstaff", Convert.ToString(cordolo.Pstaff));
                writer.WriteElementString("Fistaff", Convert.ToString(cordolo.Fistaff));
                // A section's materials are saved as their text only, the form in which openprj
                // reads them back.
                writer.WriteElementString("MaterialeCls", Convert.ToString(cordolo.MaterialeCls));
                writer.WriteElementString("MaterialeAcc", Convert.ToString(cordolo.MaterialeAcc));
                
                writer.WriteEndElement();
                k = k + 1;
            }
            writer.WriteEndElement();

            //Livelli
            writer.WriteStartElement("Levels");
            int i = 0;
            // Levels are written in list order and reloaded in that same order, so an index into
            // listliv points to the same level after a save and reload.
            foreach (Livelli livello in Definizione_Parametri.listliv)
            {
                writer.WriteStartElement("level");
                writer.WriteElementString("Name", livello.Name);
                writer.WriteElementString("Altezza", Convert.ToString(livello.Altezza));
                writer.WriteElementString("Quota", Convert.ToString(livello.Quota));
                
                writer.WriteEndElement();
                i = i + 1;
            }
            writer.WriteEndElement();

            //Pareti
            writer.WriteStartElement("Pareti");
            int w = 0;
            foreach (Pareti parete in MainWindow.listapareti)
            {
                writer.WriteStartElement("par");
                writer.WriteElementString("Name", parete.Name);
                writer.WriteElementString("ID", Convert.ToString(parete.ID));
                // Node coordinates go into nested X and Y elements, the shape openprj reads back
                // into a System.Windows.Point.
                writer.WriteStartElement("Nodo1");
                writer.WriteElementString("X", Convert.ToString(parete.Nodo1.X));
                writer.WriteElementString("Y", Convert.ToString(parete.Nodo1.Y));
                writer.WriteEndElement();
                writer.WriteStartElement("Nodo2");
                writer.WriteElementString("X", Convert.ToString(parete.Nodo2.X));
                writer.WriteElementString("Y", Convert.ToString(parete.Nodo2.Y));
                writer.WriteEndElement();
                writer.WriteElementString("S", Convert.ToString(parete.S));
                writer.WriteElementString("H", Convert.ToString(parete.H));
                // n_finestre is written before the windows and also bounds the loop, so only rows
                // 0 to n_finestre - 1 of finestre are saved. With n_finestre equal to 2, rows 0
                // and 1 become two Finestra elements, and any later rows are left out.
                writer.WriteElementString("n_finestre", Convert.ToString(parete.n_finestre));
                for (int fin = 0; fin < parete.n_finestre; fin++)
                {
                    writer.WriteStartElement("Finestra");
                    // Each window row is written as nine columns, POS_0 to POS_8, which the loader
                    // puts back at the same column indices.
                    writer.WriteElementString("POS_0", Convert.ToString(parete.finestre[fin,0]));
                    writer.WriteElementString("POS_1", Convert.ToString(parete.finestre[fin, 1]));
                    writer.WriteElementString("POS_2", Convert.ToString(parete.finestre[fin, 2]));
                    writer.WriteElementString("POS_3", Convert.ToString(parete.finestre[fin, 3]));
                    writer.WriteElementString("POS_4", Convert.ToString(parete.finestre[fin, 4]));
                    writer.WriteElementString("POS_5", Convert.ToString(parete.finestre[fin, 5]));
                    writer.WriteElementString("POS_6", Convert.ToString(parete.finestre[fin, 6]));
                    writer.WriteElementString("POS_7", Convert.ToString(parete.finestre[fin, 7]));
                    writer.WriteElementString("POS_8", Convert.ToString(parete.finestre[fin, 8]));
                    writer.WriteEndElement();
                }
                writer.WriteElementString("Livello", Convert.ToString(parete.Livello));
                writer.WriteElementString("MatPar", Convert.ToString(parete.MatPar));
                writer.WriteElementString("ID_Mat", Convert.ToString(parete.ID_Mat));
                // Convert.ToString on a bool writes True or False, and Convert.ToBoolean accepts
                // both on load.
                writer.WriteElementString("Cord", Convert.ToString(parete.Cord));                
                writer.WriteElementString("SezCord", Convert.ToString(parete.SezCord));
                writer.WriteElementString("anglP", Convert.ToString(parete.anglP));

                writer.WriteEndElement();
                w = w + 1;
            }
            writer.WriteEndElement();

            //Load 
            writer.WriteStartElement("Load");
            int m = 0;
            foreach (FloorLoad floor in MainWindow.listafloor)
            {
                writer.WriteStartElement("floor");
                writer.WriteElementString("Name", floor.Name);                
                writer.WriteElementString("Livello", floor.Livello);
                writer.WriteElementString("Dir", Convert.ToString(floor.Dir));
                writer.WriteElementString("Perc_dir", Convert.ToString(floor.Perc_dir));
                writer.WriteElementString("G1", Convert.ToString(floor.G1));
                writer.WriteElementString("PsiG1", Convert.ToString(floor.PsiG1));
                writer.WriteElementString("G2", Convert.ToString(floor.G2));
                writer.WriteElementString("PsiG2", Convert.ToString(floor.PsiG2));
                writer.WriteElementString("Q", Convert.ToString(floor.Q));
                writer.WriteElementString("PsiQ", Convert.ToString(floor.PsiQ));
                writer.WriteElementString("Constraint", Convert.ToString(floor.Constraint));
                // Each point of List_node becomes one Nodo element with X and Y only; on load, the
                // points return with their remaining coordinate at 0.
                foreach (Point2D point in floor.List_node)
                {
                    writer.WriteStartElement("Nodo");
                    writer.WriteElementString("X", Convert.ToString(point.X));
                    writer.WriteElementString("Y", Convert.ToString(point.Y));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                m = m + 1;
            }
            writer.WriteEndElement();

            // Closes the project root; WriteEndDocument then completes the document.
            writer.WriteEndElement();
            writer.WriteEndDocument();

            // Close flushes the buffered output to the file and releases it; without this call the
            // last elements might never reach the file.
            writer.Close();

        }
    }
}
