/*
 * Writes the equivalent-frame model held in the static lists of MainWindow and
 * Definizione_Parametri, plus the rigid-link sizes in Variables, to one XML file through a single
 * forward-only XmlWriter. The one method runs from top to bottom: program header, counts, units,
 * materials, sections, element classes, nodes, project elements, diaphragm constraints, point
 * loads, masonry capacity checks, and then fixed analysis and code settings. The Project_Data
 * counts are computed first from the same lists and filters that the later loops walk. Each count
 * therefore has to stay equal to the number of entries those loops write. Running index counters
 * and the mur counter carry state from one block to the next.
 */
using System;
using System.Linq;
using System.Text;
using Telaio_equivalente.Objects;
using System.Xml;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Holds no state of its own. Everything it writes is read from static lists on other classes
    /// at the moment xmlexp runs, so those lists must be filled before the call. If they changed
    /// during the call, the counts written in the header would no longer match the entries written
    /// after them.
    /// </summary>
    class XMLEx
    {
        /// <summary>
        /// Builds the file named projectpath + "_S_30.xml", so a projectpath of Casa gives
        /// Casa_S_30.xml. XmlWriter.Create replaces an existing file of that name. Any exception
        /// thrown before the Close at the end leaves the file incomplete. Examples are an empty
        /// listacc or a null name handed to the writer.
        /// </summary>
        public void xmlexp(string projectpath)
        {

            /// Creates an object of type XmlWriterSettings, and sets its various properties-
            int nrigid = 0;
            // mur is filled only by the spandrel section loop, which adds one for each spandrel
            // with H > 0.1 and RigidBeam false. The Masonry_Cap_Checks block near the end reads
            // it, so that block has to stay after the section loop.
            int mur = 0;


            // UTF8Encoding(false) writes UTF-8 without a byte order mark. Indent puts each element
            // on its own indented line. Neither setting changes element names or values.
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Encoding = new System.Text.UTF8Encoding(false);
            settings.Indent = true;

            /// Creates an XmlWriter instance.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(projectpath + "_S_30.xml", settings);

            // WriteStartDocument emits the XML declaration. The root element file opened next
            // stays open until the WriteEndElement just before WriteEndDocument, so every block
            // below is a direct child of it. WriteEndElement always closes the innermost open
            // element. A missing or extra call would therefore move every later block under the
            // wrong parent.
            writer.WriteStartDocument();
            writer.WriteStartElement("file");

            // The Program block is built only from literal strings and does not depend on the
            // model.
            writer.WriteStartElement("Program");

            writer.WriteElementString("Program_ID", "/&SeismoStruct file&/");
            writer.WriteElementString("Version", "2023");
            writer.WriteElementString("Release", "2");
            writer.WriteElementString("Build", "50");
            writer.WriteElementString("VerifyProgramID", "/&SeismoStruct file&/");
            writer.WriteElementString("Version_No", "98");

            writer.WriteEndElement();                                                               // Fine scrittura dati sul programma in uso

            double nfasce = 0;
            foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
            {
                if (fas.H > 0.1)
                {
                    nfasce = nfasce + 1;
                }
            }

            // Every No_ value in this block is either a count of entries written further down or a
            // zero. Each zero matches a class group or list that is written empty later on.
            writer.WriteStartElement("Project_Data");

            writer.WriteElementString("Analysis_Type", "6");                                //tipo di analisi

            // Sums the three material lists, in the order the Materials loops write them. Example:
            // one steel, two concrete and one masonry material give 4, matched by material_0 to
            // material_3. The value is held as a double, but Convert.ToString prints a whole
            // double without decimals, so it comes out as 4.
            double nmat = Definizione_Parametri.listacc.Count + Definizione_Parametri.listcls.Count + Definizione_Parametri.listmur.Count;
            writer.WriteElementString("No_Mats", Convert.ToString(nmat));                   // Materiali definiti

            // One section for each ring-beam definition in listcord, each exported spandrel and
            // each wall, matching the three loops under Sections. Example: 2 listcord entries,
            // nfasce = 2 and 3 walls give 7, written as section_0 to section_6.
            double nsec = Definizione_Parametri.listcord.Count + nfasce + MainWindow.listamaschi.Count;
            writer.WriteElementString("NoSecs", Convert.ToString(nsec));                    // Sezioni definite

            writer.WriteElementString("No_of_infrmDB_Classes", "0");
            writer.WriteElementString("No_of_link_Classes", "0");


            double nelmASdefinite = Definizione_Parametri.listcord.Count;
            // The added class is the Elastic_Rigid_Link written after the listcord loop inside
            // elfrm_Class. With 2 ring-beam definitions this writes 3.
            nelmASdefinite = nelmASdefinite + 1;                                            //rigid link
            writer.WriteElementString("No_of_elfrm_Classes", Convert.ToString(nelmASdefinite));
            writer.WriteElementString("No_of_infil_Classes", "0");
            writer.WriteElementString("No_of_shell4n_Classes", "0");
            writer.WriteElementString("No_of_infrmFBPH_Classes", "0");
            writer.WriteElementString("No_of_infrmFB_Classes", "0");
            writer.WriteElementString("No_of_infrmDBPH_Classes", "0");

            // Walls plus exported spandrels: the two loops that fill masonry_Class, in that order.
            double nmurasdfin = nfasce + MainWindow.listamaschi.Count;
            writer.WriteElementString("No_of_masonry_Classes", Convert.ToString(nmurasdfin));
            writer.WriteElementString("No_of_ssilink1_Classes", "0");
            writer.WriteElementString("No_of_ssilink2_Classes", "0");
            writer.WriteElementString("No_of_bearing1_Classes", "0");
            writer.WriteElementString("No_of_bearing2_Classes", "0");
            writer.WriteElementString("No_of_truss_Classes", "0");
            writer.WriteElementString("No_of_rack_Classes", "0");
            writer.WriteElementString("No_of_lmass_Classes", "0");
            writer.WriteElementString("No_of_dmass_Classes", "0");
            writer.WriteElementString("No_of_dashpt_Classes", "0");

            // Equals the number of Node_ entries, because the Nodes loop writes one entry for each
            // item of listanodi without filtering.
            double nnodi = MainWindow.listanodi.Count;
            writer.WriteElementString("NoNodes", Convert.ToString(nnodi));                  //punti di ancoraggio definiti

            double nelementi = MainWindow.listacordoli.Count + nfasce + MainWindow.listamaschi.Count+MainWindow.listaElastic.Count;
            writer.WriteElementString("NoElems", Convert.ToString(nelementi));              //numero elementi definiti

            // One Constraint_ entry is written for each item of listaconstraints, with no
            // filtering, so this count always matches.
            double nconstr = MainWindow.listaconstraints.Count;
            writer.WriteElementString("NoConstr", Convert.ToString(nconstr));               //nodi multipunto

            writer.WriteElementString("NoCrv", "0");
            writer.WriteElementString("NoStg", "0");

            int nload = 0;
            // Counts nodes with a nonzero Fz using an exact comparison, so even a tiny residual
            // such as 1e-12 counts as a load. The Point_Loads loop applies the same test, which
            // keeps NoLod equal to the number of Point_Load entries.
            foreach (Telaio_equivalente.Objects.Node nod in MainWindow.listanodi)
            {
                if (nod.Fz != 0)
                    nload++;
            }
            writer.WriteElementString("NoLod", Convert.ToString(nload));                 //numero carichi

            writer.WriteElementString("NoElmLod", "0");
            writer.WriteElementString("NoPhs", "0");
            writer.WriteElementString("NoCChecks_FRM", "0");

            // The Masonry_Cap_Checks block further down writes its check when mur > 0, that is
            // when an exported spandrel (H > 0.1) has RigidBeam false; the declared number of
            // masonry checks uses the same test, so both describe the same Cap_Check entries.
            if (MainWindow.listafasce.Any(fas => fas.H > 0.1 && fas.RigidBeam == false))
            {
                writer.WriteElementString("NoCChecks_NonFRM", "1");
            }
            else
            {
                writer.WriteElementString("NoCChecks_NonFRM", "0");
            }
            writer.WriteElementString("NoCri_FRM", "0");
            writer.WriteElementString("NoCri_NonFRM", "0");
            writer.WriteElementString("NoStrs", "0");
            writer.WriteElementString("NoGrp", "0");
            writer.WriteElementString("NoRSA", "0");
            writer.WriteElementString("isSPFcreatorFile", "false");


            writer.WriteEndElement();                                                    //fine raccoglimento dati sul progetto

            // Declares the units for the whole file. Values taken from the lists are written as
            // they are, with no conversion, so the model data must already be in metres, kN,
            // tonnes and kPa.
            writer.WriteStartElement("Units");

            writer.WriteElementString("Length_Unit", "m");
            writer.WriteElementString("Force_Unit", "kN");
            writer.WriteElementString("Mass_Unit", "tonne");
            writer.WriteElementString("Acceleration_Unit", "m/sec2");
            writer.WriteElementString("Stress_Unit", "kPa");
            writer.WriteElementString("Weight_Unit", "kN/m3");
            writer.WriteElementString("UnitsType_Reinf", "0");

            writer.WriteEndElement();                                                    // fine scrittura dati sulle unità di misura

            /*********** MATERIALI  *********/

            writer.WriteStartElement("Materials");                                      //inizio materiali

            // imat runs on across the three material loops, so the names material_0, material_1
            // and so on stay contiguous up to No_Mats.
            int imat = 0;

            // Each steel material takes the next material_ index. Strengths are divided by the
            // material's FC. Example: Fy = 440000 and FC = 1.1 give 400000 for MaterialProperty1,
            // MeanStrength and LBStrength alike.
            foreach (Telaio_equivalente.Objects.Mat_acc acc in Definizione_Parametri.listacc)
            {
                writer.WriteStartElement("material_" + Convert.ToString(imat));
                writer.WriteElementString("Name", acc.Name);
                writer.WriteElementString("Type", "stl_mp");
                // States how many MaterialPropertyN elements follow: 10 for steel,
                // MaterialProperty0 to MaterialProperty9. The number has to change together with
                // the elements listed below it.
                writer.WriteElementString("Number_of_Material_Properties", "10");
                // Convert.ToString formats a double using the current culture. The decimal
                // separator in every computed value of this file therefore follows the culture the
                // program runs under.
                writer.WriteElementString("MaterialProperty0", Convert.ToString(acc.E));                        //módulo elástico steel
                writer.WriteElementString("MaterialProperty1", Convert.ToString(acc.Fy / acc.FC));              //Razão entre as tensões de escoamento inicial e de ráuptura
                writer.WriteElementString("MaterialProperty2", "0.005"); //2.5% é igual a 0.025 e o valor é uma percentage na mod structure seismo 0.005
                writer.WriteElementString("MaterialProperty3", "20.00");                                        //damage parameter steel Kunnath  = (percentage of tension reinforcement)
                writer.WriteElementString("MaterialProperty4", "18.50");                                        //damage parameter kunnath = (Compressive Strength of Concrete Cube)
                writer.WriteElementString("MaterialProperty5", "0.15");                                         // % reducing capacity Kunnath
                writer.WriteElementString("MaterialProperty6", "0.00");                                         // Low-cycle fatigue damage parameter (Γ)
                writer.WriteElementString("MaterialProperty7", "1.00");                                         //seismic capacity
                writer.WriteElementString("MaterialProperty8", "0.10");                                         //steel hardness
                writer.WriteElementString("MaterialProperty9", Convert.ToString(acc.Dens));                     // Material Density - Steel

                // For steel the lower bound equals the mean. The masonry loop below also divides
                // its lower bounds by 1.3.
                writer.WriteElementString("MeanStrength", Convert.ToString(acc.Fy/acc.FC));
                writer.WriteElementString("LBStrength", Convert.ToString(acc.Fy / acc.FC));
                writer.WriteEndElement();

                imat++;
            }

            // Continues imat after the steel entries. Five properties follow: Fm/FC, Ft/FC, E,
            // Strain and Dens. Example: Fm = 30000, Ft = 2000 and FC = 1.2 give 25000 and about
            // 1666.67, printed at full double precision. 25000 is then written again as both
            // MeanStrength and LBStrength.
            foreach (Telaio_equivalente.Objects.Mat_cls cls1 in Definizione_Parametri.listcls)
            {
                writer.WriteStartElement("material_" + Convert.ToString(imat));
                writer.WriteElementString("Name", cls1.Name);
                writer.WriteElementString("Type", "con_ma");
                writer.WriteElementString("Number_of_Material_Properties", "5");
                writer.WriteElementString("MaterialProperty0", Convert.ToString(cls1.Fm / cls1.FC));
                writer.WriteElementString("MaterialProperty1", Convert.ToString(cls1.Ft / cls1.FC));
                writer.WriteElementString("MaterialProperty2", Convert.ToString(cls1.E));
                writer.WriteElementString("MaterialProperty3", Convert.ToString(cls1.Strain));          //unconfined material strain at max. compressive stress
                writer.WriteElementString("MaterialProperty4", Convert.ToString(cls1.Dens));
                writer.WriteElementString("Is_Existing_Material", "true");                              //concrete confined using Mander et al. (1988) stress–strain model
                writer.WriteElementString("MeanStrength", Convert.ToString(cls1.Fm / cls1.FC));
                writer.WriteElementString("LBStrength", Convert.ToString(cls1.Fm / cls1.FC));
                writer.WriteEndElement();
                imat++;
            }

            // Continues imat after steel and concrete. Seven properties follow. Each derived
            // strength has a mean of value / FC and a lower bound of value / 1.3 / FC. Example: Fm
            // = 2400 and FC = 1.2 give a MeanStrength of 2000 and an LBStrength of about 1538.46.
            foreach (Telaio_equivalente.Objects.Mat_mur mur1 in Definizione_Parametri.listmur)
            {
                writer.WriteStartElement("material_" + Convert.ToString(imat));
                writer.WriteElementString("Name", mur1.Name);
                writer.WriteElementString("Type", "mas_par");
                writer.WriteElementString("Number_of_Material_Properties", "7");
                writer.WriteElementString("MaterialProperty0", Convert.ToString(mur1.Fm / mur1.FC));
                writer.WriteElementString("MaterialProperty1", Convert.ToString(mur1.Ft / mur1.FC));
                writer.WriteElementString("MaterialProperty2", Convert.ToString(mur1.E));           // masonry elastic modulus
                writer.WriteElementString("MaterialProperty3", Convert.ToString(mur1.Poiss));
                writer.WriteElementString("MaterialProperty4", Convert.ToString(mur1.Strain));          //valore, potrebbe essere + -0.001
                writer.WriteElementString("MaterialProperty5", "1.00");
                writer.WriteElementString("MaterialProperty6", Convert.ToString(mur1.Dens));
                writer.WriteElementString("Is_Existing_Material", "true");

                writer.WriteElementString("MeanStrength", Convert.ToString(mur1.Fm / mur1.FC));
                writer.WriteElementString("LBStrength", Convert.ToString((mur1.Fm / 1.3)/mur1.FC));

                writer.WriteElementString("Masonry_Type_ID", "1");
                writer.WriteElementString("Shear_Expression_ID", "0");         //Italian NTC08 code

                writer.WriteElementString("UnfilledHeadJoints", "false");       //filled head joints considered
                // Horizontal strength is taken as half of Fm. With Fm = 2400 and FC = 1.2 the mean
                // is 1000 and the lower bound is about 769.23.
                writer.WriteElementString("MeanHorizontalStrength", Convert.ToString(mur1.Fm * 0.5 / mur1.FC));
                writer.WriteElementString("LBHorizontalStrength", Convert.ToString((mur1.Fm * 0.5 / 1.3)/mur1.FC));
                // Shear strength scales Tau by 1.5, while diagonal shear uses Tau unscaled. With
                // Tau = 60 and FC = 1.2 this gives MeanShearStrength 75, LBShearStrength about
                // 57.69, MeanDiagonalShearStrength 50 and LBDiagonalShearStrength about 38.46.
                writer.WriteElementString("MeanShearStrength", Convert.ToString(mur1.Tau * 1.5 / mur1.FC));
                writer.WriteElementString("LBShearStrength", Convert.ToString((mur1.Tau * 1.5 / 1.3) / mur1.FC));
                writer.WriteElementString("MeanDiagonalShearStrength", Convert.ToString(mur1.Tau/mur1.FC));
                writer.WriteElementString("LBDiagonalShearStrength", Convert.ToString( (mur1.Tau / 1.3)/ mur1.FC));
                // Tension follows the same pattern with Ft: Ft / FC for the mean and Ft / 1.3 / FC
                // for the lower bound.
                writer.WriteElementString("MeanTensionStrength", Convert.ToString((mur1.Ft)/mur1.FC));
                writer.WriteElementString("LBTensionStrength", Convert.ToString((mur1.Ft / 1.3)/mur1.FC));
                // From here to the end of the material, the values are literal text. They are the
                // same for every masonry material, whatever its Fm, Ft or Tau.
                writer.WriteElementString("BrickLBStrength", "6342.76");
                writer.WriteElementString("BrickLBTensileStrength", "634.28");
                writer.WriteElementString("ShearRatio", "0.70");
                writer.WriteElementString("BondPatternFactor", "1.20");
                writer.WriteElementString("FrictionCoefficient", "1.00");
                writer.WriteElementString("BedJointCohesion", "333.33");
                writer.WriteElementString("HeadJointCohesion", "333.33");
                writer.WriteElementString("DiagonalCrackingTangent", "1.00");

                writer.WriteEndElement();
                imat++;
            }
            writer.WriteEndElement();           //fine materiali

            /***********  SEZIONI  *********/

            writer.WriteStartElement("Sections");                                                              //Inzio sezioni

            int isez = 0;

            // Each wall gets a section named after its NameM. The masonry class and the project
            // element written later for the same wall point back to it by that same name. Two
            // walls sharing a NameM would produce two sections with one name.
            foreach (Telaio_equivalente.Objects.Maschi mas in MainWindow.listamaschi)
            {
                /// <section 0/>
                writer.WriteStartElement("section_" + Convert.ToString(isez));
                writer.WriteElementString("Name", mas.NameM);                                                  // nome della sezione del maschio

                writer.WriteElementString("Type", "mws");                                                   // tipologia sezione - mws =  masonry wall section

                writer.WriteStartElement("Sections_Materials");
                // Indexes listacc[0] directly, so at least one steel material must exist. An empty
                // list throws ArgumentOutOfRangeException here, and the file stays partly written.
                // Material_ID2 is the wall's own masonry material name.
                writer.WriteElementString("Material_ID0", Convert.ToString(Definizione_Parametri.listacc[0].Name));      // steel material - mat 0 sempre definito da programma
                writer.WriteElementString("Material_ID1",Convert.ToString(Definizione_Parametri.listacc[0].Name));
                writer.WriteElementString("Material_ID2",Convert.ToString(mas.Material));
                writer.WriteEndElement();

                writer.WriteStartElement("Section_Dimensions");
                // Writes L first and B second. The spandrel loop writes H first. Dimension_ID2 is
                // a literal and is not read from the wall.
                writer.WriteElementString("Dimension_ID0", Convert.ToString(mas.L));                         // larghezza del maschio
                writer.WriteElementString("Dimension_ID1", Convert.ToString(mas.B));                     // lunghezza spessore del maschio
                writer.WriteElementString("Dimension_ID2", "0.025");                           // copriferro preso come secondo valore della tabella fisso 0.025
                writer.WriteEndElement();

                // All four patterns carry zero bars, so masonry sections hold no reinforcement.
                // Only the pattern type codes differ between them.
                writer.WriteStartElement("Reinforcement_Patterns");
                writer.WriteStartElement("Reinf_Pattern0");                                             //prima ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                writer.WriteElementString("ReinfPatternType", "3");
                writer.WriteElementString("Number_of_Bars", "0");
                writer.WriteElementString("BarDimension", "10");
                writer.WriteEndElement();
                writer.WriteStartElement("Reinf_Pattern1");                                             //seconda ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                writer.WriteElementString("ReinfPatternType", "107");
                writer.WriteElementString("Number_of_Bars", "0");
                writer.WriteElementString("BarDimension", "10");
                writer.WriteEndElement();
                writer.WriteStartElement("Reinf_Pattern2");                                             //terza ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                writer.WriteElementString("ReinfPatternType", "108");
                writer.WriteElementString("Number_of_Bars", "0");
                writer.WriteElementString("BarDimension", "10");
                writer.WriteEndElement();
                writer.WriteStartElement("Reinf_Pattern3");                                             //quarta ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                writer.WriteElementString("ReinfPatternType", "19");
                writer.WriteElementString("Number_of_Bars", "0");
                writer.WriteElementString("BarDimension", "10");
                writer.WriteEndElement();
                writer.WriteEndElement();


                writer.WriteStartElement("Additional_Reinforcement");
                writer.WriteEndElement();


                // Transverse reinforcement also has zero bars in both directions. The bar size and
                // spacing are literals that do not depend on the wall.
                writer.WriteStartElement("Transverse_Reinforcement");
                writer.WriteStartElement("Transverse_Reinf_Pattern0");
                writer.WriteElementString("TransReinfType", "0");
                writer.WriteElementString("NoBars22", "0");
                writer.WriteElementString("NoBars33", "0");
                writer.WriteElementString("Diamond_Stirrups", "false");
                writer.WriteElementString("Trans_Bar_Dimension", "10");
                writer.WriteElementString("Trans_Bar_Spacing", "0.10");
                writer.WriteElementString("Is_Spiral", "false");
                writer.WriteEndElement();
                writer.WriteEndElement();

                // The FRP block fills every numeric field with -1.00 and marks the type as no_FRP.
                // The identical block appears in all three section loops.
                writer.WriteStartElement("FRP_wrapping");
                writer.WriteElementString("FRP_Name", "User-Defined");
                writer.WriteElementString("FRP_Type", "no_FRP");
                writer.WriteElementString("FRP_Thickness", "-1.00");
                writer.WriteElementString("FRP_Ef", "-1.00");
                writer.WriteElementString("FRP_ffu", "-1.00");
                writer.WriteElementString("FRP_efu", "-1.00");
                writer.WriteElementString("FRP_is_laminate", "true");
                writer.WriteElementString("FRP_No_of_Directions", "0");
                writer.WriteElementString("FRP_No_of_Layerss", "0");
                writer.WriteElementString("FRP_Radius", "-1.00");
                writer.WriteElementString("FRP_CE_Factor", "-1.00");
                writer.WriteElementString("beta_1", "-1.00");
                writer.WriteElementString("beta_2", "-1.00");
                writer.WriteElementString("beta_3", "-1.00");
                writer.WriteElementString("beta_4", "-1.00");
                writer.WriteEndElement();


                // For masonry, Confinement_Regions is written as an empty element. The ring-beam
                // sections fill it with two factors.
                writer.WriteStartElement("Confinement_Data");
                writer.WriteElementString("Is_Auto_Calculated", "false");
                writer.WriteElementString("Is_Closed_at_135_deg", "true");
                writer.WriteStartElement("Confinement_Regions");
                writer.WriteEndElement();
                writer.WriteEndElement();

                // Both shear capacity fields hold the same literal for every wall and spandrel,
                // whatever the dimensions or material.
                writer.WriteStartElement("Shear_Capacity");
                writer.WriteElementString("Use_Value", "true");
                writer.WriteElementString("Auto_Calculated", "true");
                writer.WriteElementString("IncAxial", "true");
                writer.WriteElementString("ShearCap_2_2", "133.332");
                writer.WriteElementString("ShearCap_3_3", "133.332");
                writer.WriteEndElement();

                writer.WriteEndElement();



                /// </section 1>
                isez++;

            }

            // Only spandrels with H > 0.1 produce a section, which keeps this loop in step with
            // nfasce. This loop also fills mur. Example: spandrels with H 0.6, 0.05 and 0.4 and
            // RigidBeam true, false, false give two sections and mur = 1. The 0.05 one is skipped
            // before its RigidBeam is ever read.
            foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
            {
                if (fas.H > 0.1)
                {

                // RigidBeam splits the exported spandrels. Those with false are counted into mur
                // and are the ones listed later under the M_nores capacity check.
                if (fas.RigidBeam == true)
                    {
                        nrigid++;            //numero di rigid section definite, è la stessa per casa sotto
                    }
                    else
                    {
                        mur++;          //numero di fasce definite come maschio sciolto
                    }

                    /// <section 0/>
                    writer.WriteStartElement("section_" + Convert.ToString(isez));
                    writer.WriteElementString("Name", fas.NameF);                                                  // nome della sezione della fascia

                    writer.WriteElementString("Type", "mss");                                                   // tipologia sezione - mws =  masonry wall section

                    writer.WriteStartElement("Sections_Materials");
                    // Depends on listacc[0] in the same way as the wall sections, so an empty
                    // steel list fails here too.
                    writer.WriteElementString("Material_ID0", Convert.ToString(Definizione_Parametri.listacc[0].Name));      // steel material - mat 0 sempre definito da programma
                    writer.WriteElementString("Material_ID1", Convert.ToString(Definizione_Parametri.listacc[0].Name));
                    writer.WriteElementString("Material_ID2", Convert.ToString(fas.Material));
                    writer.WriteEndElement();

                    writer.WriteStartElement("Section_Dimensions");
                    // For spandrels the first dimension is H and the second is B, the reverse of
                    // the L-then-B order used for walls.
                    writer.WriteElementString("Dimension_ID0", Convert.ToString(fas.H));                         // altezza del maschio
                    writer.WriteElementString("Dimension_ID1", Convert.ToString(fas.B));                     // lunghezza del maschio
                    writer.WriteElementString("Dimension_ID2", "0.025");                           // copriferro fisso 0.025
                    writer.WriteEndElement();

                    writer.WriteStartElement("Reinforcement_Patterns");
                    writer.WriteStartElement("Reinf_Pattern0");                                             //prima ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                    writer.WriteElementString("ReinfPatternType", "3");
                    writer.WriteElementString("Number_of_Bars", "0");
                    writer.WriteElementString("BarDimension", "10");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Reinf_Pattern1");                                             //seconda ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                    writer.WriteElementString("ReinfPatternType", "107");
                    writer.WriteElementString("Number_of_Bars", "0");
                    writer.WriteElementString("BarDimension", "10");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Reinf_Pattern2");                                             //terza ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                    writer.WriteElementString("ReinfPatternType", "108");
                    writer.WriteElementString("Number_of_Bars", "0");
                    writer.WriteElementString("BarDimension", "10");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Reinf_Pattern3");                                             //quarta ripetizione automatica di fibrorinforzo definite nel progetto di templarita
                    writer.WriteElementString("ReinfPatternType", "19");
                    writer.WriteElementString("Number_of_Bars", "0");
                    writer.WriteElementString("BarDimension", "10");
                    writer.WriteEndElement();
                    writer.WriteEndElement();


                    writer.WriteStartElement("Additional_Reinforcement");
                    writer.WriteEndElement();


                    writer.WriteStartElement("Transverse_Reinforcement");
                    writer.WriteStartElement("Transverse_Reinf_Pattern0");
                    writer.WriteElementString("TransReinfType", "0");
                    writer.WriteElementString("NoBars22", "0");
                    writer.WriteElementString("NoBars33", "0");
                    writer.WriteElementString("Diamond_Stirrups", "false");
                    writer.WriteElementString("Trans_Bar_Dimension", "10");
                    writer.WriteElementString("Trans_Bar_Spacing", "0.10");
                    writer.WriteElementString("Is_Spiral", "false");
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteStartElement("FRP_wrapping");
                    writer.WriteElementString("FRP_Name", "User-Defined");
                    writer.WriteElementString("FRP_Type", "no_FRP");
                    writer.WriteElementString("FRP_Thickness", "-1.00");
                    writer.WriteElementString("FRP_Ef", "-1.00");
                    writer.WriteElementString("FRP_ffu", "-1.00");
                    writer.WriteElementString("FRP_efu", "-1.00");
                    writer.WriteElementString("FRP_is_laminate", "true");
                    writer.WriteElementString("FRP_No_of_Directions", "0");
                    writer.WriteElementString("FRP_No_of_Layerss", "0");
                    writer.WriteElementString("FRP_Radius", "-1.00");
                    writer.WriteElementString("FRP_CE_Factor", "-1.00");
                    writer.WriteElementString("beta_1", "-1.00");
                    writer.WriteElementString("beta_2", "-1.00");
                    writer.WriteElementString("beta_3", "-1.00");
                    writer.WriteElementString("beta_4", "-1.00");
                    writer.WriteEndElement();


                    writer.WriteStartElement("Confinement_Data");
                    writer.WriteElementString("Is_Auto_Calculated", "false");
                    writer.WriteElementString("Is_Closed_at_135_deg", "true");
                    writer.WriteStartElement("Confinement_Regions");
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteStartElement("Shear_Capacity");
                    writer.WriteElementString("Use_Value", "true");
                    writer.WriteElementString("Auto_Calculated", "true");
                    writer.WriteElementString("IncAxial", "true");
                    writer.WriteElementString("ShearCap_2_2", "133.332");
                    writer.WriteElementString("ShearCap_3_3", "133.332");
                    writer.WriteEndElement();

                    writer.WriteEndElement();



                    /// </section 1>
                    isez++;
                }
            }

            // Writes one section per ring-beam definition in Definizione_Parametri.listcord, not
            // per placed member. Placed members in listacordoli refer to these definitions through
            // NameCSection. Material_ID0 and Material_ID1 both take the steel name MaterialeAcc,
            // and Material_ID2 takes the concrete name MaterialeCls. These names point at entries
            // written under Materials.
            foreach (Telaio_equivalente.Objects.Cordoli cord in Definizione_Parametri.listcord)
            {

                /// <section>
                writer.WriteStartElement("section_" + Convert.ToString(isez));
                writer.WriteElementString("Name", cord.Name);                // nome della sezione del cordolo
                writer.WriteElementString("Type", "rcars");                  // tipo a is rc section

                writer.WriteStartElement("Sections_Materials");              //sezioni

                writer.WriteElementString("Material_ID0", Convert.ToString(cord.MaterialeAcc));
                writer.WriteElementString("Material_ID1", Convert.ToString(cord.MaterialeAcc));
                writer.WriteElementString("Material_ID2", Convert.ToString(cord.MaterialeCls));
                writer.WriteEndElement();


                writer.WriteStartElement("Section_Dimensions");              //dimensioni
                // Unlike the masonry sections, all three dimensions come from the definition:
                // Altezza, Base and Copriferro.
                writer.WriteElementString("Dimension_ID0", Convert.ToString(cord.Altezza));
                writer.WriteElementString("Dimension_ID1", Convert.ToString(cord.Base));
                writer.WriteElementString("Dimension_ID2", Convert.ToString(cord.Copriferro));         //copriferro
                writer.WriteEndElement();                        

                // Pattern 0 takes the bar count Nfinf and bar dimension Fiinf, and pattern 1 takes
                // Nfsup and Fisup. Pattern 2 is always written with zero bars.
                writer.WriteStartElement("Reinforcement_Patterns");
                writer.WriteStartElement("Reinf_Pattern0");
                writer.WriteElementString("ReinfPatternType", "8");                               //bilayer corner reinforcement
                writer.WriteElementString("Number_of_Bars", Convert.ToString(cord.Nfinf));
                writer.WriteElementString("BarDimension", Convert.ToString(cord.Fiinf));
                writer.WriteEndElement();
                writer.WriteStartElement("Reinf_Pattern1");
                writer.WriteElementString("ReinfPatternType", "9");                               //bilayer corner reinforcement
                writer.WriteElementString("Number_of_Bars", Convert.ToString(cord.Nfsup));
                writer.WriteElementString("BarDimension", Convert.ToString(cord.Fisup));
                writer.WriteEndElement();
                writer.WriteStartElement("Reinf_Pattern2");
                writer.WriteElementString("ReinfPatternType", "10");                              //bilayer corner reinforcement
                writer.WriteElementString("Number_of_Bars", "0");                                               //fibrorinforzo laterale (pelle di cipolla)
                writer.WriteElementString("BarDimension", "12");                                                //diametro fibrorinforzo laterale
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("Additional_Reinforcement");
                writer.WriteEndElement();

                writer.WriteStartElement("Transverse_Reinforcement");
                writer.WriteStartElement("Transverse_Reinf_Pattern0");
                writer.WriteElementString("TransReinfType", "0");
                // The same Nbr is written for both NoBars22 and NoBars33. Bar dimension comes from
                // Fistaff and spacing from Pstaff.
                writer.WriteElementString("NoBars22", Convert.ToString(cord.Nbr));
                writer.WriteElementString("NoBars33", Convert.ToString(cord.Nbr));
                writer.WriteElementString("Diamond_Stirrups", "false");
                writer.WriteElementString("Trans_Bar_Dimension", Convert.ToString(cord.Fistaff));
                writer.WriteElementString("Trans_Bar_Spacing", Convert.ToString(cord.Pstaff));
                writer.WriteElementString("Is_Spiral", "false");
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("FRP_wrapping");
                writer.WriteElementString("FRP_Name", "User-Defined");
                writer.WriteElementString("FRP_Type", "no_FRP");
                writer.WriteElementString("FRP_Thickness", "-1.00");
                writer.WriteElementString("FRP_Ef", "-1.00");
                writer.WriteElementString("FRP_ffu", "-1.00");
                writer.WriteElementString("FRP_efu", "-1.00");
                writer.WriteElementString("FRP_is_laminate", "true");
                writer.WriteElementString("FRP_No_of_Directions", "0");
                writer.WriteElementString("FRP_No_of_Layerss", "0");
                writer.WriteElementString("FRP_Radius", "-1.00");
                writer.WriteElementString("FRP_CE_Factor", "-1.00");
                writer.WriteElementString("beta_1", "-1.00");
                writer.WriteElementString("beta_2", "-1.00");
                writer.WriteElementString("beta_3", "-1.00");
                writer.WriteElementString("beta_4", "-1.00");
                writer.WriteEndElement();

                // Ring-beam sections ask for automatic confinement and list two regions with
                // factor 1.00. They also switch shear capacity off below, the reverse of the
                // masonry sections.
                writer.WriteStartElement("Confinement_Data");
                writer.WriteElementString("Is_Auto_Calculated", "true");
                writer.WriteElementString("Is_Closed_at_135_deg", "true");
                writer.WriteStartElement("Confinement_Regions");
                writer.WriteElementString("Conf_Region_0_Conf_Factor", "1.00");
                writer.WriteElementString("Conf_Region_1_Conf_Factor", "1.00");
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("Shear_Capacity");
                writer.WriteElementString("Use_Value", "false");
                writer.WriteElementString("Auto_Calculated", "false");
                writer.WriteElementString("IncAxial", "false");
                writer.WriteElementString("ShearCap_2_2", "0.00");
                writer.WriteElementString("ShearCap_3_3", "0.00");
                writer.WriteEndElement();

                writer.WriteEndElement();

                /// </section 1>

                isez++;
            }
            writer.WriteEndElement();                                       //fine sezioni

            /***********  DEFINIZIONE ELEMENTI  *********/

            writer.WriteStartElement("Element_Classes");

            /// <<Classi Elementi Telaio>>
            /// <Infill class>

            writer.WriteStartElement("infrmDB_Class");
            // Empty class groups are still written as empty elements. This matches the zero
            // No_of_..._Classes counts in Project_Data.
            writer.WriteEndElement();

            /// <Inelastic FRM class>
            writer.WriteStartElement("elfrm_Class");

            // Index for elfrm entries. It is not reset after the loop, so the single extra class
            // written afterwards takes the next number.
            int ielfrm = 0;
            foreach (Telaio_equivalente.Objects.Cordoli elemento in Definizione_Parametri.listcord)
            {
                // Each listcord definition becomes a frame class that shares its section's name,
                // since Element_name and Section are both elemento.Name.
                writer.WriteStartElement("elfrm_Class_Element_" + Convert.ToString(ielfrm));                       //cord1, cord2, .....
                writer.WriteElementString("Element_name", elemento.Name);                   // cord 0   ( 0 e 1 so identitificati per colonne e primo e ultimo piano)
                writer.WriteElementString("Section", elemento.Name);                        // nome della lista della classe di elementi
                // Finds the concrete material by an exact, case-sensitive name match against
                // MaterialeCls. The break keeps the first match if names repeat. With no match,
                // resCls stays a newly constructed Mat_cls, and Parameter0 (Base * Altezza * E)
                // and the mass below use that object's initial E and Dens, without any error.
                Telaio_equivalente.Objects.Mat_cls resCls = new Telaio_equivalente.Objects.Mat_cls();
                foreach (Telaio_equivalente.Objects.Mat_cls mat in Definizione_Parametri.listcls)
                {
                    if (mat.Name == elemento.MaterialeCls)
                    {
                        resCls = mat;
                        break;
                    }
                }
                // questi sui indennita per l'ARS sono comunque indispensabili
                writer.WriteElementString("Parameter0", Convert.ToString(elemento.Base*elemento.Altezza*resCls.E));
                // This is the bending stiffness E * b * h^3 / 12 with h = Altezza. The same 0.3 x
                // 0.4 section gives 0.0016 m^4 and 48000 kN m^2. Parameter2 is the stiffness about
                // the other axis, E * h * b^3 / 12.
                writer.WriteElementString("Parameter1", Convert.ToString((elemento.Base * elemento.Altezza * elemento.Altezza * elemento.Altezza * resCls.E)/12 ));
                writer.WriteElementString("Parameter2", Convert.ToString((elemento.Altezza * elemento.Base * elemento.Base * elemento.Base * resCls.E) / 12));

                double altMax = Math.Max(elemento.Altezza,elemento.Base);
                double altmin = Math.Min(elemento.Altezza,elemento.Base);
                double beta = 1 / (3 + 4.1 * Math.Pow(altmin / altMax, 1));
                double sezTors = beta * altMax * Math.Pow(altmin, 3);
                double modTaglio = resCls.E / 2.4;
                sezTors = 1;
                modTaglio = 1;
                writer.WriteElementString("Parameter3", Convert.ToString(sezTors*modTaglio));          //ultorio fisso
               
                // Mass per unit length: area times Dens divided by 9.81. Example: a 0.3 by 0.4
                // section with Dens 25 gives 0.12 * 25 / 9.81, about 0.306. That agrees with the
                // tonne mass unit and kN/m3 weight unit declared under Units.
                writer.WriteElementString("Parameter4", Convert.ToString((elemento.Altezza*elemento.Base*resCls.Dens)/9.81));

                // Frame classes carry No_Damping with every damping figure at zero, and
                // Element_Mass is 0.00.
                writer.WriteStartElement("Damping_Pattern");                                //inizio damping
                writer.WriteElementString("Type_of_Damping", "No_Damping");
                writer.WriteElementString("Mass_Parameter", "0.00");
                writer.WriteElementString("Stiffness_Parameter", "0.00");
                writer.WriteElementString("Period_1", "0.00");
                writer.WriteElementString("Damping_Ratio_1", "0.00");
                writer.WriteElementString("Period_2", "0.00");
                writer.WriteElementString("Damping_Ratio_2", "0.00");
                writer.WriteElementString("Is_Tangent_Stiffness", "false");
                writer.WriteEndElement();                                                    // fine damping
                writer.WriteElementString("Element_Mass", "0.00");
                writer.WriteEndElement();                                                    // fine elemento della classe

                ielfrm++;
            }

            // The rigid link class is written after the loop, so it takes index ielfrm =
            // listcord.Count, which is the extra 1 added to No_of_elfrm_Classes.
            writer.WriteStartElement("elfrm_Class_Element_" + Convert.ToString(ielfrm));                       //rigid link
            // The name Elastic_Rigid_Link is also written as the class of every rigid link project
            // element, so the two strings have to stay identical.
            writer.WriteElementString("Element_name", "Elastic_Rigid_Link");
            writer.WriteElementString("Section", "User-Defined");                        // nome della lista della classe di elementi
            // questi sui indennita per l'ARS sono comunque indispensabili
            writer.WriteElementString("Parameter0", Convert.ToString((Variables.Elas_H* Variables.Elas_B* Variables.Elas_E)));
            // Stiffness comes from the Variables sizes: Parameter0 = H * B * E, Parameter1 = H^3 *
            // B * E / 12 and Parameter2 = B^3 * H * E / 12. Example: Elas_H 0.5, Elas_B 0.3 and
            // Elas_E 30000000 give 4500000, 93750 and 33750.
            writer.WriteElementString("Parameter1", Convert.ToString((Math.Pow(Variables.Elas_H,3)* Variables.Elas_B* Variables.Elas_E) / 12));
            writer.WriteElementString("Parameter2", Convert.ToString(((Math.Pow(Variables.Elas_B, 3)* Variables.Elas_H * Variables.Elas_E) / 12)));

            double altMax0 = Math.Max(Variables.Elas_H, Variables.Elas_B);
            double altmin0 = Math.Min(Variables.Elas_H, Variables.Elas_B);
            // Parameter3 is beta * hmax * hmin^3 times E / 2.4, with beta = 1 / (3 + 4.1 * hmin /
            // hmax). Math.Pow with exponent 1 returns the ratio unchanged. Example: sizes 0.5 and
            // 0.3 give a ratio of 0.6, beta about 0.1832 and sezTors0 about 0.00247. The modulus
            // is 12500000, so the product is about 30900.
            double beta0 = 1 / (3 + 4.1 * Math.Pow(altmin0 / altMax0, 1));
            double sezTors0 = beta0 * altMax0 * Math.Pow(altmin0, 3);
            double modTaglio0 = Variables.Elas_E / 2.4;
            writer.WriteElementString("Parameter3", Convert.ToString(sezTors0 * modTaglio0));          //ultorio fisso
            // Convert.ToString(0) prints 0, so the rigid link class contributes no distributed
            // mass.
            writer.WriteElementString("Parameter4", Convert.ToString(0));

            writer.WriteStartElement("Damping_Pattern");                                //inizio damping
            writer.WriteElementString("Type_of_Damping", "No_Damping");
            writer.WriteElementString("Mass_Parameter", "0.00");
            writer.WriteElementString("Stiffness_Parameter", "0.00");
            writer.WriteElementString("Period_1", "0.00");
            writer.WriteElementString("Damping_Ratio_1", "0.00");
            writer.WriteElementString("Period_2", "0.00");
            writer.WriteElementString("Damping_Ratio_2", "0.00");
            writer.WriteElementString("Is_Tangent_Stiffness", "false");
            writer.WriteEndElement();                                                    // fine damping
            writer.WriteElementString("Element_Mass", "0.00");
            writer.WriteEndElement();                                                    // fine rigid link

            // Closes elfrm_Class. It now holds listcord.Count + 1 entries, the value declared as
            // No_of_elfrm_Classes.
            writer.WriteEndElement();                                                    // fine fram class

            /// <Masonry class>
            writer.WriteStartElement("infil_Class");
            // The infill and shell4n groups are written empty, matching their zero counts.
            writer.WriteEndElement();


            /// <Masonry class>
            writer.WriteStartElement("shell4n_Class");
            writer.WriteEndElement();



            /// <Masonry class>
            writer.WriteStartElement("masonry_Class");

            // imasonry runs on across walls and spandrels, so masonry class indices are contiguous and
            // end at No_of_masonry_Classes.
            int imasonry = 0;
            // One masonry class per wall, named NameM, pointing at the section of that same name
            // through SectionNo0.
            foreach (Telaio_equivalente.Objects.Maschi wall in MainWindow.listamaschi)
            {
                writer.WriteStartElement("masonry_Class_Element_" + Convert.ToString(imasonry));
                writer.WriteElementString("Element_name", wall.NameM);                 //Mw1, Mw2 eccc
                writer.WriteElementString("Number_of_Sections", "1");
                writer.WriteStartElement("Sections");
                writer.WriteElementString("SectionNo0", wall.NameM);
                writer.WriteEndElement();

                double area1 = 0.1;
                double area2 = 1;
                double area = wall.B * wall.L;
                double fibre1 = 50;
                double fibre2 = 200;
                // The fibre count interpolates linearly between 50 fibres at area 0.1 and 200
                // fibres at area 1.0, using B * L for walls. Example: B 0.4 and L 1.5 give an area
                // of 0.6, and fibra = (-0.4 / -0.9) * -150 + 200, about 133.33, written as 133.
                double fibra = ((area - area2) / (area1 - area2)) * (fibre1 - fibre2) + fibre2;

                // Areas below 0.1 are clamped to 50 and areas above 1.0 to 200. An area of exactly
                // 0.1 or 1.0 falls through to the else branch, which gives the same 50 or 200.
                // Math.Round without a mode rounds halves to even, so 132.5 would become 132.
                if (area<area1)
                {
                    writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibre1, 0))));
                }
                else if (area>area2)
                {
                    writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibre2, 0))));
                }
                else
                {
                    writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibra, 0))));
                }
                // The values from here to ForceRatio_Reloading_To_MaxDeform are literals, the same
                // for every wall, and are repeated unchanged in the spandrel loop. Changing the
                // behaviour for one element kind means editing both loops.
                writer.WriteElementString("Elastic_Stiffness_Reduction", "0.50");                //k0/k ratio since frccs elements have bilinear behaviour (2 stiffness). default value = 1.50;
                writer.WriteElementString("Plastic_Capacity", "0.20");                       //stress ratio VPLASTIC/VMAX.
                writer.WriteElementString("PostCapping_Capacity", "1.50");
                writer.WriteElementString("Ultimate_Capacity", "0.50");                          //VULTIMATE/VMAX ratio (VPLASTIC<VULTIMATE)
                writer.WriteElementString("Residual_Strength_Ratio", "0.30");                //Residual/Peak strength ratio. value = 0.30 for masonry units, 0.20 for masonry infills
                writer.WriteElementString("Hardening_Ratio", "0.001");                               //    n (VPLASTIC to VMAX) [ n = (1/eta -1)/3 , eta= V plastic, displacement ductility/V Max, displacement] ---- eta = 0.20, 0.05 per unità e infillings
                writer.WriteStartElement("Cyclic_Deterioration_Parameter");
                writer.WriteElementString("Parameter0", "50.00");
                writer.WriteElementString("Parameter1", "50.00");
                writer.WriteElementString("Parameter2", "50.00");
                writer.WriteEndElement();                       //k (elastic to plastic)
                writer.WriteElementString("ForceRatio_Reloading_To_MaxDeform", "0.20");

                // damping su masonry not implemented because equal 0
                writer.WriteStartElement("Damping_Pattern");   //inizio damping
                writer.WriteElementString("Type_of_Damping", "No_Damping");
                writer.WriteElementString("Mass_Parameter", "0.00");
                writer.WriteElementString("Stiffness_Parameter", "0.00");
                writer.WriteElementString("Period_1", "0.00");
                writer.WriteElementString("Damping_Ratio_1", "0.00");
                writer.WriteElementString("Period_2", "0.00");
                writer.WriteElementString("Damping_Ratio_2", "0.00");
                writer.WriteElementString("Is_Tangent_Stiffness", "false");
                writer.WriteEndElement();                                                    // fine damping
                writer.WriteElementString("Element_Mass", "0.00");
                writer.WriteEndElement();                                                    // fine elemento della classe

                imasonry++;
            }

            // Continues imasonry after the walls. The H > 0.1 filter matches the spandrel section
            // loop, so each class has a section of the same NameF to point at.
            foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
            {
                if (fas.H > 0.1)
                {
                    writer.WriteStartElement("masonry_Class_Element_" + Convert.ToString(imasonry));
                    writer.WriteElementString("Element_name", fas.NameF);                 //Mw1, Mw2 eccc
                    writer.WriteElementString("Number_of_Sections", "1");
                    writer.WriteStartElement("Sections");
                    writer.WriteElementString("SectionNo0", fas.NameF);
                    writer.WriteEndElement();

                    double area1 = 0.1;
                    double area2 = 1;
                    // Spandrel area is B * H rather than B * L, followed by the same 0.1 to 1.0
                    // interpolation. Example: B 0.4 and H 0.5 give 0.2, and fibra = (-0.8 / -0.9)
                    // * -150 + 200, about 66.67, written as 67.
                    double area = fas.B * fas.H;
                    double fibre1 = 50;
                    double fibre2 = 200;
                    double fibra = ((area - area2) / (area1 - area2)) * (fibre1 - fibre2) + fibre2;
                    if (area < area1)
                    {
                        writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibre1, 0))));
                    }
                    else if (area > area2)
                    {
                        writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibre2, 0))));
                    }
                    else
                    {
                        writer.WriteElementString("No_of_Fibres", Convert.ToString((Math.Round(fibra, 0))));
                    }
                    writer.WriteElementString("Elastic_Stiffness_Reduction", "0.50");                //k0/k ratio since frccs elements have bilinear behaviour (2 stiffness). default value = 1.50;
                    writer.WriteElementString("Plastic_Capacity", "0.20");                       //stress ratio VPLASTIC/VMAX.
                    writer.WriteElementString("PostCapping_Capacity", "1.50");
                    writer.WriteElementString("Ultimate_Capacity", "0.50");                          //VULTIMATE/VMAX ratio (VPLASTIC<VULTIMATE)
                    writer.WriteElementString("Residual_Strength_Ratio", "0.30");                //Residual/Peak strength ratio. value = 0.30 for masonry units, 0.20 for masonry infills
                    writer.WriteElementString("Hardening_Ratio", "0.001");                               //    n (VPLASTIC to VMAX) [ n = (1/eta -1)/3 , eta= V plastic, displacement ductility/V Max, displacement] ---- eta = 0.20, 0.05 per unità e infillings
                    writer.WriteStartElement("Cyclic_Deterioration_Parameter");
                    writer.WriteElementString("Parameter0", "50.00");
                    writer.WriteElementString("Parameter1", "50.00");
                    writer.WriteElementString("Parameter2", "50.00");
                    writer.WriteEndElement();                       //k (elastic to plastic)
                    writer.WriteElementString("ForceRatio_Reloading_To_MaxDeform", "0.20");

                    // damping su masonry not implemented because equal 0
                    writer.WriteStartElement("Damping_Pattern");   //inizio damping
                    writer.WriteElementString("Type_of_Damping", "No_Damping");
                    writer.WriteElementString("Mass_Parameter", "0.00");
                    writer.WriteElementString("Stiffness_Parameter", "0.00");
                    writer.WriteElementString("Period_1", "0.00");
                    writer.WriteElementString("Damping_Ratio_1", "0.00");
                    writer.WriteElementString("Period_2", "0.00");
                    writer.WriteElementString("Damping_Ratio_2", "0.00");
                    writer.WriteElementString("Is_Tangent_Stiffness", "false");
                    writer.WriteEndElement();                                                    // fine damping
                    writer.WriteElementString("Element_Mass", "0.00");
                    writer.WriteEndElement();                                                    // fine elemento della classe

                    imasonry++;
                }
            }


            // Only masonry_Class is closed here. Element_Classes stays open for the empty groups
            // that follow and is closed after NLdashpt_Class.
            writer.WriteEndElement();                                                   //fine classe masonry classes e fine elementi/classi

            /// </<Classi Elementi Telaio>>

            /// <Classi Elementi non telai>;
            /// 
            writer.WriteStartElement("infrmFBPH_Class");
            // Every remaining class group is written empty. rackH_Class, NLlink_Class and
            // NLdashpt_Class have no count of their own in Project_Data. The others match the zero
            // counts written there.
            writer.WriteEndElement();

            writer.WriteStartElement("infrmFB_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("infrmDBPH_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("truss_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("rack_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("rackH_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("linLink_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("NLlink_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("ssilink1_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("ssilink2_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("bearing1_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("bearing2_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("lmass_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("dmass_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("dashpt_Class");
            writer.WriteEndElement();

            writer.WriteStartElement("NLdashpt_Class");
            writer.WriteEndElement();

            // Closes Element_Classes, the group opened before infrmDB_Class.
            writer.WriteEndElement();                                                   //fine definizione classi elementi

            writer.WriteStartElement("Nodes");

            // Nodes are written in list order as Node_0, Node_1 and so on. Elements, diaphragms
            // and point loads refer to them by NomeNodo, not by this index.
            int inodo = 0;
            foreach(Telaio_equivalente.Objects.Node nodo in MainWindow.listanodi)
            {
                writer.WriteStartElement("Node_" + Convert.ToString(inodo));                          //node_0, node_1, ..............

                writer.WriteElementString("Node_Name", nodo.NomeNodo);                      //n0001, n0002, .....
                // Coordinates are written unchanged and read as metres, according to Length_Unit.
                writer.WriteElementString("X_Coord", Convert.ToString(nodo.Nodo.X));                 // coordinata x in m
                writer.WriteElementString("Y_Coord", Convert.ToString(nodo.Nodo.Y));                 //coordinata y in m
                writer.WriteElementString("Z_Coord", Convert.ToString(nodo.Nodo.Z));                 //coordinata z in m

                writer.WriteElementString("Is_Structural_Node", "true");

                string restri;
                // Restreint fixes or frees all six directions together, so a node cannot be fixed
                // in some directions only. Example: Restreint true writes true for Is_Fixed_Dir_0
                // to Is_Fixed_Dir_5.
                if (nodo.Restreint == true)
                {
                    restri = "true";
                }
                else
                {
                    restri = "false";
                }
                writer.WriteStartElement("Fixed_Directions");                  //indica se il nodo è incastrato o no in tutte le direzioni
                writer.WriteElementString("Is_Fixed_Dir_0", restri);
                writer.WriteElementString("Is_Fixed_Dir_1", restri);
                writer.WriteElementString("Is_Fixed_Dir_2", restri);
                writer.WriteElementString("Is_Fixed_Dir_3", restri);
                writer.WriteElementString("Is_Fixed_Dir_4", restri);
                writer.WriteElementString("Is_Fixed_Dir_5", restri);
                writer.WriteEndElement();

                // Output is requested for every node, restrained or not.
                writer.WriteElementString("Output", "true");


                writer.WriteEndElement();                                                   // delle restrizioni, fine inserimento dati dei nodi
                inodo++;
            }

            writer.WriteEndElement();

            /***********  ELEMENTI SU PROGETTO  *********/

            writer.WriteStartElement("Project_Elements");                              //in designazione generica degli elementi

            // iel is shared by the four element loops below, so Project_Element indices run
            // without gaps through walls, spandrels, ring beams and rigid links. Its value after
            // the last loop equals NoElems.
            int iel = 0;                                                               // numero elementi
            // Each wall becomes a type 14 element whose class is the masonry class with the same
            // NameM. Its end nodes are the names NameNodo1 and NameNodo2. They are written as
            // given, with no check here against the NomeNodo values under Nodes.
            foreach (Telaio_equivalente.Objects.Maschi wall in MainWindow.listamaschi)
            {
                writer.WriteStartElement("Project_Element_" + Convert.ToString(iel));
                writer.WriteElementString("Project_Element_name", wall.NameM);          // elemento 01
                writer.WriteElementString("Project_Element_class", wall.NameM);         // nome della classe dell'elemento nella lista
                writer.WriteElementString("Project_Element_type", "14");                     // masonry wall

                writer.WriteElementString("Project_Element_node1", wall.NameNodo1);     //n0, n1 nodo 1 connesso
                writer.WriteElementString("Project_Element_node2", wall.NameNodo2);     // nodo 2 connesso
                writer.WriteElementString("Project_Element_node3", "");
                writer.WriteElementString("Project_Element_node4", "");
                // AnglM is rounded to two decimals and prefixed with deg=. For example, 37.456
                // gives deg=37.46, and 90 gives deg=90 because a whole double prints without
                // decimals. Spandrels, ring beams and rigid links write a literal deg=0.00
                // instead.
                writer.WriteElementString("Project_Element_node1_orient", "deg="+ Convert.ToString(Math.Round(wall.AnglM,2)));           // sistema associato al nodo 1
                writer.WriteElementString("Project_Element_node2_orient", "");              // sistema associato al nodo 2
                // The first two points come from Nodo1M and Nodo2M. The third and fourth points
                // and all orientation coordinates are written as 0.00.
                writer.WriteElementString("Project_Element_X1", Convert.ToString(wall.Nodo1M.X));       // coordinate dei centri del pannello 
                writer.WriteElementString("Project_Element_Y1", Convert.ToString(wall.Nodo1M.Y));
                writer.WriteElementString("Project_Element_Z1", Convert.ToString(wall.Nodo1M.Z));
                writer.WriteElementString("Project_Element_X2", Convert.ToString(wall.Nodo2M.X));
                writer.WriteElementString("Project_Element_Y2", Convert.ToString(wall.Nodo2M.Y));
                writer.WriteElementString("Project_Element_Z2", Convert.ToString(wall.Nodo2M.Z));
                writer.WriteElementString("Project_Element_X3", "0.00");
                writer.WriteElementString("Project_Element_Y3", "0.00");
                writer.WriteElementString("Project_Element_Z3", "0.00");
                writer.WriteElementString("Project_Element_X4", "0.00");
                writer.WriteElementString("Project_Element_Y4", "0.00");
                writer.WriteElementString("Project_Element_Z4", "0.00");
                writer.WriteElementString("Project_Element_X1_orient", "0.00");
                writer.WriteElementString("Project_Element_Y1_orient", "0.00");
                writer.WriteElementString("Project_Element_Z1_orient", "0.00");
                writer.WriteElementString("Project_Element_X2_orient", "0.00");
                writer.WriteElementString("Project_Element_Y2_orient", "0.00");
                writer.WriteElementString("Project_Element_Z2_orient", "0.00");
                // End offsets come from the wall's offset1 and offset2. The rigid link loop below
                // writes zero offsets instead.
                writer.WriteElementString("Project_Element_OffsetX1", Convert.ToString(wall.offset1.X));
                writer.WriteElementString("Project_Element_OffsetY1", Convert.ToString(wall.offset1.Y));
                writer.WriteElementString("Project_Element_OffsetZ1", Convert.ToString(wall.offset1.Z));
                writer.WriteElementString("Project_Element_OffsetX2", Convert.ToString(wall.offset2.X));
                writer.WriteElementString("Project_Element_OffsetY2", Convert.ToString(wall.offset2.Y));
                writer.WriteElementString("Project_Element_OffsetZ2", Convert.ToString(wall.offset2.Z));

                // No end releases. All six are false in all four element loops.
                writer.WriteStartElement("ElementReleases");
                writer.WriteElementString("Release_0", "false");
                writer.WriteElementString("Release_1", "false");
                writer.WriteElementString("Release_2", "false");
                writer.WriteElementString("Release_3", "false");
                writer.WriteElementString("Release_4", "false");
                writer.WriteElementString("Release_5", "false");
                writer.WriteEndElement();
                // The activation and deactivation pair is the same literal in all four element
                // loops.
                writer.WriteElementString("Project_Element_Activation", "-1e20");
                writer.WriteElementString("Project_Element_Deactivation", "1e20");
                writer.WriteElementString("Project_Element_OutPut", "true");
                writer.WriteElementString("Project_Element_OutPutStrs", "false");
                writer.WriteElementString("Project_Element_IsPrimary", "true");
                writer.WriteElementString("Project_Element_Detailing", "false");
                writer.WriteElementString("Project_Element_Brittle", "false");
                writer.WriteElementString("Project_Element_Smooth", "false");
                writer.WriteElementString("Project_Element_Accessible", "true");
                writer.WriteElementString("Project_Element_Lap_Type", "0");
                writer.WriteElementString("Project_Element_Lap_Length_Index", "0");
                writer.WriteElementString("Project_Element_Lap_Length", "1.00");
                writer.WriteEndElement();                                                                     // fine elemento maschio scritto
                iel++;
            }

            int nelfasce = 0;
            // Uses the same H > 0.1 filter, so the number of spandrel elements equals nfasce. Each
            // one names as its class the masonry class built for it.
            foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
            {

                if (fas.H > 0.1)
                {
                    writer.WriteStartElement("Project_Element_" + Convert.ToString(iel));
                    writer.WriteElementString("Project_Element_name", fas.NameF);          // elemento 01
                    writer.WriteElementString("Project_Element_class", fas.NameF);         // nome della classe dell'elemento nella lista
                    writer.WriteElementString("Project_Element_type", "14");                     // masonry wall

                    writer.WriteElementString("Project_Element_node1", fas.NameNodo1);     //n0, n1 nodo 1 connesso
                    writer.WriteElementString("Project_Element_node2", fas.NameNodo2);     // nodo 2 connesso
                    writer.WriteElementString("Project_Element_node3", "");
                    writer.WriteElementString("Project_Element_node4", "");
                    // Spandrels always get a fixed orientation string, whatever their geometry.
                    writer.WriteElementString("Project_Element_node1_orient", "deg=0.00");           // sistema associato al nodo 1
                    writer.WriteElementString("Project_Element_node2_orient", "");              // sistema associato al nodo 2
                    writer.WriteElementString("Project_Element_X1", Convert.ToString(fas.Nodo1F.X));       // coordinate dei centri del pannello 
                    writer.WriteElementString("Project_Element_Y1", Convert.ToString(fas.Nodo1F.Y));
                    writer.WriteElementString("Project_Element_Z1", Convert.ToString(fas.Nodo1F.Z));
                    writer.WriteElementString("Project_Element_X2", Convert.ToString(fas.Nodo2F.X));
                    writer.WriteElementString("Project_Element_Y2", Convert.ToString(fas.Nodo2F.Y));
                    writer.WriteElementString("Project_Element_Z2", Convert.ToString(fas.Nodo2F.Z));
                    writer.WriteElementString("Project_Element_X3", "0.00");
                    writer.WriteElementString("Project_Element_Y3", "0.00");
                    writer.WriteElementString("Project_Element_Z3", "0.00");
                    writer.WriteElementString("Project_Element_X4", "0.00");
                    writer.WriteElementString("Project_Element_Y4", "0.00");
                    writer.WriteElementString("Project_Element_Z4", "0.00");
                    writer.WriteElementString("Project_Element_X1_orient", "0.00");
                    writer.WriteElementString("Project_Element_Y1_orient", "0.00");
                    writer.WriteElementString("Project_Element_Z1_orient", "0.00");
                    writer.WriteElementString("Project_Element_X2_orient", "0.00");
                    writer.WriteElementString("Project_Element_Y2_orient", "0.00");
                    writer.WriteElementString("Project_Element_Z2_orient", "0.00");
                    writer.WriteElementString("Project_Element_OffsetX1", Convert.ToString(fas.offset1.X));
                    writer.WriteElementString("Project_Element_OffsetY1", Convert.ToString(fas.offset1.Y));
                    writer.WriteElementString("Project_Element_OffsetZ1", Convert.ToString(fas.offset1.Z));
                    writer.WriteElementString("Project_Element_OffsetX2", Convert.ToString(fas.offset2.X));
                    writer.WriteElementString("Project_Element_OffsetY2", Convert.ToString(fas.offset2.Y));
                    writer.WriteElementString("Project_Element_OffsetZ2", Convert.ToString(fas.offset2.Z));

                    writer.WriteStartElement("ElementReleases");
                    writer.WriteElementString("Release_0", "false");
                    writer.WriteElementString("Release_1", "false");
                    writer.WriteElementString("Release_2", "false");
                    writer.WriteElementString("Release_3", "false");
                    writer.WriteElementString("Release_4", "false");
                    writer.WriteElementString("Release_5", "false");
                    writer.WriteEndElement();
                    writer.WriteElementString("Project_Element_Activation", "-1e20");
                    writer.WriteElementString("Project_Element_Deactivation", "1e20");
                    writer.WriteElementString("Project_Element_OutPut", "true");
                    writer.WriteElementString("Project_Element_OutPutStrs", "false");
                    writer.WriteElementString("Project_Element_IsPrimary", "true");
                    writer.WriteElementString("Project_Element_Detailing", "false");
                    writer.WriteElementString("Project_Element_Brittle", "false");
                    writer.WriteElementString("Project_Element_Smooth", "false");
                    writer.WriteElementString("Project_Element_Accessible", "true");
                    writer.WriteElementString("Project_Element_Lap_Type", "0");
                    writer.WriteElementString("Project_Element_Lap_Length_Index", "0");
                    writer.WriteElementString("Project_Element_Lap_Length", "1.00");
                    writer.WriteEndElement();                                                                     // fine elemento fascia scritto
                    iel++;
                    nelfasce++;
                }
            }
            // Placed ring beams from MainWindow.listacordoli become type 4 frame elements. Their
            // class comes from NameCSection rather than their own name, so several placed members
            // can share one listcord definition.
            foreach (Telaio_equivalente.Objects.Telaio_Cord cord in MainWindow.listacordoli)
            {
                writer.WriteStartElement("Project_Element_" + Convert.ToString(iel));
               
                
                writer.WriteElementString("Project_Element_name", cord.NameC);
                // Resolved by name against the elfrm classes written above. Those classes are the
                // listcord Names plus Elastic_Rigid_Link.
                writer.WriteElementString("Project_Element_class", cord.NameCSection);
                writer.WriteElementString("Project_Element_type", "4");
                writer.WriteElementString("Project_Element_node1", cord.NameNodo1);                    // il primo nodo
                writer.WriteElementString("Project_Element_node2", cord.NameNodo2);                    //il secondo nodo
                writer.WriteElementString("Project_Element_node3", "");
                writer.WriteElementString("Project_Element_node4", "");
                writer.WriteElementString("Project_Element_node1_orient", "deg=0.00");                    // sistema associato al nodo 1
                writer.WriteElementString("Project_Element_node2_orient", "");                       // sistema associato al nodo 2
                writer.WriteElementString("Project_Element_X1", Convert.ToString(cord.Nodo1C.X));
                writer.WriteElementString("Project_Element_Y1", Convert.ToString(cord.Nodo1C.Y));
                writer.WriteElementString("Project_Element_Z1", Convert.ToString(cord.Nodo1C.Z));
                writer.WriteElementString("Project_Element_X2", Convert.ToString(cord.Nodo2C.X));
                writer.WriteElementString("Project_Element_Y2", Convert.ToString(cord.Nodo2C.Y));
                writer.WriteElementString("Project_Element_Z2", Convert.ToString(cord.Nodo2C.Z));
                writer.WriteElementString("Project_Element_X3", "0.00");
                writer.WriteElementString("Project_Element_Y3", "0.00");
                writer.WriteElementString("Project_Element_Z3", "0.00");
                writer.WriteElementString("Project_Element_X4", "0.00");
                writer.WriteElementString("Project_Element_Y4", "0.00");
                writer.WriteElementString("Project_Element_Z4", "0.00");
                writer.WriteElementString("Project_Element_X1_orient", "0.00");
                writer.WriteElementString("Project_Element_Y1_orient", "0.00");
                writer.WriteElementString("Project_Element_Z1_orient", "0.00");
                writer.WriteElementString("Project_Element_X2_orient", "0.00");
                writer.WriteElementString("Project_Element_Y2_orient", "0.00");
                writer.WriteElementString("Project_Element_Z2_orient", "0.00");
                // Offsets come from offset1 and offset2 of the placed ring beam.
                writer.WriteElementString("Project_Element_OffsetX1", Convert.ToString(cord.offset1.X));
                writer.WriteElementString("Project_Element_OffsetY1", Convert.ToString(cord.offset1.Y));
                writer.WriteElementString("Project_Element_OffsetZ1", Convert.ToString(cord.offset1.Z));
                writer.WriteElementString("Project_Element_OffsetX2", Convert.ToString(cord.offset2.X));
                writer.WriteElementString("Project_Element_OffsetY2", Convert.ToString(cord.offset2.Y));
                writer.WriteElementString("Project_Element_OffsetZ2", Convert.ToString(cord.offset2.Z));

                writer.WriteStartElement("ElementReleases");
                writer.WriteElementString("Release_0", "false");
                writer.WriteElementString("Release_1", "false");
                writer.WriteElementString("Release_2", "false");
                writer.WriteElementString("Release_3", "false");
                writer.WriteElementString("Release_4", "false");
                writer.WriteElementString("Release_5", "false");
                writer.WriteEndElement();
                writer.WriteElementString("Project_Element_Activation", "-1e20");
                writer.WriteElementString("Project_Element_Deactivation", "1e20");
                writer.WriteElementString("Project_Element_OutPut", "true");
                writer.WriteElementString("Project_Element_OutPutStrs", "false");
                writer.WriteElementString("Project_Element_IsPrimary", "true");
                writer.WriteElementString("Project_Element_Detailing", "false");
                writer.WriteElementString("Project_Element_Brittle", "false");
                writer.WriteElementString("Project_Element_Smooth", "false");
                writer.WriteElementString("Project_Element_Accessible", "true");
                writer.WriteElementString("Project_Element_Lap_Type", "0");
                writer.WriteElementString("Project_Element_Lap_Length_Index", "0");
                writer.WriteElementString("Project_Element_Lap_Length", "1.00");
                writer.WriteEndElement();                                                                     // fine elemento cordolo scritto
                iel++;
            }

            // Each entry of listaElastic becomes a type 4 element of the single Elastic_Rigid_Link
            // class. All links therefore share the stiffness computed from Variables.
            foreach (Telaio_equivalente.Objects.ElasticLink elastic in MainWindow.listaElastic)
            {
                writer.WriteStartElement("Project_Element_" + Convert.ToString(iel));


                writer.WriteElementString("Project_Element_name", elastic.Name);
                // Must match the Element_name of the rigid link class exactly.
                writer.WriteElementString("Project_Element_class", "Elastic_Rigid_Link");
                writer.WriteElementString("Project_Element_type", "4");
                writer.WriteElementString("Project_Element_node1", elastic.NameNode1);                    // il primo nodo
                writer.WriteElementString("Project_Element_node2", elastic.NameNode2);                    //il secondo nodo
                writer.WriteElementString("Project_Element_node1_orient", "deg=0.00");                    // sistema associato al nodo 1
                writer.WriteElementString("Project_Element_X1", Convert.ToString(elastic.Node1.X));
                writer.WriteElementString("Project_Element_Y1", Convert.ToString(elastic.Node1.Y));
                writer.WriteElementString("Project_Element_Z1", Convert.ToString(elastic.Node1.Z));
                writer.WriteElementString("Project_Element_X2", Convert.ToString(elastic.Node2.X));
                writer.WriteElementString("Project_Element_Y2", Convert.ToString(elastic.Node2.Y));
                writer.WriteElementString("Project_Element_Z2", Convert.ToString(elastic.Node2.Z));
                writer.WriteElementString("Project_Element_X1_orient", "0.00");
                writer.WriteElementString("Project_Element_Y1_orient", "0.00");
                writer.WriteElementString("Project_Element_Z1_orient", "0.00");
                writer.WriteElementString("Project_Element_X2_orient", "0.00");
                writer.WriteElementString("Project_Element_Y2_orient", "0.00");
                writer.WriteElementString("Project_Element_Z2_orient", "0.00");
                // Rigid link offsets are written as literal zeros rather than read from the link.
                writer.WriteElementString("Project_Element_OffsetX1", "0.00");
                writer.WriteElementString("Project_Element_OffsetY1", "0.00");
                writer.WriteElementString("Project_Element_OffsetZ1", "0.00");
                writer.WriteElementString("Project_Element_OffsetX2", "0.00");
                writer.WriteElementString("Project_Element_OffsetY2", "0.00");
                writer.WriteElementString("Project_Element_OffsetZ2", "0.00");

                writer.WriteStartElement("ElementReleases");
                writer.WriteElementString("Release_0", "false");
                writer.WriteElementString("Release_1", "false");
                writer.WriteElementString("Release_2", "false");
                writer.WriteElementString("Release_3", "false");
                writer.WriteElementString("Release_4", "false");
                writer.WriteElementString("Release_5", "false");
                writer.WriteEndElement();
                writer.WriteElementString("Project_Element_Activation", "-1e20");
                writer.WriteElementString("Project_Element_Deactivation", "1e20");
                writer.WriteElementString("Project_Element_OutPut", "true");
                writer.WriteElementString("Project_Element_OutPutStrs", "false");
                writer.WriteElementString("Project_Element_IsPrimary", "true");
                writer.WriteElementString("Project_Element_Detailing", "false");
                writer.WriteElementString("Project_Element_Brittle", "false");
                writer.WriteElementString("Project_Element_Smooth", "false");
                writer.WriteElementString("Project_Element_Accessible", "true");
                writer.WriteElementString("Project_Element_Lap_Type", "0");
                writer.WriteElementString("Project_Element_Lap_Length_Index", "0");
                writer.WriteElementString("Project_Element_Lap_Length", "1.00");
                writer.WriteEndElement();                                                                     // fine elemento rigid link scritto
                iel++;
            }
            writer.WriteEndElement();                                                       //fine elementi del progetto

            writer.WriteStartElement("Constraints");
            // idiaf numbers the Constraint_ entries in list order. The total matches NoConstr.
            int idiaf = 0;
            foreach (Telaio_equivalente.Objects.Constraints diaf in MainWindow.listaconstraints)
            {
                // Each entry is a rigid diaphragm in the XYplane. Its master is the node name
                // given in Nodo_master.
                writer.WriteStartElement("Constraint_" + Convert.ToString(idiaf));

                writer.WriteElementString("Constraint_Type", "Rigid_Diaphragm");            //str_type 1
                writer.WriteElementString("Master_Node", diaf.Nodo_master);                 // nodo master del diaframma
                writer.WriteElementString("Diaphragm_Type", "XYplane");

                writer.WriteStartElement("Constrained_DOFS");

                // All six DOF flags are written false for every diaphragm.
                writer.WriteElementString("DOF_0", "false");                                
                writer.WriteElementString("DOF_1", "false");
                writer.WriteElementString("DOF_2", "false");
                writer.WriteElementString("DOF_3", "false");
                writer.WriteElementString("DOF_4", "false");
                writer.WriteElementString("DOF_5", "false");

                writer.WriteEndElement();
                // The declared count comes from List_node_slave.Count, the same list the loop
                // below walks. An empty list gives 0 and an empty Slave_Nodes element.
                writer.WriteElementString("No_Slave_Nodes", Convert.ToString(diaf.List_node_slave.Count));
                writer.WriteStartElement("Slave_Nodes");
                // islave restarts at zero for each diaphragm, so slave indices are local to their
                // constraint.
                int islave = 0;
                foreach (string sl in diaf.List_node_slave)
                {
                    writer.WriteElementString("Slave_Node_" + Convert.ToString(islave), sl);
                    islave++;
                }
                writer.WriteEndElement();
                writer.WriteEndElement();

                idiaf++;
            }
            
            writer.WriteEndElement();                                                       // fine definizione delle connessioni

            /***********  LOAD PATTERN  *********/

            writer.WriteStartElement("Curves");                                             //load pattern inizio
            writer.WriteEndElement();

            /***********  STAGES (indefiniti)  *********/

            writer.WriteStartElement("Stages");
            writer.WriteEndElement();

            /***********  INIZIO CARICHI (Point load, element load)  *********/

            writer.WriteStartElement("Point_Loads");                                        //carichi applicati
            // Load indices count only loaded nodes. They stay contiguous and end at NoLod even
            // when unloaded nodes sit between loaded ones.
            int iload = 0;
            foreach (Telaio_equivalente.Objects.Node nod in MainWindow.listanodi)
            {
                if(nod.Fz != 0)
                {
                    writer.WriteStartElement("Point_Load_" + Convert.ToString(iload));
                    // Every load is filed as Permanent Load with no curve.
                    writer.WriteElementString("Category", "Permanent Load");
                    writer.WriteElementString("Node", nod.NomeNodo);
                    writer.WriteElementString("Direction", "z");
                    writer.WriteElementString("Load_Type", "force");
                    // The sign is reversed: a node with Fz = 120 gets Load_Value -120 in direction
                    // z, and a negative Fz comes out positive.
                    writer.WriteElementString("Load_Value", Convert.ToString(-nod.Fz));
                    writer.WriteElementString("Curve_Name", "");
                    writer.WriteEndElement();
                    iload++;
                }
            }

            writer.WriteEndElement();

            // Element_Loads, Phases and Cap_Checks are written empty, matching NoElmLod, NoPhs and
            // NoCChecks_FRM at 0.
            writer.WriteStartElement("Element_Loads");
            writer.WriteEndElement();
            /***********  FINE CARICHI (Point load, element load)  *********/

            writer.WriteStartElement("Phases");                                         // fasi indefiscono
            writer.WriteEndElement();

            writer.WriteStartElement("Cap_Checks");                                     //condizioni di carico
            writer.WriteEndElement();
                                
            // Masonry_Cap_Checks is always written. It holds either one check or none, depending
            // on mur.
            writer.WriteStartElement("Masonry_Cap_Checks");
            bool split1 = false;
            if (split1==true)
            {
                writer.WriteStartElement("Cap_Check_0");                    //condizioni di carico Per non perdere la resistenza
                writer.WriteElementString("Name", "M_keep");
                writer.WriteElementString("Description", "(In-plane Bending Moment Capacity) < Code-defined value");
                writer.WriteElementString("Type", "Masonry Element Bending Momemnt Capacity");
                writer.WriteElementString("Direction", "M2");
                writer.WriteElementString("NoOfElements", Convert.ToString(MainWindow.listamaschi.Count+nrigid));
                writer.WriteStartElement("Elements");
                int numfin = 0;
                foreach (Telaio_equivalente.Objects.Maschi mas in MainWindow.listamaschi)
                {
                    writer.WriteElementString("Element_No_" + Convert.ToString(numfin), Convert.ToString(mas.NameM));
                    numfin++;
                }
                foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
                {
                    if (fas.H > 0.1)
                    {
                        if (fas.RigidBeam == true)
                        {
                            writer.WriteElementString("Element_No_" + Convert.ToString(numfin), Convert.ToString(fas.NameF));
                            numfin++;
                        }

                    }
                }
                writer.WriteEndElement();

                writer.WriteElementString("Residual_Strength", "Keep Strength");
                writer.WriteElementString("Perf_Criterion_Notification", "Notify");
                writer.WriteElementString("Structural_Code", "EC8");
                writer.WriteElementString("Limit_State", "3");
                writer.WriteElementString("Color_Identifier", "clMoneyGreen");
                writer.WriteElementString("Visual_Effects", "Serious_Damage");
                writer.WriteEndElement();
            }
            // Written only when the section loop counted at least one exported spandrel with
            // RigidBeam false. It is Cap_Check_0 because it is the only check written. Example:
            // spandrels with H 0.6 and RigidBeam false, H 0.05 and false, and H 0.4 and true give
            // mur = 1. The one listed element is the first spandrel's NameF.
            if (mur > 0)
            {
                writer.WriteStartElement("Cap_Check_0");                    //Per perdere la resistenza
                writer.WriteElementString("Name", "M_nores");
                writer.WriteElementString("Description", "(In-plane Bending Moment Capacity) < Code-defined value");
                writer.WriteElementString("Type", "Masonry Element Bending Momemnt Capacity");
                writer.WriteElementString("Direction", "M2");
                // The loop below reapplies both tests used when mur was counted, so the
                // Element_No_ entries number exactly mur.
                writer.WriteElementString("NoOfElements", Convert.ToString(mur));
                writer.WriteStartElement("Elements");
                int numfin2 = 0;
                foreach (Telaio_equivalente.Objects.Fasce fas in MainWindow.listafasce)
                {
                    if (fas.H > 0.1)
                    {
                        if (fas.RigidBeam == false)
                        {
                            // Elements are listed by NameF, the same string written as their
                            // Project_Element_name.
                            writer.WriteElementString("Element_No_" + Convert.ToString(numfin2), Convert.ToString(fas.NameF));
                            numfin2++;
                        }
                    }
                }
                writer.WriteEndElement();

                writer.WriteElementString("Residual_Strength", "No Residual Strength");
                writer.WriteElementString("Perf_Criterion_Notification", "Notify");
                writer.WriteElementString("Structural_Code", "EC8");
                writer.WriteElementString("Limit_State", "3");
                writer.WriteElementString("Color_Identifier", "clMoneyGreen");
                writer.WriteElementString("Visual_Effects", "Serious_Damage");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // The performance criteria, stress point, group and RSA blocks are written empty,
            // matching NoCri_FRM, NoCri_NonFRM, NoStrs, NoGrp and NoRSA at 0.
            writer.WriteStartElement("PERF_CRITERIA");
            writer.WriteEndElement();


            writer.WriteStartElement("PERF_CRITERIA_NON_FRAME");
            writer.WriteEndElement();


            writer.WriteStartElement("Stress_Points");
            writer.WriteEndElement();

            writer.WriteStartElement("Groups");
            writer.WriteEndElement();

            writer.WriteStartElement("RSA_combination");
            writer.WriteEndElement();

            // The spectrum settings are literals. No model data reaches this block or those after
            // it.
            writer.WriteStartElement("Spectrum_Settings");
            writer.WriteElementString("Load_Spectrum_Type", "1");
            writer.WriteElementString("Time_Column", "1");
            writer.WriteElementString("Acceleration_Column", "2");
            writer.WriteElementString("First_Line_of_File", "6");
            writer.WriteElementString("Last_Line_of_File", "5000");
            writer.WriteElementString("Damping", "0.02");
            writer.WriteElementString("No_Of_Accelaration_Rows", "0");
            writer.WriteEndElement();

            writer.WriteStartElement("Accelerogram_for_Computation_of_Spectrum");
            writer.WriteElementString("Accelerogram_Rows", "0");
            writer.WriteStartElement("Accelerogram_Time_Values");
            writer.WriteEndElement();
            writer.WriteStartElement("Accelerogram_Acceleration_Values");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("Accelerogram_Computed_Spectrum");             
            // Spectrum_Rows is 2, matching the two entries written in each child below.
            writer.WriteElementString("Spectrum_Rows", "2");
            writer.WriteStartElement("Spectrum_Period_Values");
            writer.WriteElementString("period_value_No_0", "0.00");
            writer.WriteElementString("period_value_No_1", "0.00");
            writer.WriteEndElement();
            writer.WriteStartElement("Spectral_Acceleration_Values");
            writer.WriteElementString("spec_acc_value_No_0", "0.00");
            writer.WriteElementString("spec_acc_value_No_1", "0.00");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("User_Defined_Spectrum");
            // Zero rows, so both child lists are written empty.
            writer.WriteElementString("Spectrum_Rows", "0");
            writer.WriteStartElement("Spectrum_Period_Values");
            writer.WriteEndElement();
            writer.WriteStartElement("Spectral_Acceleration_Values");
            writer.WriteEndElement();
            writer.WriteEndElement();

            // PROGRAM_SETTINGS is made entirely of literal values. The model lists do not affect
            // it.
            writer.WriteStartElement("PROGRAM_SETTINGS");
            writer.WriteElementString("Binary_Output", "true");
            writer.WriteElementString("Text_Output", "false");
            writer.WriteElementString("Multiple_Text_Output", "false");
            writer.WriteElementString("Display_Warning_Messages", "true");
            writer.WriteElementString("Save_Settings", "false");
            writer.WriteElementString("Allow_Single_Click", "false");
            writer.WriteElementString("Autosave_Interval", "1.2000E+006");
            writer.WriteElementString("Carry_Out_Stress_Recovery", "true");
            writer.WriteElementString("Carry_Out_Perf_Crit_Checks_Only_At_Edges", "true");
            writer.WriteElementString("Masonry_Shear_Checks", "0");
            writer.WriteElementString("Element_Subdivision_in4", "15");
            writer.WriteElementString("Element_Subdivision_in5", "10");
            writer.WriteElementString("Element_Subdivision_in6", "20");
            writer.WriteElementString("Max_Iterations_for_Masonry_Elements", "20");
            writer.WriteElementString("Min_Iterations_for_Masonry_Elements", "1");
            writer.WriteElementString("Min_Convergence_Norm_for_Masonry_Elements", "1.0000000E-005");
            writer.WriteElementString("Tolerance_for_Masonry_Elements", "1.0000000E-005");
            writer.WriteElementString("Max_Iterations_for_Masonry_Elements", "20");
            writer.WriteElementString("Subdivide_Masonry_Elements", "false");
            writer.WriteElementString("Tolerance_for_infrmFBPH_Elements", "1.0000000E-005");
            writer.WriteElementString("Max_Iterations_for_infrmFBPH_Elements", "300");
            writer.WriteElementString("Subdivide_infrmFBPH_Elements", "false");
            writer.WriteElementString("Tolerance_for_infrmFB_Elements", "1.0000000E-005");
            writer.WriteElementString("Max_Iterations_for_infrmFB_Elements", "300");
            writer.WriteElementString("Subdivide_infrmFB_Elements", "false");
            writer.WriteElementString("Max_Iterations_for_infrmDBPH_Elements", "20");
            writer.WriteElementString("Min_Iterations_for_infrmDBPH_Elements", "1");
            writer.WriteElementString("Min_Convergence_Norm_for_infrmDBPH_Elements", "1.0000000E-005");
            writer.WriteElementString("Integration_Scheme", "2");
            writer.WriteElementString("Alpha_parameter", "-0.10");
            writer.WriteElementString("Beta_parameter", "0.3025");
            writer.WriteElementString("Gamma_parameter", "0.60");
            writer.WriteElementString("No_Of_Iterations", "40");
            writer.WriteElementString("Min_No_Of_Iterations", "1");
            writer.WriteElementString("No_Of_Stiffness_Updates", "35");
            writer.WriteElementString("Large_Increase_Multiplier", "2.00");
            writer.WriteElementString("Average_Increase_Multiplier", "1.50");
            writer.WriteElementString("Small_Increase_Multiplier", "1.00");
            writer.WriteElementString("Small_Decrease_Multiplier", "0.50");
            writer.WriteElementString("Average_Decrease_Multiplier", "0.25");
            writer.WriteElementString("Large_Decrease_Multiplier", "0.125");
            writer.WriteElementString("Max_Step_Reduction", "0.001");
            writer.WriteElementString("Divergence_Iteration", "32");
            writer.WriteElementString("Maximum_Tolerance", "1e20");
            writer.WriteElementString("Type_Of_Convergence_Criterion", "0");
            writer.WriteElementString("Displacement_Tolerance", "0.0001");
            writer.WriteElementString("Rotation_Tolerance", "0.0001");
            writer.WriteElementString("Force_Tolerance", "0.001");
            writer.WriteElementString("Moment_Tolerance", "0.001");
            writer.WriteElementString("Show_Convergence_Difficulties", "true");
            writer.WriteElementString("Automatic_Adaptation_Of_Convergence_Norms", "true");
            writer.WriteElementString("Largest_Acceptable_Increase_Of_Norms", "100.00");
            writer.WriteElementString("EigenValue_Solver", "0");
            writer.WriteElementString("No_Of_Ritz_Vectors_In_X_Direction", "4");
            writer.WriteElementString("No_Of_Ritz_Vectors_In_Y_Direction", "4");
            writer.WriteElementString("No_Of_Ritz_Vectors_In_Z_Direction", "4");
            writer.WriteElementString("No_Of_EigenValues", "10");
            writer.WriteElementString("Max_No_Of_Stpes", "100");
            writer.WriteElementString("Buckling_Solver", "1");
            writer.WriteElementString("No_Of_Buckling_Eigenvectors_Along_X", "4");
            writer.WriteElementString("No_Of_Buckling_Eigenvectors_Along_Y", "4");
            writer.WriteElementString("No_Of_Buckling_Eigenvectors_Along_Z", "4");
            writer.WriteElementString("No_Of_load_Multipliers", "10");
            writer.WriteElementString("Max_No_Of_Steps", "50");
            writer.WriteElementString("Use_Sections_With_Cracked_Stiffness", "false");
            writer.WriteElementString("Cracked_Stiffness_Type_For_INFRM_Elements", "0");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Columns", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Bemas", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Walls", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Elastic_Frame_Elements", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Truss_Elements", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Rack_Elements", "100.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Infill_Elements", "40.00");
            writer.WriteElementString("Percentage_Of_Cracked_Uncracked_Stiffness_for_Masonry_Elements", "100.00");
            writer.WriteElementString("RSA_Analysis_Damping", "5.00");
            writer.WriteElementString("Min_Effective_Modal_Mass", "0.10");
            writer.WriteElementString("Static_Analysis_For_Earthquake_In_X_Dir", "true");
            writer.WriteElementString("Static_Analysis_For_Earthquake_In_Y_Dir", "true");
            writer.WriteElementString("Static_Analysis_For_Earthquake_In_Z_Dir", "true");
            writer.WriteElementString("DampingType", "0");
            writer.WriteElementString("Initial_Or_Tangent_Stiffness", "0");
            writer.WriteElementString("Rayleigh_Damping_Period_1", "0.70");
            writer.WriteElementString("Rayleigh_Damping_Period_2", "0.30");
            writer.WriteElementString("Rayleigh_Damping_Damping_Coeff_1", "4.00");
            writer.WriteElementString("Rayleigh_Damping_Damping_Coeff_2", "6.00");
            writer.WriteElementString("Mass_Parameter", "0.02");
            writer.WriteElementString("Stiffness_Parameter", "0.02");
            // 9.81 here is the same figure that the frame class mass in Parameter4 is divided by.
            writer.WriteElementString("G_Value", "9.81");
            writer.WriteElementString("Gravity_Direction", "minus_z");
            writer.WriteElementString("Define_Mass_From", "2");
            writer.WriteElementString("Define_Loads_From", "1");
            writer.WriteElementString("Load_Definition_Coefficient_Along_X_Direction", "0.00");
            writer.WriteElementString("Load_Definition_Coefficient_Along_Y_Direction", "0.00");
            writer.WriteElementString("Load_Definition_Coefficient_Along_Z_Direction", "-9.81");
            writer.WriteElementString("Consider_Mass_Along_The_X_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_Y_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_Z_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_RX_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_RY_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_RZ_Direction", "true");
            writer.WriteElementString("Consider_Mass_Along_The_W_Direction", "true");
            writer.WriteElementString("Consider_Second_Order_Effects", "true");
            writer.WriteElementString("Carry_Out_Elastic_Analysis", "false");
            writer.WriteElementString("Calculate_Support_Forces_From_Rigid_Links", "false");
            writer.WriteElementString("Type_Of_Adaptive_Pushover_Analysis_Updating", "0");
            writer.WriteElementString("Modal_Combinations_Method", "1");
            writer.WriteElementString("Incremental_Updating_Percentage", "100");
            writer.WriteElementString("Modal_Combination_Type", "1");
            writer.WriteElementString("Update_Frequency", "1");
            writer.WriteElementString("CQC_Damping_Factor", "0.04");
            writer.WriteElementString("CQC_Lambda_Factor", "0.85");
            writer.WriteElementString("Single_Mode_Mode_Number", "-1");
            writer.WriteElementString("Single_Mode_Direction", "0");
            writer.WriteElementString("Solver_Type", "1");
            writer.WriteElementString("CGexp", "-3");
            writer.WriteElementString("No_Of_Steps_To_Apply_Initial_Load", "1");
            writer.WriteElementString("Perform_Eigenvalue_Analysis_At_Each_Step", "false");
            writer.WriteElementString("Perform_Eigenvalue_Analysis_At_Every_Step", "0");
            writer.WriteElementString("Constraints_Type", "0");
            writer.WriteElementString("Penalty_Functions_Exponent", "14");
            writer.WriteElementString("Penalty_Functions_Exponent_Rigid_Diaphragm", "9");
            writer.WriteEndElement();

            // IDA settings are literals, including a fixed list of three distinct scaling factors.
            writer.WriteStartElement("IDA_Settings");
            writer.WriteElementString("IDA_Start_End_Step", "true");
            writer.WriteElementString("Are_There_IDA_Distinct_Scaling_Factors", "false");
            writer.WriteElementString("IDA_Start_Scaling_Factor", "0.10");
            writer.WriteElementString("IDA_End_Scaling_Factor", "1.00");
            writer.WriteElementString("IDA_Scaling_Factor_Step", "0.30");
            writer.WriteStartElement("IDA_Distinct_Scaling_Factors");
            writer.WriteElementString("IDA_Dist_Factor0", "1.00");
            writer.WriteElementString("IDA_Dist_Factor1", "2.00");
            writer.WriteElementString("IDA_Dist_Factor2", "3.00");
            writer.WriteEndElement();
            writer.WriteElementString("IDA_Time_Window_Tolerance", "0.50");
            writer.WriteEndElement();

            // No plot nodes are set, so both names are empty strings.
            writer.WriteStartElement("Output_Settings");
            writer.WriteElementString("Output_Frequency", "1");
            writer.WriteElementString("Post_Processor_Graph_Multiplier", "10.00");
            writer.WriteElementString("Post_Processor_Eigenvalue_Analysis_Multiplier", "1000.00");
            writer.WriteElementString("Plot_Node1", "");
            writer.WriteElementString("Plot_Node2", "");
            writer.WriteElementString("Plot_Direction", "1");
            writer.WriteElementString("Plot_Relative_Displacement", "false");
            writer.WriteEndElement();

            // Selects EC8, the same code named in the masonry capacity check above.
            writer.WriteStartElement("Structural_Code_Requirements");
            writer.WriteElementString("Structural_Code", "EC8");
            writer.WriteElementString("Calculate_Target_Displacement", "false");
            writer.WriteElementString("Control_Node", "");
            writer.WriteElementString("Control_Direction", "0");
            writer.WriteElementString("Is_Shear_Building", "false");
            writer.WriteElementString("Is_Structural_Type_1", "true");
            writer.WriteElementString("No_Of_Stories", "1");
            writer.WriteElementString("No_Of_Material_Sets", "2");
            writer.WriteElementString("Gravity_Loads_Coefficient", "1.00");
            writer.WriteElementString("Live_Loads_Coefficient", "0.30");
            writer.WriteElementString("Snow_Loads_Coefficient", "0.00");
            writer.WriteElementString("Occupancy_PurposeID", "2");
            writer.WriteElementString("Knowledge_Level", "2");
            writer.WriteElementString("Material_Properties_From_Default_Values_for_ASCE_Code", "true");
            writer.WriteElementString("Confidence_Factor", "1.00");
            writer.WriteElementString("CFC_Custom_Value", "false");
            writer.WriteElementString("Eurocode_National_Annex", "EN Recommended");
            writer.WriteElementString("Type_of_Spectrum_for_Target_Displacement_Calculation", "false");
            writer.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_0", "-1.00");
            writer.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_1", "-1.00");
            writer.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_2", "-1.00");
            writer.WriteElementString("User_Defined_Multiplier_For_For_Hazard_Level_3", "-1.00");
            writer.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation");
            writer.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation_Periods");
            // Writes 201 placeholder period values, indices 0 to 200, each -1.00. The acceleration
            // list below has the same 201 entries.
            for (int z = 0; z < 201; z++)
            {
                writer.WriteElementString("user_def_spectrum_period_value_No_" + Convert.ToString(z), "-1.00");
            }
            writer.WriteEndElement();
            writer.WriteStartElement("User_Defined_Spectrum_for_Target_Displacement_Calculation_Accelerations");
            // Uses the same 201 indices as the period list, so each period placeholder has an
            // acceleration placeholder at the same position.
            for (int z = 0; z < 201; z++)
            {
                writer.WriteElementString("user_def_spectrum_acceleration_value_No_" + Convert.ToString(z), "-1.00");
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteElementString("LimitStateOL", "true");
            writer.WriteElementString("LimitStateDL", "true");
            writer.WriteElementString("LimitStateSD", "true");
            writer.WriteElementString("LimitStateNC", "true");
            writer.WriteElementString("SA_10prct_EC8", "0.24");
            writer.WriteElementString("Damping_Index", "1");
            writer.WriteElementString("Damping_Value", "5.00");
            writer.WriteElementString("Spectrum_Type", "Type_1");
            writer.WriteElementString("Soil_Class", "A_Soil_Class");
            writer.WriteElementString("Importance_Class", "Importance_Class_II");
            writer.WriteElementString("Topographic_Category", "Topography_Class_T1");
            writer.WriteElementString("TL_for_ASCE", "1.00");
            // All sixteen ASCE objectives are written false. The KANEPE and TBDY groups below are
            // also all false.
            writer.WriteStartElement("Perf_Objectives_ASCE");
            writer.WriteElementString("Perf_Objective_ASCE_00", "false");
            writer.WriteElementString("Perf_Objective_ASCE_01", "false");
            writer.WriteElementString("Perf_Objective_ASCE_02", "false");
            writer.WriteElementString("Perf_Objective_ASCE_03", "false");
            writer.WriteElementString("Perf_Objective_ASCE_10", "false");
            writer.WriteElementString("Perf_Objective_ASCE_11", "false");
            writer.WriteElementString("Perf_Objective_ASCE_12", "false");
            writer.WriteElementString("Perf_Objective_ASCE_13", "false");
            writer.WriteElementString("Perf_Objective_ASCE_20", "false");
            writer.WriteElementString("Perf_Objective_ASCE_21", "false");
            writer.WriteElementString("Perf_Objective_ASCE_22", "false");
            writer.WriteElementString("Perf_Objective_ASCE_23", "false");
            writer.WriteElementString("Perf_Objective_ASCE_30", "false");
            writer.WriteElementString("Perf_Objective_ASCE_31", "false");
            writer.WriteElementString("Perf_Objective_ASCE_32", "false");
            writer.WriteElementString("Perf_Objective_ASCE_33", "false");
            writer.WriteEndElement();
            writer.WriteElementString("SAS_50_ASCE", "0.00");
            writer.WriteElementString("SAS_20_ASCE", "0.00");
            writer.WriteElementString("SAS_05_ASCE", "0.00");
            writer.WriteElementString("SAS_02_ASCE", "0.00");
            writer.WriteElementString("SA1_50_ASCE", "0.00");
            writer.WriteElementString("SA1_20_ASCE", "0.00");
            writer.WriteElementString("SA1_05_ASCE", "0.00");
            writer.WriteElementString("SA1_02_ASCE", "0.00");
            writer.WriteElementString("Indicate_Coordinates_NTC", "true");
            writer.WriteElementString("Select_Location_NTC", "false");
            writer.WriteElementString("Longitude_NTC", "13.00");
            writer.WriteElementString("Latitude_NTC", "42.00");
            writer.WriteElementString("Location_ID_NTC", "-1");
            writer.WriteElementString("Lifetime_NTC", "50.00");
            writer.WriteElementString("Importance_Class_NTC", "1");
            // The F0 and TC tables each hold four literal entries, indexed 0 to 3.
            writer.WriteStartElement("F0_NTC");
            writer.WriteElementString("F0_NTC_0", "2.50807");
            writer.WriteElementString("F0_NTC_1", "2.50091");
            writer.WriteElementString("F0_NTC_2", "2.47");
            writer.WriteElementString("F0_NTC_3", "2.48716");
            writer.WriteEndElement();
            writer.WriteStartElement("TC_NTC");
            writer.WriteElementString("TC_NTC_0", "0.26807164");
            writer.WriteElementString("TC_NTC_1", "0.28");
            writer.WriteElementString("TC_NTC_2", "0.32229254");
            writer.WriteElementString("TC_NTC_3", "0.33229254");
            writer.WriteEndElement();
            writer.WriteElementString("SA_81_NTC", "0.055");
            writer.WriteElementString("SA_63_NTC", "0.068");
            writer.WriteElementString("SA_10_NTC", "0.158");
            writer.WriteElementString("SA_05_NTC", "0.198");
            writer.WriteStartElement("Perf_Objectives_KANEPE");
            writer.WriteElementString("Perf_Objective_KANEPE_00", "false");
            writer.WriteElementString("Perf_Objective_KANEPE_01", "false");
            writer.WriteElementString("Perf_Objective_KANEPE_10", "false");
            writer.WriteElementString("Perf_Objective_KANEPE_11", "false");
            writer.WriteElementString("Perf_Objective_KANEPE_20", "false");
            writer.WriteElementString("Perf_Objective_KANEPE_21", "false");
            writer.WriteEndElement();
            writer.WriteElementString("SA_10_KANEPE", "0.00");
            writer.WriteStartElement("Perf_Objectives_TBDY");
            writer.WriteElementString("Perf_Objective_TBDY_00", "false");
            writer.WriteElementString("Perf_Objective_TBDY_01", "false");
            writer.WriteElementString("Perf_Objective_TBDY_02", "false");
            writer.WriteElementString("Perf_Objective_TBDY_03", "false");
            writer.WriteElementString("Perf_Objective_TBDY_10", "false");
            writer.WriteElementString("Perf_Objective_TBDY_11", "false");
            writer.WriteElementString("Perf_Objective_TBDY_12", "false");
            writer.WriteElementString("Perf_Objective_TBDY_13", "false");
            writer.WriteElementString("Perf_Objective_TBDY_20", "false");
            writer.WriteElementString("Perf_Objective_TBDY_21", "false");
            writer.WriteElementString("Perf_Objective_TBDY_22", "false");
            writer.WriteElementString("Perf_Objective_TBDY_23", "false");
            writer.WriteElementString("Perf_Objective_TBDY_30", "false");
            writer.WriteElementString("Perf_Objective_TBDY_31", "false");
            writer.WriteElementString("Perf_Objective_TBDY_32", "false");
            writer.WriteElementString("Perf_Objective_TBDY_33", "false");
            writer.WriteEndElement();
            writer.WriteElementString("SAS_68_TBDY", "0.00");
            writer.WriteElementString("SAS_50_TBDY", "0.00");
            writer.WriteElementString("SAS_10_TBDY", "0.00");
            writer.WriteElementString("SAS_02_TBDY", "0.00");
            writer.WriteElementString("SA1_68_TBDY", "0.00");
            writer.WriteElementString("SA1_50_TBDY", "0.00");
            writer.WriteElementString("SA1_10_TBDY", "0.00");
            writer.WriteElementString("SA1_02_TBDY", "0.00");
            writer.WriteEndElement();

            // Closes the root element file opened at the start of the document.
            writer.WriteEndElement();                                                   //fine scrittura dati sul progetto del file
            writer.WriteEndDocument();


            // Close flushes buffered output and releases the file. The closing tags only reach
            // disk at this point.
            writer.Close();
        }
    }
}
