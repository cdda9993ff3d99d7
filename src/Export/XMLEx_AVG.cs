/*
 * Writes the equivalent-frame model into one indented UTF-8 XML project file for an external
 * structural analysis program. The model comes from the static MainWindow lists of walls,
 * spandrels, ring-beam elements, nodes, elastic links and constraints, and from the
 * Definizione_Parametri material and ring-beam definitions. A single XmlWriter streams the
 * document from top to bottom. First comes a Project_Data header of counts, then materials,
 * sections, element classes, nodes, connectivity, constraints, loads, checks and fixed analysis
 * settings. Each header count is computed with the same list and filter that a later loop walks,
 * so the two must change together.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Telaio_equivalente.Export;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Has no fields. Every counter is a local of xmlexp_AVG, so each call starts from zero. Each
    /// call reads the shared static lists as they stand at that moment and never modifies them.
    /// </summary>
    class XMLEx_AVG
    {
        /// <summary>
        /// projectPath is a prefix, not a folder: "_S_AVG.xml" is appended to it, so "model"
        /// becomes "model_S_AVG.xml". Blocks are written strictly in document order, and each
        /// counter is read only after the loop that sets it. The counters that number elements are
        /// local and restart on every call.
        /// </summary>
        public void xmlexp_AVG(string projectPath)
        {
            int nrigid = 0;
            // mur stays 0 unless the spandrel section loop meets a spandrel with H > 0.1 and
            // RigidBeam false. While it is 0, Masonry_Cap_Checks is written as an empty element
            // and the header announces zero non-frame checks.
            int mur = 0;
            // UTF8Encoding(false) writes no byte-order mark at the start of the file. Indent puts
            // each element on its own indented line, so the output can be read and compared as
            // text.
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Encoding = new System.Text.UTF8Encoding(false);
            settings.Indent = true;


            // XmlWriter.Create with a path creates the file and replaces any file of the same
            // name. The writer keeps the file open until Close at the very end, and nothing else
            // writes to it in between.
            XmlWriter w = XmlWriter.Create(projectPath + "_S_AVG.xml", settings);
            w.WriteStartDocument();
            // The root element "file" stays open for the whole method. Every top-level block below
            // is opened and closed in sequence inside it, and the last WriteEndElement before
            // WriteEndDocument closes it.
            w.WriteStartElement("file");
            //Program Properties
            w.WriteStartElement("Program");
            // These identification values are string literals, identical on every export. No model
            // data reaches this block, so changing them changes every file produced.
            w.WriteElementString("Program_ID", "/&SeismoStruct file&/");
            w.WriteElementString("Version", "2023");
            w.WriteElementString("Release", "2");
            w.WriteElementString("Build", "50");
            w.WriteElementString("VerifyProgramID", "/&SeismoStruct file&/");
            w.WriteElementString("Version_No", "98");
            w.WriteEndElement();

            double nfasce_resist = 0;
            foreach (Telaio_equivalente.Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
            {
                if (f.H > 0.1)
                {
                    nfasce_resist = nfasce_resist + 1;
                }
            }


            // Every count in this block announces how many child entries a later block contains,
            // and it must equal the number that block actually writes. Counts held in doubles
            // still print as integers, since Convert.ToString(2.0) gives "2".
            w.WriteStartElement("Project_Data");
            w.WriteElementString("Analysis_Type", "6");
            //Materiali
            double nmats = Definizione_Parametri.listacc.Count + Definizione_Parametri.listcls.Count + Definizione_Parametri.listmur.Count;
            // Each of the three material loops writes one element per list entry with no filter,
            // so the sum matches exactly. With one steel, one concrete and two masonry materials,
            // No_Mats is 4 and the elements run from material_0 to material_3.
            w.WriteElementString("No_Mats", System.Convert.ToString(nmats));

            //Sezioni
            double nsecs_flt = Definizione_Parametri.listcord.Count + nfasce_resist + MainWindow.listamaschi_S_AVG.Count;
            // Matches the three section loops below: one section per wall, one per spandrel
            // passing the H filter, and one per ring-beam definition. Ring beams count from
            // listcord, the definitions, not from listacordoli_S_AVG, the placed elements, because
            // many elements can share one section.
            w.WriteElementString("NoSecs", System.Convert.ToString(nsecs_flt));
            // Every zero count in this block pairs with an element class, curve, load or check
            // block that is written later with no children. Adding entries to any of those blocks
            // needs the matching count here raised too.
            w.WriteElementString("No_of_infrmDB_Classes", "0");
            w.WriteElementString("No_of_link_Classes", "0");
            
            //Similarly for the rest
            double nElFrm_Classes = Definizione_Parametri.listcord.Count;
            // elfrm classes are one per listcord entry plus the single Elastic_Rigid_Link class
            // written after the ring-beam loop. With three ring-beam definitions this is 4, and
            // the classes are numbered 0 to 3.
            nElFrm_Classes = nElFrm_Classes + 1; // link elastici rigidi
            w.WriteElementString("No_of_elfrm_Classes", System.Convert.ToString(nElFrm_Classes));

            //Infill e master
            w.WriteElementString("No_of_infil_Classes", "0");
            w.WriteElementString("No_of_shell4n_Classes", "0");
            w.WriteElementString("No_of_infrmFBPH_Classes", "0");
            w.WriteElementString("No_of_infrmFB_Classes", "0");
            w.WriteElementString("No_of_infrmDBPH_Classes", "0");

            // Masonry classes are one per wall and one per filtered spandrel, the same split as
            // their sections. Ring beams and links are elastic frame classes and do not appear
            // here.
            double nMas_Classes = nfasce_resist + MainWindow.listamaschi_S_AVG.Count;
            w.WriteElementString("No_of_masonry_Classes", System.Convert.ToString(nMas_Classes));

            //Similarly for the rest
            w.WriteElementString("No_of_ssilink1_Classes", "0");
            w.WriteElementString("No_of_ssilink2_Classes", "0");
            w.WriteElementString("No_of_bearing1_Classes", "0");
            w.WriteElementString("No_of_bearing2_Classes", "0");
            w.WriteElementString("No_of_truss_Classes", "0");
            w.WriteElementString("No_of_rack_Classes", "0");
            w.WriteElementString("No_of_lmass_Classes", "0");
            w.WriteElementString("No_of_dmass_Classes", "0");
            w.WriteElementString("No_of_dashpt_Classes", "0");


            //Nodi
            double nNodes = MainWindow.listanodi_S_AVG.Count;
            // All nodes are written with no filter, including the end nodes of spandrels dropped
            // by the H test. The count therefore equals listanodi_S_AVG.Count.
            w.WriteElementString("NoNodes", System.Convert.ToString(nNodes));

            //Elementi e vincoli
            double nElems = MainWindow.listacordoli_S_AVG.Count + nfasce_resist + MainWindow.listamaschi_S_AVG.Count + MainWindow.listaElastic_S_AVG.Count;
            // Matches the four connectivity loops: walls, filtered spandrels, placed ring-beam
            // elements and elastic links. With 10 walls, 6 kept spandrels, 4 ring-beam elements
            // and 8 links this is 28, written as Project_Element_0 to Project_Element_27.
            w.WriteElementString("NoElems", System.Convert.ToString(nElems));
            // Each entry of listaconstraints becomes exactly one Constraint_ element, with no
            // filter.
            double nConstr = MainWindow.listaconstraints.Count;
            w.WriteElementString("NoConstr", System.Convert.ToString(nConstr));

            w.WriteElementString("NoCrv", "0");
            w.WriteElementString("NoStg", "0");

            //Calcoliamo il numero di carichi
            int contatore_nonzeroDOWN = 0;
            // Counts nodes whose Fz differs from exactly 0. The point-load loop uses the same
            // test, so NoLod equals the number of Point_Load_ elements written. Any nonzero value
            // counts, even a tiny one such as 1e-12, and a node with Fz 0 gets no load.
            foreach (Telaio_equivalente.Objects.Node_S_AVG n in MainWindow.listanodi_S_AVG)
            {
                if (n.Fz != 0)
                    contatore_nonzeroDOWN = contatore_nonzeroDOWN + 1;

            }

            w.WriteElementString("NoLod", System.Convert.ToString(contatore_nonzeroDOWN));
            w.WriteElementString("NoElmLod", "0");
            w.WriteElementString("NoPhs", "0");
            w.WriteElementString("NoCChecks_FRM", "0");
            // The same test as the Masonry_Cap_Checks block below, so the count matches it.
            if (MainWindow.listafasce_S_AVG.Any(f => f.H > 0.1 && !f.RigidBeam))
                w.WriteElementString("NoCChecks_NonFRM", "1");
            else
                w.WriteElementString("NoCChecks_NonFRM", "0");
            w.WriteElementString("NoCri_FRM", "0");
            w.WriteElementString("NoCri_NonFRM", "0");
            w.WriteElementString("NoStrs", "0");
            w.WriteElementString("NoGrp", "0");
            w.WriteElementString("NoRSA", "0");
            w.WriteElementString("isSPFcreatorFile", "false");
            w.WriteEndElement();

            //Unità di misura
            w.WriteStartElement("Units");
            // Every number written later is read in these units, and the method converts nothing.
            // Lengths must already be in metres, forces in kN, and strengths and elastic moduli in
            // kPa when they reach the lists.
            w.WriteElementString("Length_Unit", "m");
            w.WriteElementString("Force_Unit", "kN");
            w.WriteElementString("Mass_Unit", "tonne");
            w.WriteElementString("Acceleration_Unit", "m/sec2");
            w.WriteElementString("Stress_Unit", "kPa");
            w.WriteElementString("Weight_Unit", "kN/m3");
            w.WriteElementString("UnitsType_Reinf", "0");
            w.WriteEndElement();

            ///////////////////////////////// Materials
            w.WriteStartElement("Materials");
            //Prima aggiiungiamo gli acciai
            int imat = 0;
            // Steel is written first, so listacc[0] is the steel named in every wall and spandrel
            // section. imat keeps running through the concrete and masonry loops, so material indices
            // stay contiguous.
            foreach (Telaio_equivalente.Objects.Mat_acc s in Definizione_Parametri.listacc)
            {
                // Ten properties are written per steel. Indices 0, 1 and 9 come from the object
                // and the rest are fixed literals. MaterialProperty1, MeanStrength and LBStrength
                // all hold Fy divided by FC, so Fy 450000 with FC 1.2 gives 375000 in all three.
                w.WriteStartElement("material_" + System.Convert.ToString(imat));
                w.WriteElementString("Name", s.Name);
                w.WriteElementString("Type", "stl_mp");

                w.WriteElementString("Number_of_Material_Properties", "10");
                w.WriteElementString("MaterialProperty0", System.Convert.ToString(s.E));
                w.WriteElementString("MaterialProperty1", System.Convert.ToString(s.Fy / s.FC));
                w.WriteElementString("MaterialProperty2", "0.005");
                w.WriteElementString("MaterialProperty3", "20.00");
                w.WriteElementString("MaterialProperty4", "18.50");
                w.WriteElementString("MaterialProperty5", "0.15");
                w.WriteElementString("MaterialProperty6", "0.00");
                w.WriteElementString("MaterialProperty7", "1.00");
                w.WriteElementString("MaterialProperty8", "0.10");
                w.WriteElementString("MaterialProperty9", System.Convert.ToString(s.Dens));

                w.WriteElementString("MeanStrength", System.Convert.ToString(s.Fy / s.FC));
                w.WriteElementString("LBStrength", System.Convert.ToString(s.Fy / s.FC));
                w.WriteEndElement();
                imat = imat + 1;
            }

            //Poi il cls
            foreach (Telaio_equivalente.Objects.Mat_cls s in Definizione_Parametri.listcls)
            {
                // Concrete gets five properties, with strengths divided by FC. Unlike masonry,
                // MeanStrength and LBStrength both hold Fm/FC with no further reduction. Fm 25000
                // with FC 1.25 writes 20000 for both.
                w.WriteStartElement("material_" + System.Convert.ToString(imat));
                w.WriteElementString("Name", s.Name);
                w.WriteElementString("Type", "con_ma");

                w.WriteElementString("Number_of_Material_Properties", "5");
                w.WriteElementString("MaterialProperty0", System.Convert.ToString(s.Fm / s.FC));
                w.WriteElementString("MaterialProperty1", System.Convert.ToString(s.Ft / s.FC));
                w.WriteElementString("MaterialProperty2", System.Convert.ToString(s.E));
                w.WriteElementString("MaterialProperty3", System.Convert.ToString(s.Strain));
                w.WriteElementString("MaterialProperty4", System.Convert.ToString(s.Dens));

                w.WriteElementString("Is_Existing_Material", "true");
                w.WriteElementString("MeanStrength", System.Convert.ToString(s.Fm / s.FC));
                w.WriteElementString("LBStrength", System.Convert.ToString(s.Fm / s.FC));
                w.WriteEndElement();
                imat = imat + 1;
            }

            //Poi il cal
            foreach (Telaio_equivalente.Objects.Mat_mur s in Definizione_Parametri.listmur)
            {
                // Masonry properties 0 and 1 are Fm/FC and Ft/FC, then E, Poiss, Strain, a fixed
                // 1.00 and Dens. The material's Name is what wall and spandrel sections write as
                // Material_ID2.
                w.WriteStartElement("material_" + System.Convert.ToString(imat));
                w.WriteElementString("Name", s.Name);
                w.WriteElementString("Type", "mas_par");

                w.WriteElementString("Number_of_Material_Properties", "7");
                w.WriteElementString("MaterialProperty0", System.Convert.ToString(s.Fm / s.FC));
                w.WriteElementString("MaterialProperty1", System.Convert.ToString(s.Ft / s.FC));
                w.WriteElementString("MaterialProperty2", System.Convert.ToString(s.E));
                w.WriteElementString("MaterialProperty3", System.Convert.ToString(s.Poiss));
                w.WriteElementString("MaterialProperty4", System.Convert.ToString(s.Strain));
                w.WriteElementString("MaterialProperty5", "1.00");
                w.WriteElementString("MaterialProperty6", System.Convert.ToString(s.Dens));

                w.WriteElementString("Is_Existing_Material", "true");
                w.WriteElementString("MeanStrength", System.Convert.ToString(s.Fm / s.FC));
                // The lower-bound value is the mean one divided by a further 1.3. With Fm 2600 and
                // FC 1.3 the mean is 2000 and LBStrength is about 1538.46. The other LB values in
                // this block apply the same extra 1.3.
                w.WriteElementString("LBStrength", System.Convert.ToString(s.Fm / s.FC / 1.3));

                w.WriteElementString("Masonry_Type_ID", "1");

                w.WriteElementString("Shear_Expression_ID", "0");

                w.WriteElementString("UnfilledHeadJoints", "false");

                // Horizontal strength is half of Fm before the FC division. Fm 2600 with FC 1.3
                // gives 1000, and the lower bound divides again by 1.3 for about 769.23.
                w.WriteElementString("MeanHorizontalStrength", System.Convert.ToString((s.Fm * 0.50) / s.FC));
                w.WriteElementString("LBHorizontalStrength", System.Convert.ToString((s.Fm * 0.50 / 1.3) / s.FC));

                // Shear strength is 1.5 times Tau over FC. Tau 130 with FC 1.3 gives 150, and the
                // lower bound is about 115.38.
                w.WriteElementString("MeanShearStrength", System.Convert.ToString((s.Tau * 1.50) / s.FC));
                w.WriteElementString("LBShearStrength", System.Convert.ToString((s.Tau * 1.50 / 1.3) / s.FC));

                // Diagonal shear uses Tau without the 1.5 factor, so the same Tau 130 and FC 1.3
                // give 100 and a lower bound of about 76.92. Tension below follows the same
                // pattern with Ft.
                w.WriteElementString("MeanDiagonalShearStrength", System.Convert.ToString(s.Tau / s.FC));
                w.WriteElementString("LBDiagonalShearStrength", System.Convert.ToString(s.Tau / 1.3 / s.FC));

                w.WriteElementString("MeanTensionStrength", System.Convert.ToString(s.Ft / s.FC));
                w.WriteElementString("LBTensionStrength", System.Convert.ToString(s.Ft / 1.3 / s.FC));

                // From here to the end of the element, every value is a literal written
                // identically for every masonry material and never taken from s.
                w.WriteElementString("BrickLBStrength", "6342.76");
                w.WriteElementString("BrickLBTensileStrength", "634.28");

                w.WriteElementString("ShearRatio", "0.70");

                w.WriteElementString("BondPatternFactor", "1.20");
                w.WriteElementString("FrictionCoefficient", "1.00");
                w.WriteElementString("BedJointCohesion", "333.33");
                w.WriteElementString("HeadJointCohesion", "333.33");
                w.WriteElementString("DiagonalCrackingTangent", "1.00");
                w.WriteEndElement();
                imat = imat + 1;
            }

            w.WriteEndElement();
            // end materiali

            //Sections
            w.WriteStartElement("Sections");

            // sez numbers the section_ elements across three loops: walls first, then filtered
            // spandrels, then ring-beam definitions. Classes refer to sections by Name, not by
            // this index, so the index only has to run contiguously from 0.
            int sez = 0;
            //SEZIONE MACHI
            foreach (Telaio_equivalente.Objects.Maschi_S_AVG m in MainWindow.listamaschi_S_AVG)
            {
                // NameM is the key that ties the wall together. The masonry class uses it as
                // SectionNo0, and the connectivity entry uses it as its class, so it should be
                // unique among section names.
                w.WriteStartElement("section_" + System.Convert.ToString(sez));
                w.WriteElementString("Name", System.Convert.ToString(m.NameM));
                w.WriteElementString("Type", "mws");

                w.WriteStartElement("Sections_Materials");
                // The steel names come from listacc[0]. The steel list therefore needs at least
                // one entry whenever a wall or a filtered spandrel exists, otherwise the index
                // fails. Material_ID2 is the masonry material's name, which should match a Name
                // written in the masonry loop.
                w.WriteElementString("Material_ID0", System.Convert.ToString(Definizione_Parametri.listacc[0].Name));
                w.WriteElementString("Material_ID1", System.Convert.ToString(Definizione_Parametri.listacc[0].Name));
                w.WriteElementString("Material_ID2", System.Convert.ToString(m.Material));
                w.WriteEndElement();

                w.WriteStartElement("Section_Dimensions");
                // L and B are the section dimensions and 0.025 is a fixed third value. The masonry
                // class later computes its fibre count from B times L of the same wall.
                w.WriteElementString("Dimension_ID0", System.Convert.ToString(m.L));
                w.WriteElementString("Dimension_ID1", System.Convert.ToString(m.B));
                w.WriteElementString("Dimension_ID2", "0.025");
                w.WriteEndElement();

                // All four patterns write Number_of_Bars 0. The section therefore carries no
                // longitudinal bars even though each pattern entry is present with a type code and
                // bar size.
                w.WriteStartElement("Reinforcement_Patterns");
                w.WriteStartElement("Reinf_Pattern0");
                w.WriteElementString("ReinfPatternType", "3");
                w.WriteElementString("Number_of_Bars", "0");
                w.WriteElementString("BarDimension", "10");
                w.WriteEndElement();
                w.WriteStartElement("Reinf_Pattern1");
                w.WriteElementString("ReinfPatternType", "107");
                w.WriteElementString("Number_of_Bars", "0");
                w.WriteElementString("BarDimension", "10");
                w.WriteEndElement();
                w.WriteStartElement("Reinf_Pattern2");
                w.WriteElementString("ReinfPatternType", "108");
                w.WriteElementString("Number_of_Bars", "0");
                w.WriteElementString("BarDimension", "10");
                w.WriteEndElement();
                w.WriteStartElement("Reinf_Pattern3");
                w.WriteElementString("ReinfPatternType", "19");
                w.WriteElementString("Number_of_Bars", "0");
                w.WriteElementString("BarDimension", "10");
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteStartElement("Additional_Reinforcement");
                w.WriteEndElement();

                w.WriteStartElement("Transverse_Reinforcement");
                w.WriteStartElement("Transverse_Reinf_Pattern0");

                w.WriteElementString("TransReinfType", "0");
                w.WriteElementString("NoBars22", "0");
                w.WriteElementString("NoBars33", "0");
                w.WriteElementString("Diamond_Stirrups", "false");
                w.WriteElementString("Trans_Bar_Dimension", "10");
                w.WriteElementString("Trans_Bar_Spacing", "0.10");
                w.WriteElementString("Is_Spiral", "false");

                w.WriteEndElement();
                w.WriteEndElement();

                //FRP
                w.WriteStartElement("FRP_wrapping");
                // FRP_Type is no_FRP, and every numeric FRP field is -1.00 for every wall.
                w.WriteElementString("FRP_Name", "User-Defined");
                w.WriteElementString("FRP_Type", "no_FRP");
                w.WriteElementString("FRP_Thickness", "-1.00");
                w.WriteElementString("FRP_Ef", "-1.00");
                w.WriteElementString("FRP_ffu", "-1.00");
                w.WriteElementString("FRP_efu", "-1.00");
                w.WriteElementString("FRP_is_laminate", "true");
                w.WriteElementString("FRP_No_of_Directions", "0");
                w.WriteElementString("FRP_No_of_Layerss", "0");
                w.WriteElementString("FRP_Radius", "-1.00");
                w.WriteElementString("FRP_CE_Factor", "-1.00");
                w.WriteElementString("beta_1", "-1.00");
                w.WriteElementString("beta_2", "-1.00");
                w.WriteElementString("beta_3", "-1.00");
                w.WriteElementString("beta_4", "-1.00");
                w.WriteEndElement();

                //cinf
                w.WriteStartElement("Confinement_Data");
                // Confinement is not auto-calculated and Confinement_Regions is written empty,
                // unlike ring-beam sections, which auto-calculate two regions.
                w.WriteElementString("Is_Auto_Calculated", "false");
                w.WriteElementString("Is_Closed_at_135_deg", "true");
                w.WriteStartElement("Confinement_Regions");

                w.WriteEndElement();
                w.WriteEndElement();

                //Capacità taglio
                w.WriteStartElement("Shear_Capacity");
                // The same fixed shear capacity of 133.332 on both axes is written for every wall.
                // Nothing here depends on the wall's size or material.
                w.WriteElementString("Use_Value", "true");
                w.WriteElementString("Auto_Calculated", "true");
                w.WriteElementString("IncAxial", "true");
                w.WriteElementString("ShearCap_2_2", "133.332");
                w.WriteElementString("ShearCap_3_3", "133.332");
                w.WriteEndElement();
                w.WriteEndElement();
                sez = sez + 1;
            }

            //SEZIONI NASTRI strutturali
            
            foreach (Telaio_equivalente.Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
            {
                // This filter must match nfasce_resist and the later class and connectivity loops
                // exactly. A spandrel with H 0.1 gets no section here, so it must get no class or
                // element either. Rigid and non-rigid spandrels both get a section; RigidBeam only
                // changes which counter grows.
                if (f.H > 0.1)
                {
                    // mur counts the non-rigid spandrels that pass the H filter. The capacity
                    // check near the end reads it, so this loop has to run before that block.
                    if (f.RigidBeam)
                    {
                        nrigid = nrigid + 1;
                    }
                    else
                    {
                        mur = mur + 1;
                    }
                    w.WriteStartElement("section_" + System.Convert.ToString(sez));
                    w.WriteElementString("Name", System.Convert.ToString(f.NameF));
                    // The block matches the wall section except for the type, "mss" here against
                    // "mws", and the use of H where the wall uses L.
                    w.WriteElementString("Type", "mss");

                    w.WriteStartElement("Sections_Materials");
                    w.WriteElementString("Material_ID0", System.Convert.ToString(Definizione_Parametri.listacc[0].Name));
                    w.WriteElementString("Material_ID1", System.Convert.ToString(Definizione_Parametri.listacc[0].Name));
                    w.WriteElementString("Material_ID2", System.Convert.ToString(f.Material));
                    w.WriteEndElement();

                    w.WriteStartElement("Section_Dimensions");
                    // H takes the place the wall gives to L. The spandrel's masonry class later
                    // computes its fibre count from B times H.
                    w.WriteElementString("Dimension_ID0", System.Convert.ToString(f.H));
                    w.WriteElementString("Dimension_ID1", System.Convert.ToString(f.B));
                    w.WriteElementString("Dimension_ID2", "0.025");
                    w.WriteEndElement();

                    w.WriteStartElement("Reinforcement_Patterns");
                    w.WriteStartElement("Reinf_Pattern0");
                    w.WriteElementString("ReinfPatternType", "3");
                    w.WriteElementString("Number_of_Bars", "0");
                    w.WriteElementString("BarDimension", "10");
                    w.WriteEndElement();
                    w.WriteStartElement("Reinf_Pattern1");
                    w.WriteElementString("ReinfPatternType", "107");
                    w.WriteElementString("Number_of_Bars", "0");
                    w.WriteElementString("BarDimension", "10");
                    w.WriteEndElement();
                    w.WriteStartElement("Reinf_Pattern2");
                    w.WriteElementString("ReinfPatternType", "108");
                    w.WriteElementString("Number_of_Bars", "0");
                    w.WriteElementString("BarDimension", "10");
                    w.WriteEndElement();
                    w.WriteStartElement("Reinf_Pattern3");
                    w.WriteElementString("ReinfPatternType", "19");
                    w.WriteElementString("Number_of_Bars", "0");
                    w.WriteElementString("BarDimension", "10");
                    w.WriteEndElement();
                    w.WriteEndElement();

                    w.WriteStartElement("Additional_Reinforcement");
                    w.WriteEndElement();

                    w.WriteStartElement("Transverse_Reinforcement");
                    w.WriteStartElement("Transverse_Reinf_Pattern0");

                    w.WriteElementString("TransReinfType", "0");
                    w.WriteElementString("NoBars22", "0");
                    w.WriteElementString("NoBars33", "0");
                    w.WriteElementString("Diamond_Stirrups", "false");
                    w.WriteElementString("Trans_Bar_Dimension", "10");
                    w.WriteElementString("Trans_Bar_Spacing", "0.10");
                    w.WriteElementString("Is_Spiral", "false");

                    w.WriteEndElement();
                    w.WriteEndElement();

                    //FRP
                    w.WriteStartElement("FRP_wrapping");
                    w.WriteElementString("FRP_Name", "User-Defined");
                    w.WriteElementString("FRP_Type", "no_FRP");
                    w.WriteElementString("FRP_Thickness", "-1.00");
                    w.WriteElementString("FRP_Ef", "-1.00");
                    w.WriteElementString("FRP_ffu", "-1.00");
                    w.WriteElementString("FRP_efu", "-1.00");
                    w.WriteElementString("FRP_is_laminate", "true");
                    w.WriteElementString("FRP_No_of_Directions", "0");
                    w.WriteElementString("FRP_No_of_Layerss", "0");
                    w.WriteElementString("FRP_Radius", "-1.00");
                    w.WriteElementString("FRP_CE_Factor", "-1.00");
                    w.WriteElementString("beta_1", "-1.00");
                    w.WriteElementString("beta_2", "-1.00");
                    w.WriteElementString("beta_3", "-1.00");
                    w.WriteElementString("beta_4", "-1.00");
                    w.WriteEndElement();

                    //cinf
                    w.WriteStartElement("Confinement_Data");
                    w.WriteElementString("Is_Auto_Calculated", "false");
                    w.WriteElementString("Is_Closed_at_135_deg", "true");
                    w.WriteStartElement("Confinement_Regions");

                    w.WriteEndElement();
                    w.WriteEndElement();

                    //Capacità taglio
                    w.WriteStartElement("Shear_Capacity");
                    w.WriteElementString("Use_Value", "true");
                    w.WriteElementString("Auto_Calculated", "true");
                    w.WriteElementString("IncAxial", "true");
                    w.WriteElementString("ShearCap_2_2", "133.332");
                    w.WriteElementString("ShearCap_3_3", "133.332");
                    w.WriteEndElement();
                    w.WriteEndElement();
                    sez = sez + 1;
                }
            }

            //SEZIONI CORDOLI

            foreach (Telaio_equivalente.Objects.Cordoli c in Definizione_Parametri.listcord)
            {
                // One section per ring-beam definition. Its Name, c.Name, is used again as both
                // the Element_name and the Section of the matching elastic frame class. Placed
                // ring-beam elements reach that class through NameCSection.
                w.WriteStartElement("section_" + System.Convert.ToString(sez));
                w.WriteElementString("Name", System.Convert.ToString(c.Name));
                w.WriteElementString("Type", "rcars");

                w.WriteStartElement("Sections_Materials");
                // Materials are referred to by name: MaterialeAcc for both steel slots and
                // MaterialeCls for the concrete. The same MaterialeCls name is looked up again in
                // listcls to build the elastic class stiffness.
                w.WriteElementString("Material_ID0", System.Convert.ToString(c.MaterialeAcc));
                w.WriteElementString("Material_ID1", System.Convert.ToString(c.MaterialeAcc));
                w.WriteElementString("Material_ID2", System.Convert.ToString(c.MaterialeCls));
                w.WriteEndElement();

                w.WriteStartElement("Section_Dimensions");
                w.WriteElementString("Dimension_ID0", System.Convert.ToString(c.Altezza));
                w.WriteElementString("Dimension_ID1", System.Convert.ToString(c.Base));
                w.WriteElementString("Dimension_ID2", System.Convert.ToString(c.Copriferro));
                w.WriteEndElement();

                w.WriteStartElement("Reinforcement_Patterns");
                // Pattern 8 takes its bar count and size from Nfinf and Fiinf, and pattern 9 takes
                // them from Nfsup and Fisup. Pattern 10 always has zero bars of size 12.
                w.WriteStartElement("Reinf_Pattern0");
                w.WriteElementString("ReinfPatternType", "8");
                w.WriteElementString("Number_of_Bars", System.Convert.ToString(c.Nfinf));
                w.WriteElementString("BarDimension", System.Convert.ToString(c.Fiinf));
                w.WriteEndElement();
                w.WriteStartElement("Reinf_Pattern1");
                w.WriteElementString("ReinfPatternType", "9");
                w.WriteElementString("Number_of_Bars", System.Convert.ToString(c.Nfsup));
                w.WriteElementString("BarDimension", System.Convert.ToString(c.Fisup));
                w.WriteEndElement();
                w.WriteStartElement("Reinf_Pattern2");
                w.WriteElementString("ReinfPatternType", "10");
                w.WriteElementString("Number_of_Bars", "0");
                w.WriteElementString("BarDimension", "12");
                w.WriteEndElement();
                w.WriteEndElement();

                w.WriteStartElement("Additional_Reinforcement");
                w.WriteEndElement();

                w.WriteStartElement("Transverse_Reinforcement");
                w.WriteStartElement("Transverse_Reinf_Pattern0");

                w.WriteElementString("TransReinfType", "0");
                // The same stirrup count Nbr is written for both directions, with diameter Fistaff
                // and spacing Pstaff.
                w.WriteElementString("NoBars22", System.Convert.ToString(c.Nbr));
                w.WriteElementString("NoBars33", System.Convert.ToString(c.Nbr));
                w.WriteElementString("Diamond_Stirrups", "false");
                w.WriteElementString("Trans_Bar_Dimension", System.Convert.ToString(c.Fistaff));
                w.WriteElementString("Trans_Bar_Spacing", System.Convert.ToString(c.Pstaff));
                w.WriteElementString("Is_Spiral", "false");

                w.WriteEndElement();
                w.WriteEndElement();

                //FRP
                w.WriteStartElement("FRP_wrapping");
                w.WriteElementString("FRP_Name", "User-Defined");
                w.WriteElementString("FRP_Type", "no_FRP");
                w.WriteElementString("FRP_Thickness", "-1.00");
                w.WriteElementString("FRP_Ef", "-1.00");
                w.WriteElementString("FRP_ffu", "-1.00");
                w.WriteElementString("FRP_efu", "-1.00");
                w.WriteElementString("FRP_is_laminate", "true");
                w.WriteElementString("FRP_No_of_Directions", "0");
                w.WriteElementString("FRP_No_of_Layerss", "0");
                w.WriteElementString("FRP_Radius", "-1.00");
                w.WriteElementString("FRP_CE_Factor", "-1.00");
                w.WriteElementString("beta_1", "-1.00");
                w.WriteElementString("beta_2", "-1.00");
                w.WriteElementString("beta_3", "-1.00");
                w.WriteElementString("beta_4", "-1.00");
                w.WriteEndElement();

                //cinf
                w.WriteStartElement("Confinement_Data");
                // Unlike walls and spandrels, ring-beam confinement is auto-calculated, with two
                // regions each given factor 1.00.
                w.WriteElementString("Is_Auto_Calculated", "true");
                w.WriteElementString("Is_Closed_at_135_deg", "true");
                w.WriteStartElement("Confinement_Regions");
                w.WriteElementString("Conf_Region_0_Conf_Factor", "1.00");
                w.WriteElementString("Conf_Region_1_Conf_Factor", "1.00");
                w.WriteEndElement();
                w.WriteEndElement();

                //Capacity Based taglio
                w.WriteStartElement("Shear_Capacity");
                // The shear capacity override is switched off here, with zero values, whereas
                // walls and spandrels carry a fixed value.
                w.WriteElementString("Use_Value", "false");
                w.WriteElementString("Auto_Calculated", "false");
                w.WriteElementString("IncAxial", "false");
                w.WriteElementString("ShearCap_2_2", "0.00");
                w.WriteElementString("ShearCap_3_3", "0.00");
                w.WriteEndElement();
                w.WriteEndElement();
                sez = sez + 1;
            }

            w.WriteEndElement();

            //Element Connectivity
            w.WriteStartElement("Element_Classes");

            //Timoshenko
            w.WriteStartElement("infrmDB_Class");
            w.WriteEndElement();

            //Elastici (torrente di calcolo e link elastici rigidi)
            w.WriteStartElement("elfrm_Class");
            // ielfrm numbers the elfrm classes. After the loop it equals listcord.Count and
            // becomes the index of the rigid link class.
            int ielfrm = 0;
            // Every listcord entry yields one elastic frame class, numbered by ielfrm. After the
            // loop ielfrm equals listcord.Count, and the rigid link class takes that index.
            foreach (Telaio_equivalente.Objects.Cordoli c in Definizione_Parametri.listcord)
            {
                w.WriteStartElement("elfrm_Class_Element_" + System.Convert.ToString(ielfrm));
                w.WriteElementString("Element_name", System.Convert.ToString(c.Name));
                w.WriteElementString("Section", System.Convert.ToString(c.Name));

                // Takes the first listcls entry whose Name equals MaterialeCls; the break means
                // duplicate names resolve to the earliest. If nothing matches, cls_c stays the
                // freshly constructed Mat_cls, and the stiffness and mass below use whatever E and
                // Dens that constructor leaves.
                Telaio_equivalente.Objects.Mat_cls cls_c = new Telaio_equivalente.Objects.Mat_cls();
                foreach (Telaio_equivalente.Objects.Mat_cls matt in Definizione_Parametri.listcls)
                    if (matt.Name == c.MaterialeCls)
                        { cls_c = matt; break; }
                
                // Parameter0 is the axial stiffness Base·Altezza·E. With Base 0.3, Altezza 0.25
                // and E 30000000 it is 0.075 × 30000000 = 2250000. Parameter4 below turns the
                // weight density into mass per length: with Dens 25 it is 0.075 × 25 / 9.81 ≈
                // 0.1911.
                w.WriteElementString("Parameter0", System.Convert.ToString(c.Base * c.Altezza * cls_c.E));
                // Parameter1 is Base·Altezza³·E/12. With the same numbers: 0.3 × 0.015625 ×
                // 30000000 / 12 = 11718.75. Parameter2 is the other axis, Altezza·Base³·E/12.
                w.WriteElementString("Parameter1", System.Convert.ToString(c.Base * c.Altezza * c.Altezza * c.Altezza * cls_c.E / 12.0));
                w.WriteElementString("Parameter2", System.Convert.ToString(c.Altezza * c.Base * c.Base * c.Base * cls_c.E / 12.0));

                double di_axx = Math.Max(c.Altezza, c.Base);
                double di_axx_rid = Math.Min(c.Altezza, c.Base);
                double di_cx = 1.0 / (3 + 4.10 * Math.Pow(di_axx_rid / di_axx, 1));
                double Jt = di_cx * di_axx * Math.Pow(di_axx_rid, 3);
                double G = cls_c.E/2.4;
                Jt = 1;
                G = 1;
                w.WriteElementString("Parameter3", System.Convert.ToString(Jt*G));

                w.WriteElementString("Parameter4", System.Convert.ToString(c.Altezza * c.Base * cls_c.Dens / 9.81)); //In theory dens=rho*9.81

                //Damping
                w.WriteStartElement("Damping_Pattern");
                w.WriteElementString("Type_of_Damping", "No_Damping");
                w.WriteElementString("Mass_Parameter", "0.00");
                w.WriteElementString("Stiffness_Parameter", "0.00");
                w.WriteElementString("Period_1", "0.00");
                w.WriteElementString("Damping_Ratio_1", "0.00");
                w.WriteElementString("Period_2", "0.00");
                w.WriteElementString("Damping_Ratio_2", "0.00");
                w.WriteElementString("Is_Tangent_Stiffness", "false");
                w.WriteEndElement();

                w.WriteElementString("Element_Mass", "0.00");
                w.WriteEndElement();
                ielfrm = ielfrm + 1;
            }

            //Link elstici rigidi
            w.WriteStartElement("elfrm_Class_Element_" + ielfrm);

            
            // The class name Elastic_Rigid_Link is matched literally by Project_Element_class on
            // every elastic link element. It sits at index ielfrm, right after the ring beam
            // classes, inside the same elfrm_Class element.
            w.WriteElementString("Element_name", "Elastic_Rigid_Link");
            w.WriteElementString("Section", "User-Defined");
            // The rigid link takes all its section data from the shared Variables values as they
            // stand at export time. With Elas_H and Elas_B both 0.5 and Elas_E 1e8, Parameter0 is
            // 0.25 × 1e8 = 2.5e7.
            w.WriteElementString("Parameter0", System.Convert.ToString(Variables.Elas_H * Variables.Elas_B * Variables.Elas_E));
            // Parameter1 bends about one axis with Elas_H cubed and Parameter2 about the other
            // with Elas_B cubed. With the same numbers both are 0.125 × 0.5 × 1e8 / 12 ≈
            // 520833.33, and they differ only when the section is not square.
            w.WriteElementString("Parameter1", System.Convert.ToString(Math.Pow(Variables.Elas_H, 3.0) * Variables.Elas_B * Variables.Elas_E / 12.0));
            w.WriteElementString("Parameter2", System.Convert.ToString(Math.Pow(Variables.Elas_B, 3.0) * Variables.Elas_H * Variables.Elas_E / 12.0));
            
            // Torsion: link_a is the longer side and link_b the shorter, and link_c = 1/(3 +
            // 4.1·b/a), since Pow with exponent 1 returns its base. Jt = link_c·a·b³ and G =
            // E/2.4. With a = b = 0.5 and E 1e8, link_c ≈ 0.14085, Jt ≈ 0.0088028, G ≈ 41666667,
            // and Parameter3 ≈ 366784.
            double link_a = Math.Max(Variables.Elas_H, Variables.Elas_B);
            double link_b = Math.Min(Variables.Elas_H, Variables.Elas_B);
            double link_c = 1.0 / (3 + 4.10 * Math.Pow(link_b / link_a, 1));
            double link_Jt = link_c * link_a * Math.Pow(link_b, 3);
            double link_G = Variables.Elas_E / 2.4;
            w.WriteElementString("Parameter3", System.Convert.ToString(link_Jt * link_G));
            
            // The link class carries no distributed mass; Convert.ToString(0) writes "0".
            w.WriteElementString("Parameter4", System.Convert.ToString(0));

            //Damping
            w.WriteStartElement("Damping_Pattern");
            w.WriteElementString("Type_of_Damping", "No_Damping");
            w.WriteElementString("Mass_Parameter", "0.00");
            w.WriteElementString("Stiffness_Parameter", "0.00");
            w.WriteElementString("Period_1", "0.00");
            w.WriteElementString("Damping_Ratio_1", "0.00");
            w.WriteElementString("Period_2", "0.00");
            w.WriteElementString("Damping_Ratio_2", "0.00");
            w.WriteElementString("Is_Tangent_Stiffness", "false");
            w.WriteEndElement();

            w.WriteElementString("Element_Mass", "0.00");
            w.WriteEndElement();

            w.WriteEndElement();
            //End Elastic Frame Section

            //infill section
            w.WriteStartElement("infil_Class");
            // This class and each empty class element down to NLdashpt_Class is opened and closed
            // with no children, matching a zero count in Project_Data where that block has one.
            w.WriteEndElement();

            //Shell Element
            w.WriteStartElement("shell4n_Class");
            w.WriteEndElement();

            //Masonry Sections
            w.WriteStartElement("masonry_Class");
            // contatore_maschi numbers masonry_Class_Element_ across walls and then filtered
            // spandrels, so the total equals No_of_masonry_Classes.
            int contatore_maschi = 0;
            foreach (Telaio_equivalente.Objects.Maschi_S_AVG mas in MainWindow.listamaschi_S_AVG)
            {
                ////Maschi
                w.WriteStartElement("masonry_Class_Element_" + System.Convert.ToString(contatore_maschi));
                // Element_name and SectionNo0 are both NameM. The connectivity entry finds this
                // class by that name, and this class finds the wall section of the same name.
                w.WriteElementString("Element_name", System.Convert.ToString(mas.NameM));
                w.WriteElementString("Number_of_Sections", "1");
                w.WriteStartElement("Sections");
                w.WriteElementString("SectionNo0", System.Convert.ToString(mas.NameM));
                w.WriteEndElement();

                //Calcolo numero di fibre per i macini
                double lim_inf = 0.10; double lim_sup = 1;
                // The fibre count grows linearly with the area B·L from 60 at area 0.1 to 210 at
                // area 1. Area 0.4 gives (−0.6)/(−0.9) × (−150) + 210 = 110, and area 0.55 gives
                // 135.
                double area = mas.B * mas.L;
                double nf_min = 60;
                double nf_max = 210;
                double fibres = (area - lim_sup) / (lim_inf - lim_sup) * (nf_min - nf_max) + nf_max;
                // The range is clamped: below 0.1 the count is 60 and above 1 it is 210.
                // Math.Round with zero digits rounds a half to the nearest even number, so 122.5
                // would give 122.
                if (area < lim_inf) { w.WriteElementString("No_of_Fibres", System.Convert.ToString((Math.Round(nf_min, 0)))); }
                else if (area > lim_sup) { w.WriteElementString("No_of_Fibres", System.Convert.ToString((Math.Round(nf_max, 0)))); }
                else { w.WriteElementString("No_of_Fibres", System.Convert.ToString(Math.Round(fibres, 0))); }

                // These deterioration and capacity ratios, like the damping block below, are
                // literals identical for every wall and every spandrel class.
                w.WriteElementString("Elastic_Stiffness_Reduction", "0.50");
                w.WriteElementString("Plastic_Capacity", "0.20");
                w.WriteElementString("PostCapping_Capacity", "1.50");
                w.WriteElementString("Ultimate_Capacity", "0.50");
                w.WriteElementString("Residual_Strength_Ratio", "0.30");
                w.WriteElementString("Hardening_Ratio", "0.001");
                w.WriteStartElement("Cyclic_Deterioration_Parameter");
                w.WriteElementString("Parameter0", "50.00");
                w.WriteElementString("Parameter1", "50.00");
                w.WriteElementString("Parameter2", "50.00");
                w.WriteEndElement();
                w.WriteElementString("ForceRatio_Reloading_To_MaxDeform", "0.20");
                w.WriteStartElement("Damping_Pattern");
                w.WriteElementString("Type_of_Damping", "No_Damping");
                w.WriteElementString("Mass_Parameter", "0.00");
                w.WriteElementString("Stiffness_Parameter", "0.00");
                w.WriteElementString("Period_1", "0.00");
                w.WriteElementString("Damping_Ratio_1", "0.00");
                w.WriteElementString("Period_2", "0.00");
                w.WriteElementString("Damping_Ratio_2", "0.00");
                w.WriteElementString("Is_Tangent_Stiffness", "false");
                w.WriteEndElement();
                w.WriteElementString("Element_Mass", "0.00");
                w.WriteEndElement();
                contatore_maschi = contatore_maschi + 1;
            }

            //Nastri
            foreach (Telaio_equivalente.Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
            {
                // The same H > 0.1 filter as the spandrel sections. A spandrel skipped there has
                // no section for SectionNo0 to name, so it must be skipped here too.
                if (f.H > 0.1)
                {
                    w.WriteStartElement("masonry_Class_Element_" + System.Convert.ToString(contatore_maschi));
                    w.WriteElementString("Element_name", System.Convert.ToString(f.NameF));
                    w.WriteElementString("Number_of_Sections", "1");
                    w.WriteStartElement("Sections");
                    w.WriteElementString("SectionNo0", System.Convert.ToString(f.NameF));
                    w.WriteEndElement();

                    //Calcolo numero di fibre per i macini
                    double lim_inf = 0.10; double lim_sup = 1;
                    // Area here is B·H. B 0.4 and H 0.6 give 0.24, which lies inside the clamp
                    // range and yields (−0.76)/(−0.9) × (−150) + 210 ≈ 83.33, rounded to 83.
                    double area = f.B * f.H;
                    double nf_min = 60;
                    double nf_max = 210;
                    double fibres = (area - lim_sup) / (lim_inf - lim_sup) * (nf_min - nf_max) + nf_max;
                    if (area < lim_inf) { w.WriteElementString("No_of_Fibres", System.Convert.ToString((Math.Round(nf_min, 0)))); }
                    else if (area > lim_sup) { w.WriteElementString("No_of_Fibres", System.Convert.ToString((Math.Round(nf_max, 0)))); }
                    else { w.WriteElementString("No_of_Fibres", System.Convert.ToString(Math.Round(fibres, 0))); }

                    w.WriteElementString("Elastic_Stiffness_Reduction", "0.50");
                    w.WriteElementString("Plastic_Capacity", "0.20");
                    w.WriteElementString("PostCapping_Capacity", "1.50");
                    w.WriteElementString("Ultimate_Capacity", "0.50");
                    w.WriteElementString("Residual_Strength_Ratio", "0.30");
                    w.WriteElementString("Hardening_Ratio", "0.001");
                    w.WriteStartElement("Cyclic_Deterioration_Parameter");
                    w.WriteElementString("Parameter0", "50.00");
                    w.WriteElementString("Parameter1", "50.00");
                    w.WriteElementString("Parameter2", "50.00");
                    w.WriteEndElement();
                    w.WriteElementString("ForceRatio_Reloading_To_MaxDeform", "0.20");
                    w.WriteStartElement("Damping_Pattern");
                    w.WriteElementString("Type_of_Damping", "No_Damping");
                    w.WriteElementString("Mass_Parameter", "0.00");
                    w.WriteElementString("Stiffness_Parameter", "0.00");
                    w.WriteElementString("Period_1", "0.00");
                    w.WriteElementString("Damping_Ratio_1", "0.00");
                    w.WriteElementString("Period_2", "0.00");
                    w.WriteElementString("Damping_Ratio_2", "0.00");
                    w.WriteElementString("Is_Tangent_Stiffness", "false");
                    w.WriteEndElement();
                    w.WriteElementString("Element_Mass", "0.00");
                    w.WriteEndElement();
                    contatore_maschi = contatore_maschi + 1;

                }
            }

            // Closes masonry_Class after both wall and spandrel classes.
            w.WriteEndElement();

            //Infill piedritto 0.001
            w.WriteStartElement("infrmFBPH_Class");
            w.WriteEndElement();

            //Infill puntone 2 0.001
            w.WriteStartElement("infrmFB_Class");
            w.WriteEndElement();

            //Infill Puntone 1 0.001
            w.WriteStartElement("infrmDBPH_Class");
            w.WriteEndElement();

            //wh 0.001
            w.WriteStartElement("truss_Class");
            w.WriteEndElement();

            //Ws 0.001
            w.WriteStartElement("rack_Class");
            w.WriteEndElement();

            //Ws Attrito 0.001
            w.WriteStartElement("rackH_Class");
            w.WriteEndElement();

            //Link 1D 0.001
            w.WriteStartElement("linLink_Class");
            w.WriteEndElement();

            //Neoropink 0.001
            w.WriteStartElement("NLlink_Class");
            w.WriteEndElement();

            //molle terreno mt 0.001
            w.WriteStartElement("ssilink1_Class");
            w.WriteEndElement();

            //molle terreno attrito 0.001
            w.WriteStartElement("ssilink2_Class");
            w.WriteEndElement();

            //Appoggi neoropink lineari 0.001
            w.WriteStartElement("bearing1_Class");
            w.WriteEndElement();

            //Appoggi neoropink non lineari 0.001
            w.WriteStartElement("bearing2_Class");
            w.WriteEndElement();

            //Masse lineari 0.001
            w.WriteStartElement("lmass_Class");
            w.WriteEndElement();

            //Masse rotazionali 0.001
            w.WriteStartElement("dmass_Class");
            w.WriteEndElement();

            //Smorzatori lineari 0.001
            w.WriteStartElement("dashpt_Class");
            w.WriteEndElement();

            //Smorzatori non lineri 0.001
            w.WriteStartElement("NLdashpt_Class");
            w.WriteEndElement();
            // The preceding line closes NLdashpt_Class. This one closes Element_Classes, which was
            // opened before infrmDB_Class.
            w.WriteEndElement();
            //Nodes
            w.WriteStartElement("Nodes");
            // Nodes are written in list order as Node_0, Node_1 and so on. NomeNodo is the name
            // that elements, constraints and point loads refer to.
            int nnn_nodes = 0;
            foreach (Telaio_equivalente.Objects.Node_S_AVG n in MainWindow.listanodi_S_AVG)
            {
                w.WriteStartElement("Node_" + System.Convert.ToString(nnn_nodes));
                // Coordinates come from n.Nodo as they are. Element entries repeat their end
                // coordinates from their own node points instead of reading them from here.
                w.WriteElementString("Node_Name", System.Convert.ToString(n.NomeNodo));
                w.WriteElementString("X_Coord", System.Convert.ToString(n.Nodo.X));
                w.WriteElementString("Y_Coord", System.Convert.ToString(n.Nodo.Y));
                w.WriteElementString("Z_Coord", System.Convert.ToString(n.Nodo.Z));
                w.WriteElementString("Is_Structural_Node", "true");

                string tt;
                // Restreint sets all six fixed-direction flags to the same value. A node is either
                // fixed in every direction or free in every direction; a partial restraint cannot
                // be written.
                if (n.Restreint) tt = "true" ; else tt = "false";

                w.WriteStartElement("Fixed_Directions");
                w.WriteElementString("Is_Fixed_Dir_0", System.Convert.ToString(tt));
                w.WriteElementString("Is_Fixed_Dir_1", System.Convert.ToString(tt));
                w.WriteElementString("Is_Fixed_Dir_2", System.Convert.ToString(tt));
                w.WriteElementString("Is_Fixed_Dir_3", System.Convert.ToString(tt));
                w.WriteElementString("Is_Fixed_Dir_4", System.Convert.ToString(tt));
                w.WriteElementString("Is_Fixed_Dir_5", System.Convert.ToString(tt));
                w.WriteEndElement();

                w.WriteElementString("Output", "true");
                w.WriteEndElement();
                nnn_nodes = nnn_nodes + 1;
            }
            w.WriteEndElement();

            //connectivity
            w.WriteStartElement("Project_Elements_Element_Connectivity");
            // nnn_el runs on through four loops: walls, filtered spandrels, ring-beam elements and
            // elastic links. Its final value equals the NoElems written in the header.
            int nnn_el = 0;
            foreach (Telaio_equivalente.Objects.Maschi_S_AVG m in MainWindow.listamaschi_S_AVG)
            {
                w.WriteStartElement("Project_Element_" + System.Convert.ToString(nnn_el));
                w.WriteElementString("Project_Element_name", System.Convert.ToString(m.NameM));
                // The class is NameM, matching the masonry class written above. node1 and node2
                // are names that must equal some Node_Name, and the X, Y and Z values are taken
                // separately from Nodo1M and Nodo2M.
                w.WriteElementString("Project_Element_class", System.Convert.ToString(m.NameM));
                w.WriteElementString("Project_Element_type", "14");
                w.WriteElementString("Project_Element_node1", System.Convert.ToString(m.NameNodo1));
                w.WriteElementString("Project_Element_node2", System.Convert.ToString(m.NameNodo2));
                w.WriteElementString("Project_Element_node3", "");
                w.WriteElementString("Project_Element_node4", "");
                // The wall orientation is AnglM rounded to two decimals, so 37.456 writes
                // "deg=37.46" and 90.0 writes "deg=90". Spandrels, ring beams and links always
                // write deg=0.00.
                w.WriteElementString("Project_Element_node1_orient", "deg=" + System.Convert.ToString(Math.Round(m.AnglM, 2)));
                w.WriteElementString("Project_Element_node2_orient", "");
                w.WriteElementString("Project_Element_X1", System.Convert.ToString(m.Nodo1M.X));
                w.WriteElementString("Project_Element_Y1", System.Convert.ToString(m.Nodo1M.Y));
                w.WriteElementString("Project_Element_Z1", System.Convert.ToString(m.Nodo1M.Z));
                w.WriteElementString("Project_Element_X2", System.Convert.ToString(m.Nodo2M.X));
                w.WriteElementString("Project_Element_Y2", System.Convert.ToString(m.Nodo2M.Y));
                w.WriteElementString("Project_Element_Z2", System.Convert.ToString(m.Nodo2M.Z));
                w.WriteElementString("Project_Element_X3", "0.00");
                w.WriteElementString("Project_Element_Y3", "0.00");
                w.WriteElementString("Project_Element_Z3", "0.00");
                w.WriteElementString("Project_Element_X4", "0.00");
                w.WriteElementString("Project_Element_Y4", "0.00");
                w.WriteElementString("Project_Element_Z4", "0.00");
                w.WriteElementString("Project_Element_X1_orient", "0.00");
                w.WriteElementString("Project_Element_Y1_orient", "0.00");
                w.WriteElementString("Project_Element_Z1_orient", "0.00");
                w.WriteElementString("Project_Element_X2_orient", "0.00");
                w.WriteElementString("Project_Element_Y2_orient", "0.00");
                w.WriteElementString("Project_Element_Z2_orient", "0.00");
                // Each end has its own offset, from offset1 and offset2. Links write zero offsets.
                w.WriteElementString("Project_Element_OffsetX1", System.Convert.ToString(m.offset1.X));
                w.WriteElementString("Project_Element_OffsetY1", System.Convert.ToString(m.offset1.Y));
                w.WriteElementString("Project_Element_OffsetZ1", System.Convert.ToString(m.offset1.Z));
                w.WriteElementString("Project_Element_OffsetX2", System.Convert.ToString(m.offset2.X));
                w.WriteElementString("Project_Element_OffsetY2", System.Convert.ToString(m.offset2.Y));
                w.WriteElementString("Project_Element_OffsetZ2", System.Convert.ToString(m.offset2.Z));
                w.WriteStartElement("ElementReleases");
                w.WriteElementString("Release_0", "false");
                w.WriteElementString("Release_1", "false");
                w.WriteElementString("Release_2", "false");
                w.WriteElementString("Release_3", "false");
                w.WriteElementString("Release_4", "false");
                w.WriteElementString("Release_5", "false");
                w.WriteEndElement();
                // Every element in all four loops gets the same activation window of −1e20 to 1e20
                // and the same output and detailing flags.
                w.WriteElementString("Project_Element_Activation", "-1e20");
                w.WriteElementString("Project_Element_Deactivation", "1e20");
                w.WriteElementString("Project_Element_OutPut", "true");
                w.WriteElementString("Project_Element_OutPutStrs", "false");
                w.WriteElementString("Project_Element_IsPrimary", "true");
                w.WriteElementString("Project_Element_Detailing", "false");
                w.WriteElementString("Project_Element_Brittle", "false");
                w.WriteElementString("Project_Element_Smooth", "false");
                w.WriteElementString("Project_Element_Accessible", "true");
                w.WriteElementString("Project_Element_Lap_Type", "0");
                w.WriteElementString("Project_Element_Lap_Length_Index", "0");
                w.WriteElementString("Project_Element_Lap_Length", "1.00");
                w.WriteEndElement();
                nnn_el = nnn_el + 1;
            }

            int nnn_elfasce = 0;
            foreach (Telaio_equivalente.Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
            {
                // The same filter again, so spandrel elements exist exactly for the spandrels that
                // got a section and a class. Their indices continue after the walls.
                if (f.H > 0.1)
                {
                    w.WriteStartElement("Project_Element_" + System.Convert.ToString(nnn_el));
                    w.WriteElementString("Project_Element_name", System.Convert.ToString(f.NameF));
                    w.WriteElementString("Project_Element_class", System.Convert.ToString(f.NameF));
                    w.WriteElementString("Project_Element_type", "14");
                    w.WriteElementString("Project_Element_node1", System.Convert.ToString(f.NameNodo1));
                    w.WriteElementString("Project_Element_node2", System.Convert.ToString(f.NameNodo2));
                    w.WriteElementString("Project_Element_node3", "");
                    w.WriteElementString("Project_Element_node4", "");
                    w.WriteElementString("Project_Element_node1_orient", "deg=0.00");
                    w.WriteElementString("Project_Element_node2_orient", "");
                    w.WriteElementString("Project_Element_X1", System.Convert.ToString(f.Nodo1F.X));
                    w.WriteElementString("Project_Element_Y1", System.Convert.ToString(f.Nodo1F.Y));
                    w.WriteElementString("Project_Element_Z1", System.Convert.ToString(f.Nodo1F.Z));
                    w.WriteElementString("Project_Element_X2", System.Convert.ToString(f.Nodo2F.X));
                    w.WriteElementString("Project_Element_Y2", System.Convert.ToString(f.Nodo2F.Y));
                    w.WriteElementString("Project_Element_Z2", System.Convert.ToString(f.Nodo2F.Z));
                    w.WriteElementString("Project_Element_X3", "0.00");
                    w.WriteElementString("Project_Element_Y3", "0.00");
                    w.WriteElementString("Project_Element_Z3", "0.00");
                    w.WriteElementString("Project_Element_X4", "0.00");
                    w.WriteElementString("Project_Element_Y4", "0.00");
                    w.WriteElementString("Project_Element_Z4", "0.00");
                    w.WriteElementString("Project_Element_X1_orient", "0.00");
                    w.WriteElementString("Project_Element_Y1_orient", "0.00");
                    w.WriteElementString("Project_Element_Z1_orient", "0.00");
                    w.WriteElementString("Project_Element_X2_orient", "0.00");
                    w.WriteElementString("Project_Element_Y2_orient", "0.00");
                    w.WriteElementString("Project_Element_Z2_orient", "0.00");
                    w.WriteElementString("Project_Element_OffsetX1", System.Convert.ToString(f.offset1.X));
                    w.WriteElementString("Project_Element_OffsetY1", System.Convert.ToString(f.offset1.Y));
                    w.WriteElementString("Project_Element_OffsetZ1", System.Convert.ToString(f.offset1.Z));
                    w.WriteElementString("Project_Element_OffsetX2", System.Convert.ToString(f.offset2.X));
                    w.WriteElementString("Project_Element_OffsetY2", System.Convert.ToString(f.offset2.Y));
                    w.WriteElementString("Project_Element_OffsetZ2", System.Convert.ToString(f.offset2.Z));
                    w.WriteStartElement("ElementReleases");
                    w.WriteElementString("Release_0", "false");
                    w.WriteElementString("Release_1", "false");
                    w.WriteElementString("Release_2", "false");
                    w.WriteElementString("Release_3", "false");
                    w.WriteElementString("Release_4", "false");
                    w.WriteElementString("Release_5", "false");
                    w.WriteEndElement();
                    w.WriteElementString("Project_Element_Activation", "-1e20");
                    w.WriteElementString("Project_Element_Deactivation", "1e20");
                    w.WriteElementString("Project_Element_OutPut", "true");
                    w.WriteElementString("Project_Element_OutPutStrs", "false");
                    w.WriteElementString("Project_Element_IsPrimary", "true");
                    w.WriteElementString("Project_Element_Detailing", "false");
                    w.WriteElementString("Project_Element_Brittle", "false");
                    w.WriteElementString("Project_Element_Smooth", "false");
                    w.WriteElementString("Project_Element_Accessible", "true");
                    w.WriteElementString("Project_Element_Lap_Type", "0");
                    w.WriteElementString("Project_Element_Lap_Length_Index", "0");
                    w.WriteElementString("Project_Element_Lap_Length", "1.00");
                    w.WriteEndElement();
                    nnn_el = nnn_el + 1;
                    nnn_elfasce = nnn_elfasce + 1;
                }
            }

            // Placed ring-beam elements use type "4", the same as links, where walls and spandrels
            // use "14". Each points to its class through NameCSection.
            foreach (Telaio_equivalente.Objects.Telaio_Cord_S_AVG c in MainWindow.listacordoli_S_AVG)
            {
                w.WriteStartElement("Project_Element_" + System.Convert.ToString(nnn_el));
                w.WriteElementString("Project_Element_name", System.Convert.ToString(c.NameC));
                // NameCSection must equal a listcord Name, because the elfrm classes carry only
                // those names plus Elastic_Rigid_Link.
                w.WriteElementString("Project_Element_class", System.Convert.ToString(c.NameCSection));
                w.WriteElementString("Project_Element_type", "4");
                w.WriteElementString("Project_Element_node1", System.Convert.ToString(c.NameNodo1));
                w.WriteElementString("Project_Element_node2", System.Convert.ToString(c.NameNodo2));
                w.WriteElementString("Project_Element_node3", "");
                w.WriteElementString("Project_Element_node4", "");
                w.WriteElementString("Project_Element_node1_orient", "deg=0.00");
                w.WriteElementString("Project_Element_node2_orient", "");
                w.WriteElementString("Project_Element_X1", System.Convert.ToString(c.Nodo1C.X));
                w.WriteElementString("Project_Element_Y1", System.Convert.ToString(c.Nodo1C.Y));
                w.WriteElementString("Project_Element_Z1", System.Convert.ToString(c.Nodo1C.Z));
                w.WriteElementString("Project_Element_X2", System.Convert.ToString(c.Nodo2C.X));
                w.WriteElementString("Project_Element_Y2", System.Convert.ToString(c.Nodo2C.Y));
                w.WriteElementString("Project_Element_Z2", System.Convert.ToString(c.Nodo2C.Z));
                w.WriteElementString("Project_Element_X3", "0.00");
                w.WriteElementString("Project_Element_Y3", "0.00");
                w.WriteElementString("Project_Element_Z3", "0.00");
                w.WriteElementString("Project_Element_X4", "0.00");
                w.WriteElementString("Project_Element_Y4", "0.00");
                w.WriteElementString("Project_Element_Z4", "0.00");
                w.WriteElementString("Project_Element_X1_orient", "0.00");
                w.WriteElementString("Project_Element_Y1_orient", "0.00");
                w.WriteElementString("Project_Element_Z1_orient", "0.00");
                w.WriteElementString("Project_Element_X2_orient", "0.00");
                w.WriteElementString("Project_Element_Y2_orient", "0.00");
                w.WriteElementString("Project_Element_Z2_orient", "0.00");
                w.WriteElementString("Project_Element_OffsetX1", System.Convert.ToString(c.offset1.X));
                w.WriteElementString("Project_Element_OffsetY1", System.Convert.ToString(c.offset1.Y));
                w.WriteElementString("Project_Element_OffsetZ1", System.Convert.ToString(c.offset1.Z));
                w.WriteElementString("Project_Element_OffsetX2", System.Convert.ToString(c.offset2.X));
                w.WriteElementString("Project_Element_OffsetY2", System.Convert.ToString(c.offset2.Y));
                w.WriteElementString("Project_Element_OffsetZ2", System.Convert.ToString(c.offset2.Z));
                w.WriteStartElement("ElementReleases");
                w.WriteElementString("Release_0", "false");
                w.WriteElementString("Release_1", "false");
                w.WriteElementString("Release_2", "false");
                w.WriteElementString("Release_3", "false");
                w.WriteElementString("Release_4", "false");
                w.WriteElementString("Release_5", "false");
                w.WriteEndElement();
                w.WriteElementString("Project_Element_Activation", "-1e20");
                w.WriteElementString("Project_Element_Deactivation", "1e20");
                w.WriteElementString("Project_Element_OutPut", "true");
                w.WriteElementString("Project_Element_OutPutStrs", "false");
                w.WriteElementString("Project_Element_IsPrimary", "true");
                w.WriteElementString("Project_Element_Detailing", "false");
                w.WriteElementString("Project_Element_Brittle", "false");
                w.WriteElementString("Project_Element_Smooth", "false");
                w.WriteElementString("Project_Element_Accessible", "true");
                w.WriteElementString("Project_Element_Lap_Type", "0");
                w.WriteElementString("Project_Element_Lap_Length_Index", "0");
                w.WriteElementString("Project_Element_Lap_Length", "1.00");
                w.WriteEndElement();
                nnn_el = nnn_el + 1;
            }

            // Every elastic link points to the single Elastic_Rigid_Link class, so all links share
            // the stiffness computed from Variables.
            foreach (Telaio_equivalente.Objects.ElasticLink_S_AVG l in MainWindow.listaElastic_S_AVG)
            {
                w.WriteStartElement("Project_Element_" + System.Convert.ToString(nnn_el));
                w.WriteElementString("Project_Element_name", System.Convert.ToString(l.Name));
                // This literal must equal the Element_name of the rigid link class written
                // earlier, character for character.
                w.WriteElementString("Project_Element_class", "Elastic_Rigid_Link");
                w.WriteElementString("Project_Element_type", "4");
                w.WriteElementString("Project_Element_node1", System.Convert.ToString(l.NameNode1));
                w.WriteElementString("Project_Element_node2", System.Convert.ToString(l.NameNode2));
                w.WriteElementString("Project_Element_node1_orient", "deg=0.00");
                w.WriteElementString("Project_Element_X1", System.Convert.ToString(l.Node1.X));
                w.WriteElementString("Project_Element_Y1", System.Convert.ToString(l.Node1.Y));
                w.WriteElementString("Project_Element_Z1", System.Convert.ToString(l.Node1.Z));
                w.WriteElementString("Project_Element_X2", System.Convert.ToString(l.Node2.X));
                w.WriteElementString("Project_Element_Y2", System.Convert.ToString(l.Node2.Y));
                w.WriteElementString("Project_Element_Z2", System.Convert.ToString(l.Node2.Z));
                w.WriteElementString("Project_Element_X1_orient", "0.00");
                w.WriteElementString("Project_Element_Y1_orient", "0.00");
                w.WriteElementString("Project_Element_Z1_orient", "0.00");
                w.WriteElementString("Project_Element_X2_orient", "0.00");
                w.WriteElementString("Project_Element_Y2_orient", "0.00");
                w.WriteElementString("Project_Element_Z2_orient", "0.00");
                w.WriteElementString("Project_Element_OffsetX1", "0.00");
                w.WriteElementString("Project_Element_OffsetY1", "0.00");
                w.WriteElementString("Project_Element_OffsetZ1", "0.00");
                w.WriteElementString("Project_Element_OffsetX2", "0.00");
                w.WriteElementString("Project_Element_OffsetY2", "0.00");
                w.WriteElementString("Project_Element_OffsetZ2", "0.00");
                w.WriteStartElement("ElementReleases");
                w.WriteElementString("Release_0", "false");
                w.WriteElementString("Release_1", "false");
                w.WriteElementString("Release_2", "false");
                w.WriteElementString("Release_3", "false");
                w.WriteElementString("Release_4", "false");
                w.WriteElementString("Release_5", "false");
                w.WriteEndElement();
                w.WriteElementString("Project_Element_Activation", "-1e20");
                w.WriteElementString("Project_Element_Deactivation", "1e20");
                w.WriteElementString("Project_Element_OutPut", "true");
                w.WriteElementString("Project_Element_OutPutStrs", "false");
                w.WriteElementString("Project_Element_IsPrimary", "true");
                w.WriteElementString("Project_Element_Detailing", "false");
                w.WriteElementString("Project_Element_Brittle", "false");
                w.WriteElementString("Project_Element_Smooth", "false");
                w.WriteElementString("Project_Element_Accessible", "true");
                w.WriteElementString("Project_Element_Lap_Type", "0");
                w.WriteElementString("Project_Element_Lap_Length_Index", "0");
                w.WriteElementString("Project_Element_Lap_Length", "1.00");
                w.WriteEndElement();
                nnn_el = nnn_el + 1;
            }
            w.WriteEndElement();

            //Constraints
            w.WriteStartElement("Constraints");
            // Each constraint is written as a Rigid_Diaphragm in the XY plane with master node
            // Nodo_master. All six DOF flags are false, and the slaves are listed by name.
            int cc = 0;
            foreach (Telaio_equivalente.Objects.Constraints c in MainWindow.listaconstraints)
            {
                w.WriteStartElement("Constraint_" + System.Convert.ToString(cc));
                w.WriteElementString("Constraint_Type", "Rigid_Diaphragm");
                w.WriteElementString("Master_Node", System.Convert.ToString(c.Nodo_master));
                w.WriteElementString("Diaphragm_Type", "XYplane");

                w.WriteStartElement("Constrained_DOFS");
                w.WriteElementString("DOF_0", "false");
                w.WriteElementString("DOF_1", "false");
                w.WriteElementString("DOF_2", "false");
                w.WriteElementString("DOF_3", "false");
                w.WriteElementString("DOF_4", "false");
                w.WriteElementString("DOF_5", "false");
                w.WriteEndElement();

                // The slave count comes from the same list the loop below walks. An empty list
                // writes 0 and an empty Slave_Nodes element.
                w.WriteElementString("No_Slave_Nodes", System.Convert.ToString(c.List_node_slave.Count));
                w.WriteStartElement("Slave_Nodes");
                // cont restarts at 0 for each constraint, so slave indices are local to their
                // constraint.
                int cont = 0;
                foreach (String n in c.List_node_slave)
                {
                    w.WriteElementString("Slave_Node_" + System.Convert.ToString(cont), System.Convert.ToString(n));
                    cont = cont + 1;
                }
                w.WriteEndElement();
                w.WriteEndElement();
                cc = cc + 1;
            }

            w.WriteEndElement();

            // Empty Curves and Stages pair with NoCrv and NoStg, both written as 0.
            w.WriteStartElement("Curves");
            w.WriteEndElement();
            w.WriteStartElement("Stages");
            w.WriteEndElement();

            //POINT LOAD
            w.WriteStartElement("Point_Loads");

            int contatore_pointload = 0;

            // This is the same Fz != 0 test as the header count. Each matching node gets one
            // z-direction force in the Permanent Load category, and the index runs from 0 to NoLod
            // − 1.
            foreach (Telaio_equivalente.Objects.Node_S_AVG n in MainWindow.listanodi_S_AVG)
            {
                if (n.Fz != 0)
                {
                    w.WriteStartElement("Point_Load_" + System.Convert.ToString(contatore_pointload));
                    w.WriteElementString("Category", "Permanent Load");
                    w.WriteElementString("Node", System.Convert.ToString(n.NomeNodo));
                    w.WriteElementString("Direction", "z");
                    w.WriteElementString("Load_Type", "force");
                    // The sign is flipped, so Fz 25 writes −25 and Fz −10 writes 10.
                    w.WriteElementString("Load_Value", System.Convert.ToString(-n.Fz));
                    w.WriteElementString("Curve_Name", "");
                    w.WriteEndElement();

                    contatore_pointload = contatore_pointload + 1;
                }
            }

            w.WriteEndElement();

            // Empty Element_Loads and Phases pair with NoElmLod and NoPhs, both 0.
            w.WriteStartElement("Element_Loads");
            w.WriteEndElement();

            w.WriteStartElement("Phases");
            w.WriteEndElement();

            //Masonry Elements Check
            w.WriteStartElement("Cap_Checks");
            // Cap_Checks stays empty, matching NoCChecks_FRM 0.
            w.WriteEndElement();

            //Masonry Elements Check
            w.WriteStartElement("Masonry_Cap_Checks");

            // The check is written only when at least one non-rigid spandrel passed the filter.
            // mur is set in the spandrel section loop, so that loop must stay ahead of this block.
            if (mur > 0)
            {
                // This is the only check ever written, always at index 0, which is why the header
                // writes NoCChecks_NonFRM as exactly 1 or 0.
                w.WriteStartElement("Cap_Check_0");
                w.WriteElementString("Name", "M_nores");
                w.WriteElementString("Description", "(In-plane Bending Moment Capacity) < Code-defined value");
                w.WriteElementString("Type", "Masonry Element Bending Momemnt Capacity");
                w.WriteElementString("Direction", "M2");
                // NoOfElements is mur. The loop below writes exactly the spandrels with f.H > 0.1
                // and !f.RigidBeam, which is the same test that incremented mur, so the two agree.
                w.WriteElementString("NoOfElements", System.Convert.ToString(mur));

                w.WriteStartElement("Elements");
                // nn gives the Element_No_ indices 0 to mur − 1.
                int nn = 0;
                //Aggiungiamo fasce non rigide
                foreach (Telaio_equivalente.Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
                {
                    if (f.H > 0.1)
                    {
                        if (!f.RigidBeam)
                        {
                            String idd = "Element_No_" + System.Convert.ToString(nn);
                            String name = f.NameF;
                            w.WriteElementString(idd, name);
                            nn = nn + 1;
                        }
                    }
                }

                w.WriteEndElement();
                // The remaining check settings, from the residual strength down to the visual
                // effect, are literals identical on every export.
                w.WriteElementString("Residual_Strength", "No Residual Strength");
                w.WriteElementString("Perf_Criterion_Notification", "Notify");
                w.WriteElementString("Structural_Code", "EC8");
                w.WriteElementString("Limit_State", "3");
                w.WriteElementString("Color_Identifier", "clMoneyGreen");
                w.WriteElementString("Visual_Effects", "Serious_Damage");
                w.WriteEndElement();
            }

            w.WriteEndElement();

            //Full Frame Perf Crit Checks
            w.WriteStartElement("PERF_CRITERIA");
            w.WriteEndElement();

            //Non Frame Perf Crit Checks
            w.WriteStartElement("PERF_CRITERIA_NON_FRAME");
            w.WriteEndElement();

            // Stress_Points, Groups and RSA_combination are written empty, matching NoStrs, NoGrp
            // and NoRSA 0. The PERF_CRITERIA blocks above likewise pair with NoCri_FRM and
            // NoCri_NonFRM 0.
            w.WriteStartElement("Stress_Points");
            w.WriteEndElement();
            w.WriteStartElement("Groups");
            w.WriteEndElement();
            w.WriteStartElement("RSA_combination");
            w.WriteEndElement();

            //Run ANalysis Settings
            w.WriteStartElement("Spectrum_Settings");
            // The spectrum and accelerogram settings are literals and take nothing from the model.
            w.WriteElementString("Load_Spectrum_Type", "1");
            w.WriteElementString("Time_Column", "1");
            w.WriteElementString("Acceleration_Column", "2");
            w.WriteElementString("First_Line_of_File", "6");
            w.WriteElementString("Last_Line_of_File", "5000");
            w.WriteElementString("Damping", "0.02");
            w.WriteElementString("No_Of_Accelaration_Rows", "0");
            w.WriteEndElement();

            //Accelerogram Inputs
            w.WriteStartElement("Accelerogram_for_Computation_of_Spectrum");
            w.WriteElementString("Accelerogram_Rows", "0");
            w.WriteStartElement("Accelerogram_Time_Values");
            w.WriteEndElement();
            w.WriteStartElement("Accelerogram_Acceleration_Values");
            w.WriteEndElement();
            w.WriteEndElement();

            //Computed Spectrum
            w.WriteStartElement("Accelerogram_Computed_Spectrum");
            // Spectrum_Rows 2 matches the two zero values in each of the two lists below. The
            // user-defined spectrum that follows declares 0 rows and writes empty lists.
            w.WriteElementString("Spectrum_Rows", "2");
            w.WriteStartElement("Spectrum_Period_Values");
            w.WriteElementString("period_value_No_0", "0.00");
            w.WriteElementString("period_value_No_1", "0.00");
            w.WriteEndElement();
            w.WriteStartElement("Spectral_Acceleration_Values");
            w.WriteElementString("spec_acc_value_No_0", "0.00");
            w.WriteElementString("spec_acc_value_No_1", "0.00");
            w.WriteEndElement();
            w.WriteEndElement();

            //User Input Section
            w.WriteStartElement("User_Defined_Spectrum");
            w.WriteElementString("Spectrum_Rows", "0");
            w.WriteStartElement("Spectrum_Period_Values");
            w.WriteEndElement();
            w.WriteStartElement("Spectral_Acceleration_Values");
            w.WriteEndElement();
            w.WriteEndElement();

            //Program Settings
            w.WriteStartElement("PROGRAM_SETTINGS");
            // The whole PROGRAM_SETTINGS block is constant. Any change here applies to every
            // exported model alike.
            w.WriteElementString("Binary_Output", "true");
            w.WriteElementString("Text_Output", "false");
            w.WriteElementString("Multiple_Text_Output", "false");
            w.WriteElementString("Display_Warning_Messages", "true");
            w.WriteElementString("Save_Settings", "false");
            w.WriteElementString("Allow_Single_Click", "false");
            w.WriteElementString("Autosave_Interval", "1.2000E+006");
            w.WriteElementString("Carry_Out_Stress_Recovery", "true");
            w.WriteElementString("Carry_Out_Perf_Crit_Checks_Only_At_Edges", "true");
            w.WriteElementString("Masonry_Shear_Checks", "0");
            w.WriteElementString("Element_Subdivision_in4", "15");
            w.WriteElementString("Element_Subdivision_in5", "10");
            w.WriteElementString("Element_Subdivision_in6", "20");
            w.WriteElementString("Max_Iterations_for_Masonry_Elements", "20");
            w.WriteElementString("Min_Iterations_for_Masonry_Elements", "1");
            w.WriteElementString("Min_Convergence_Norm_for_Masonry_Elements", "1.0000000E-005");
            w.WriteElementString("Tolerance_for_Masonry_Elements", "1.0000000E-005");
            w.WriteElementString("Max_Iterations_for_Masonry_Elements", "20");
            w.WriteElementString("Subdivide_Masonry_Elements", "false");
            w.WriteElementString("Tolerance_for_infrmFBPH_Elements", "1.0000000E-005");
            w.WriteElementString("Max_Iterations_for_infrmFBPH_Elements", "300");
            w.WriteElementString("Subdivide_infrmFBPH_Elements", "false");
            w.WriteElementString("Tolerance_for_infrmFB_Elements", "1.0000000E-005");
            w.WriteElementString("Max_Iterations_for_infrmFB_Elements", "300");
            w.WriteElementString("Subdivide_infrmFB_Elements", "false");
            w.WriteElementString("Max_Iterations_for_infrmDBPH_Elements", "20");
            w.WriteElementString("Min_Iterations_for_infrmDBPH_Elements", "1");
            w.WriteElementString("Min_Convergence_Norm_for_infrmDBPH_Elements", "1.0000000E-005");
            w.WriteElementString("Integration_Scheme", "2");
            w.WriteElementString("Alpha_parameter", "-0.10");
            w.WriteElementString("Beta_parameter", "0.3025");
            w.WriteElementString("Gamma_parameter", "0.60");
            w.WriteElementString("No_Of_Iterations", "40");
            w.WriteElementString("Min_No_Of_Iterations", "1");
            w.WriteElementString("No_Of_Stiffness_Updates", "35");
            w.WriteElementString("Large_Increase_Multiplier", "2.00");
            w.WriteElementString("Average_Increase_Multiplier", "1.50");
            w.WriteElementString("Small_Increase_Multiplier", "1.00");
            w.WriteElementString("Small_Decrease_Multiplier", "0.50");
            w.WriteElementString("Average_Decrease_Multiplier", "0.25");
            w.WriteElementString("Large_Decrease_Multiplier", "0.125");
            w.WriteElementString("Max_Step_Reduction", "0.001");
            w.WriteElementString("Divergence_Iteration", "32");
            w.WriteElementString("Maximum_Tolerance", "1e20");
            w.WriteElementString("Type_Of_Convergence_Criterion", "0");
            w.WriteElementString("Displacement_Tolerance", "0.0001");
            w.WriteElementString("Rotation_Tolerance", "0.0001");
            w.WriteElementString("Force_Tolerance", "0.001");
            w.WriteElementString("Moment_Tolerance", "0.001");
            w.WriteElementString("Show_Convergence_Difficulties", "true");
            w.WriteElementString("Automatic_Adaptation_Of_Convergence_Norms", "true");
            w.WriteElementString("Largest_Acceptable_Increase_Of_Norms", "100.00");
            w.WriteElementString("EigenValue_Solver", "0");
            w.WriteElementString("No_Of_Ritz_Vectors_In_X_Direction", "4");
            w.WriteElementString("No_Of_Ritz_Vectors_In_Y_Direction", "4");
            w.WriteElementString("No_Of_Ritz_Vectors_In_Z_Direction", "4");
            w.WriteElementString("No_Of_EigenValues", "10");
            w.WriteElementString("Max_No_Of_Stpes", "100");
            w.WriteElementString("Buckling_Solver", "1");
            w.WriteElementString("No_Of_Buckling_Eigenvectors_Along_X", "4");
            w.WriteElementString("No_Of_Buckling_Eigenvectors_Along_Y", "4");
            w.WriteElementString("No_Of_Buckling_Eigenvectors_Along_Z", "4");
            w.WriteElementString("No_Of_load_Multipliers", "10");
            w.WriteElementString("Max_No_Of_Steps", "50");
            w.WriteElementString("Use_Sections_With_Cracked_Stiffness", "false");
            w.WriteElementString("Cracked_Stiffness_Type_For_INFRM_Elements", "0");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Columns", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Bemas", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Walls", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Elastic_Frame_Elements", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Truss_Elements", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Rack_Elements", "100.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Infill_Elements", "40.00");
            w.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Masonry_Elements", "100.00");
            w.WriteElementString("RSA_Analysis_Damping", "5.00");
            w.WriteElementString("Min_Effective_Modal_Mass", "0.10");
            w.WriteElementString("Static_Analysis_For_Earthquake_In_X_Dir", "true");
            w.WriteElementString("Static_Analysis_For_Earthquake_In_Y_Dir", "true");
            w.WriteElementString("Static_Analysis_For_Earthquake_In_Z_Dir", "true");
            w.WriteElementString("DampingType", "0");
            w.WriteElementString("Initial_Or_Tangent_Stiffness", "0");
            w.WriteElementString("Rayleigh_Damping_Period_1", "0.70");
            w.WriteElementString("Rayleigh_Damping_Period_2", "0.30");
            w.WriteElementString("Rayleigh_Damping_Damping_Coeff_1", "4.00");
            w.WriteElementString("Rayleigh_Damping_Damping_Coeff_2", "6.00");
            w.WriteElementString("Mass_Parameter", "0.02");
            w.WriteElementString("Stiffness_Parameter", "0.02");
            // 9.81 is the same constant used to turn Dens into mass per length in the ring-beam
            // classes, and the load coefficient along Z is its negative.
            w.WriteElementString("G_Value", "9.81");
            w.WriteElementString("Gravity_Direction", "minus_z");
            w.WriteElementString("Define_Mass_From", "2");
            w.WriteElementString("Define_Loads_From", "1");
            w.WriteElementString("Load_Definition_Coefficient_Along_X_Direction", "0.00");
            w.WriteElementString("Load_Definition_Coefficient_Along_Y_Direction", "0.00");
            w.WriteElementString("Load_Definition_Coefficient_Along_Z_Direction", "-9.81");
            w.WriteElementString("Consider_Mass_Along_The_X_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_Y_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_Z_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_RX_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_RY_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_RZ_Direction", "true");
            w.WriteElementString("Consider_Mass_Along_The_W_Direction", "true");
            w.WriteElementString("Consider_Second_Order_Effects", "true");
            w.WriteElementString("Carry_Out_Elastic_Analysis", "false");
            w.WriteElementString("Calculate_Support_Forces_From_Rigid_Links", "false");
            w.WriteElementString("Type_Of_Adaptive_Pushover_Analysis_Updating", "0");
            w.WriteElementString("Modal_Combinations_Method", "1");
            w.WriteElementString("Incremental_Updating_Percentage", "100");
            w.WriteElementString("Modal_Combination_Type", "1");
            w.WriteElementString("Update_Frequency", "1");
            w.WriteElementString("CQC_Damping_Factor", "0.04");
            w.WriteElementString("CQC_Lambda_Factor", "0.85");
            w.WriteElementString("Single_Mode_Mode_Number", "-1");
            w.WriteElementString("Single_Mode_Direction", "0");
            w.WriteElementString("Solver_Type", "1");
            w.WriteElementString("CGexp", "-3");
            w.WriteElementString("No_Of_Steps_To_Apply_Initial_Load", "1");
            w.WriteElementString("Perform_Eigenvalue_Analysis_At_Each_Step", "false");
            w.WriteElementString("Perform_Eigenvalue_Analysis_At_Every_Step", "0");
            w.WriteElementString("Constraints_Type", "0");
            w.WriteElementString("Penalty_Functions_Exponent", "14");
            w.WriteElementString("Penalty_Functions_Exponent_Rigid_Diaphragm", "9");
            w.WriteEndElement();

            //IDA Settings
            w.WriteStartElement("IDA_Settings");
            // The IDA settings are literals: start 0.10, end 1.00 and step 0.30.
            w.WriteElementString("IDA_Start_End_Step", "true");
            w.WriteElementString("Are_There_IDA_Distinct_Scaling_Factors", "false");
            w.WriteElementString("IDA_Start_Scaling_Factor", "0.10");
            w.WriteElementString("IDA_End_Scaling_Factor", "1.00");
            w.WriteElementString("IDA_Scaling_Factor_Step", "0.30");
            w.WriteStartElement("IDA_Distinct_Scaling_Factors");
            w.WriteElementString("IDA_Dist_Factor0", "1.00");
            w.WriteElementString("IDA_Dist_Factor1", "2.00");
            w.WriteElementString("IDA_Dist_Factor2", "3.00");
            w.WriteEndElement();
            w.WriteElementString("IDA_Time_Window_Tolerance", "0.50");
            w.WriteEndElement();

            //Output Settings
            w.WriteStartElement("Output_Settings");
            w.WriteElementString("Output_Frequency", "1");
            w.WriteElementString("Post_Processor_Graph_Multiplier", "10.00");
            w.WriteElementString("Post_Processor_Eigenvalue_Analysis_Multiplier", "1000.00");
            w.WriteElementString("Plot_Node1", "");
            w.WriteElementString("Plot_Node2", "");
            w.WriteElementString("Plot_Direction", "1");
            w.WriteElementString("Plot_Relative_Displacement", "false");
            w.WriteEndElement();

            //Requisiti min normativi
            w.WriteStartElement("Structural_Code_Requirements");
            // Structural_Code_Requirements stays open, through the nested spectrum lists and
            // objective blocks, until the WriteEndElement just before the root is closed.
            w.WriteElementString("Structural_Code", "EC8");
            w.WriteElementString("Calculate_Target_Displacement", "false");
            w.WriteElementString("Control_Node", "");
            w.WriteElementString("Control_Direction", "0");
            w.WriteElementString("Is_Shear_Building", "false");
            w.WriteElementString("Is_Structural_Type_1", "true");
            w.WriteElementString("No_Of_Stories", "1");
            w.WriteElementString("No_Of_Material_Sets", "2");
            w.WriteElementString("Gravity_Loads_Coefficient", "1.00");
            w.WriteElementString("Live_Loads_Coefficient", "0.30");
            w.WriteElementString("Snow_Loads_Coefficient", "0.00");
            w.WriteElementString("Occupancy_PurposeID", "2");
            w.WriteElementString("Knowledge_Level", "2");
            w.WriteElementString("Material_Properties_From_Default_Values_for_ASCE_Code", "true");
            w.WriteElementString("Confidence_Factor", "1.00");
            w.WriteElementString("CFC_Custom_Value", "false");
            w.WriteElementString("Eurocode_National_Annex", "EN Recommended");
            w.WriteElementString("Type_of_Spectrum_for_Target_Displacement_Calculation", "false");
            w.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_0", "-1.00");
            w.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_1", "-1.00");
            w.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_2", "-1.00");
            w.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_3", "-1.00");
            w.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation");
            w.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation_Periods");
            // Both loops write 201 entries, indices 0 to 200, each −1.00, so the period and
            // acceleration lists always have equal length.
            for (int i = 0; i < 201; i++)
            {
                w.WriteElementString("user_def_spectrum_period_value_No_" + System.Convert.ToString(i), "-1.00");
            }
            w.WriteEndElement();

            w.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation_Accelerations");
            for (int i = 0; i < 201; i++)
            {
                w.WriteElementString("user_def_spectrum_acceleration_value_No_" + System.Convert.ToString(i), "-1.00");
            }
            w.WriteEndElement();
            w.WriteEndElement();

            w.WriteElementString("LimitStateOL", "true");
            w.WriteElementString("LimitStateDL", "true");
            w.WriteElementString("LimitStateSD", "true");
            w.WriteElementString("LimitStateNC", "true");

            // From here to the end of the block, each seismic and site value is a literal written
            // unchanged on every export; none is computed from the model.
            w.WriteElementString("SA_10prct_EC8", "0.24");
            w.WriteElementString("Damping_Index", "1");
            w.WriteElementString("Damping_Value", "5.00");
            w.WriteElementString("Spectrum_Type", "Type_1");
            w.WriteElementString("Soil_Class", "A_Soil_Class");
            w.WriteElementString("Importance_Class", "Importance_Class_II");
            w.WriteElementString("Topographic_Category", "Topography_Class_T1");
            w.WriteElementString("TL_for_ASCE", "1.00");

            w.WriteStartElement("Perf_Objectives_ASCE");
            w.WriteElementString("Perf_Objective_ASCE_00", "false");
            w.WriteElementString("Perf_Objective_ASCE_01", "false");
            w.WriteElementString("Perf_Objective_ASCE_02", "false");
            w.WriteElementString("Perf_Objective_ASCE_03", "false");
            w.WriteElementString("Perf_Objective_ASCE_10", "false");
            w.WriteElementString("Perf_Objective_ASCE_11", "false");
            w.WriteElementString("Perf_Objective_ASCE_12", "false");
            w.WriteElementString("Perf_Objective_ASCE_13", "false");
            w.WriteElementString("Perf_Objective_ASCE_20", "false");
            w.WriteElementString("Perf_Objective_ASCE_21", "false");
            w.WriteElementString("Perf_Objective_ASCE_22", "false");
            w.WriteElementString("Perf_Objective_ASCE_23", "false");
            w.WriteElementString("Perf_Objective_ASCE_30", "false");
            w.WriteElementString("Perf_Objective_ASCE_31", "false");
            w.WriteElementString("Perf_Objective_ASCE_32", "false");
            w.WriteElementString("Perf_Objective_ASCE_33", "false");
            w.WriteEndElement();

            w.WriteElementString("SAS_50_ASCE", "0.00");
            w.WriteElementString("SAS_20_ASCE", "0.00");
            w.WriteElementString("SAS_05_ASCE", "0.00");
            w.WriteElementString("SAS_02_ASCE", "0.00");
            w.WriteElementString("SA1_50_ASCE", "0.00");
            w.WriteElementString("SA1_20_ASCE", "0.00");
            w.WriteElementString("SA1_05_ASCE", "0.00");
            w.WriteElementString("SA1_02_ASCE", "0.00");
            // The location, lifetime and spectral values for this code section are fixed literals,
            // including the four-entry F0 and TC lists.
            w.WriteElementString("Indicate_Coordinates_NTC", "true");
            w.WriteElementString("Select_Location_NTC", "false");
            w.WriteElementString("Longitude_NTC", "13.00");
            w.WriteElementString("Latitude_NTC", "42.00");
            w.WriteElementString("Location_ID_NTC", "-1");
            w.WriteElementString("Lifetime_NTC", "50.00");
            w.WriteElementString("Importance_Class_NTC", "1");
            w.WriteStartElement("F0_NTC");
            w.WriteElementString("F0_NTC_0", "2.50807");
            w.WriteElementString("F0_NTC_1", "2.50091");
            w.WriteElementString("F0_NTC_2", "2.47");
            w.WriteElementString("F0_NTC_3", "2.48716");
            w.WriteEndElement();
            w.WriteStartElement("TC_NTC");
            w.WriteElementString("TC_NTC_0", "0.26807164");
            w.WriteElementString("TC_NTC_1", "0.28");
            w.WriteElementString("TC_NTC_2", "0.32229254");
            w.WriteElementString("TC_NTC_3", "0.33229254");
            w.WriteEndElement();
            w.WriteElementString("SA_81_NTC", "0.055");
            w.WriteElementString("SA_63_NTC", "0.068");
            w.WriteElementString("SA_10_NTC", "0.158");
            w.WriteElementString("SA_05_NTC", "0.198");

            w.WriteStartElement("Perf_Objectives_KANEPE");
            w.WriteElementString("Perf_Objective_KANEPE_00", "false");
            w.WriteElementString("Perf_Objective_KANEPE_01", "false");
            w.WriteElementString("Perf_Objective_KANEPE_10", "false");
            w.WriteElementString("Perf_Objective_KANEPE_11", "false");
            w.WriteElementString("Perf_Objective_KANEPE_20", "false");
            w.WriteElementString("Perf_Objective_KANEPE_21", "false");
            w.WriteEndElement();

            w.WriteElementString("SA_10_KANEPE", "0.00");
            w.WriteStartElement("Perf_Objectives_TBDY");
            w.WriteElementString("Perf_Objective_TBDY_00", "false");
            w.WriteElementString("Perf_Objective_TBDY_01", "false");
            w.WriteElementString("Perf_Objective_TBDY_02", "false");
            w.WriteElementString("Perf_Objective_TBDY_03", "false");
            w.WriteElementString("Perf_Objective_TBDY_10", "false");
            w.WriteElementString("Perf_Objective_TBDY_11", "false");
            w.WriteElementString("Perf_Objective_TBDY_12", "false");
            w.WriteElementString("Perf_Objective_TBDY_13", "false");
            w.WriteElementString("Perf_Objective_TBDY_20", "false");
            w.WriteElementString("Perf_Objective_TBDY_21", "false");
            w.WriteElementString("Perf_Objective_TBDY_22", "false");
            w.WriteElementString("Perf_Objective_TBDY_23", "false");
            w.WriteElementString("Perf_Objective_TBDY_30", "false");
            w.WriteElementString("Perf_Objective_TBDY_31", "false");
            w.WriteElementString("Perf_Objective_TBDY_32", "false");
            w.WriteElementString("Perf_Objective_TBDY_33", "false");
            w.WriteEndElement();

            w.WriteElementString("SAS_68_TBDY", "0.00");
            w.WriteElementString("SAS_50_TBDY", "0.00");
            w.WriteElementString("SAS_10_TBDY", "0.00");
            w.WriteElementString("SAS_02_TBDY", "0.00");
            w.WriteElementString("SA1_68_TBDY", "0.00");
            w.WriteElementString("SA1_50_TBDY", "0.00");
            w.WriteElementString("SA1_10_TBDY", "0.00");
            w.WriteElementString("SA1_02_TBDY", "0.00");
            // Closes Structural_Code_Requirements.
            w.WriteEndElement();

            // Closes the root element "file".
            w.WriteEndElement();
            w.WriteEndDocument();
            // Close flushes the buffered output and releases the file. Only after this call does
            // the file on disk hold the complete document.
            w.Close();
        }
    }
}
