using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Media3D;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Writes the Midas equivalent-frame model (the _M lists) as one Midas Gen text input file
    /// (MGT). Midas refers to nodes, materials and sections by number, so every node is numbered
    /// in list order and each element end is turned from its node name into that number.
    /// Materials keep the ID that ID_mat on the elements refers to. MGT_AVG writes the _M_AVG
    /// lists through the same scrivi.
    /// </summary>
    class MGT
    {
        /// <summary>
        /// Creates the file at projectpath with "_M_30.mgt" appended, replacing a file of that
        /// name. The lists must be as crea_nodi_M, assegnocarico and Checknodi_M leave them: every
        /// node name held by a written element must be in listanodi_M, and every NameCSection
        /// must be the Name of an item in listcord, otherwise the lookup throws.
        /// </summary>
        public void mgtexp(string projectpath)
        {
            // Piers run from Nodo1M to Nodo2M with rigid ends down to Nodo_inf_M and up to
            // Nodo_sup_M. Spandrels use the Hmin filter of crea_nodi_M and Checknodi_M, so exactly
            // the spandrels whose nodes are in listanodi_M are written (Crea3D draws only
            // H >= 0.1). A ring beam takes the section of its Cordoli.
            var aste = MainWindow.listamaschi_M.Select(m => (m.NameM, m.ID_mat, m.L, m.B, m.NameNodo1_M, m.NameNodo2_M, m.AnglM, m.NameNodo_inf_M, m.NameNodo_sup_M))
                .Concat(MainWindow.listafasce_M.Where(f => f.H >= Variables.Hmin).Select(f => (f.NameF, f.ID_mat, f.H, f.B, f.NameNodo1, f.NameNodo2, 0.0, f.NameNodo_sx, f.NameNodo_dx)))
                .Concat(MainWindow.listacordoli_M.Select(c => (c.NameCSection, c.ID_mat, Sezione(c.NameCSection).Altezza, Sezione(c.NameCSection).Base, c.NameNodo1, c.NameNodo2, 0.0, c.NameNodo_sx, c.NameNodo_dx)));

            scrivi(projectpath + "_M_30.mgt",
                MainWindow.listanodi_M.Select(n => (n.NomeNodo, n.Nodo, n.Restreint, n.Fz)),
                aste,
                MainWindow.listalink_M.Select(l => (l.NameNodo_1, l.NameNodo_2)),
                MainWindow.listaconstraints_M.Select(c => (c.Nodo_master, c.List_node_slave)));
        }

        internal static Cordoli Sezione(string nome)
        {
            return Definizione_Parametri.listcord.First(c => c.Name == nome);
        }

        /// <summary>
        /// Writes the file: nodes with their supports and loads, materials, one rectangular
        /// section per element (h deep along the local z axis, b wide) or per ring-beam type,
        /// beams with their rigid ends, links, diaphragms and the static load case.
        /// </summary>
        internal static void scrivi(string file,
            IEnumerable<(string nome, Point3D p, bool vincolato, double fz)> nodi,
            IEnumerable<(string sezione, int mat, double h, double b, string nodo1, string nodo2, double angolo, string sx, string dx)> aste,
            IEnumerable<(string nodo1, string nodo2)> links,
            IEnumerable<(string master, List<string> slave)> diaframmi)
        {
            // Every line goes through this, so doubles are written with a point whatever the
            // culture of the machine.
            void riga(StringBuilder sb, string formato, params object[] valori)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, formato, valori).AppendLine();
            }

            StringBuilder mgt = new StringBuilder();

            // The model is in kN and m, as written for SeismoStruct; heat and temperature units
            // are not used.
            riga(mgt, "*UNIT    ; Unit System");
            riga(mgt, "; FORCE, LENGTH, HEAT, TEMPER");
            riga(mgt, "   KN, M, KJ, C");
            riga(mgt, "");

            /***********  NODI  *********/

            // Supports and loads are collected in the same pass, so they use the same numbers.
            Dictionary<string, int> numnodo = new Dictionary<string, int>();
            StringBuilder vincoli = new StringBuilder();
            StringBuilder carichi = new StringBuilder();

            riga(mgt, "*NODE    ; Nodes");
            riga(mgt, "; iNO, X, Y, Z");
            int nn = 0;
            foreach (var nodo in nodi)
            {
                nn++;
                numnodo[nodo.nome] = nn;
                riga(mgt, "   {0}, {1}, {2}, {3}", nn, nodo.p.X, nodo.p.Y, nodo.p.Z);

                // Restreint fixes all six directions together, as in XMLEx.
                if (nodo.vincolato)
                    riga(vincoli, "   {0}, 111111, ", nn);

                // Only nodes with a non-zero Fz are loaded, and the sign is flipped as in
                // XMLEx: Fz = 120 becomes 120 kN along -Z.
                if (nodo.fz != 0)
                    riga(carichi, "   {0}, 0, 0, {1}, 0, 0, 0, ", nn, -nodo.fz);
            }
            riga(mgt, "");                                                                    //fine nodi

            /*********** MATERIALI  *********/

            // Steel, then concrete, then masonry, as in XMLEx, each under the ID its elements
            // refer to. The classes hold E and a weight density in kN/m3; only masonry has a
            // Poisson ratio, so it is 0 for the others. The mass density is the weight density
            // divided by 9.81, the gravity XMLEx uses.
            riga(mgt, "*MATERIAL    ; Material");
            riga(mgt, "; iMAT, TYPE, MNAME, SPHEAT, HEATCO, PLAST, TUNIT, bMASS, DAMPRATIO, 2, ELAST, POISN, THERMAL, DEN, MASS");
            int idmax = 0;
            void materiale(int id, string tipo, string nome, double e, double poiss, double dens)
            {
                riga(mgt, "   {0}, {1}, {2}, 0, 0, , C, NO, 0, 2, {3}, {4}, 0, {5}, {6}", id, tipo, nome, e, poiss, dens, dens / 9.81);
                idmax = Math.Max(idmax, id);
            }
            foreach (Mat_acc acc in Definizione_Parametri.listacc)
                materiale(acc.ID, "STEEL", acc.Name, acc.E, 0, acc.Dens);
            foreach (Mat_cls cls1 in Definizione_Parametri.listcls)
                materiale(cls1.ID, "CONC", cls1.Name, cls1.E, 0, cls1.Dens);
            foreach (Mat_mur mur1 in Definizione_Parametri.listmur)
                materiale(mur1.ID, "USER", mur1.Name, mur1.E, mur1.Poiss, mur1.Dens);

            // Links are written like XMLEx's Elastic_Rigid_Link: modulus Elas_E, shear modulus
            // E / 2.4 (Poisson 0.2) and no mass. They take the first ID after the listed ones.
            int matlink = idmax + 1;
            materiale(matlink, "USER", "Elastic_Rigid_Link", Variables.Elas_E, 0.2, 0);
            riga(mgt, "");                                                                    //fine materiali

            /***********  SEZIONI, ELEMENTI E ESTREMI RIGIDI  *********/

            // Sections, elements and rigid ends are filled in one pass over the elements and
            // written afterwards as three blocks. A section is written once per name, so ring
            // beams of one type share theirs.
            Dictionary<string, int> numsez = new Dictionary<string, int>();
            StringBuilder sezioni = new StringBuilder();
            StringBuilder elementi = new StringBuilder();
            StringBuilder estremi = new StringBuilder();
            int nel = 0;
            int nrig = 0;

            // Solid rectangle: h along the local z axis, b along the local y axis.
            int sezione(string nome, double h, double b)
            {
                if (!numsez.ContainsKey(nome))
                {
                    numsez[nome] = numsez.Count + 1;
                    riga(sezioni, "   {0}, DBUSER, {1}, CC, 0, 0, 0, 0, 0, 0, YES, NO, SB, 2, {2}, {3}, 0, 0, 0, 0, 0, 0, 0, 0", numsez[nome], nome, h, b);
                }
                return numsez[nome];
            }
            void asta(int mat, int sez, string nodo1, string nodo2, double beta)
            {
                nel++;
                riga(elementi, "   {0}, BEAM, {1}, {2}, {3}, {4}, {5}, 0", nel, mat, sez, numnodo[nodo1], numnodo[nodo2], beta);
            }
            // The rigid ends are the thick segments of the 3D view. They are rigid elastic links,
            // not master/slave rigid links: an end can have zero length (a pier without windows
            // starts at its bottom node), and a pier's axis node can also be the outer node of a
            // spandrel end, a chain that master/slave links do not allow.
            void rigido(string nodo1, string nodo2)
            {
                nrig++;
                riga(estremi, "   {0}, {1}, {2}, RIGID, 0, NO, 0.5, 0.5, ", nrig, numnodo[nodo1], numnodo[nodo2]);
            }

            // Only piers carry a rotation, AnglM in degrees, as in XMLEx; for a vertical member
            // Midas measures it from the global X axis to the local z axis, the L side.
            foreach (var a in aste)
            {
                asta(a.mat, sezione(a.sezione, a.h, a.b), a.nodo1, a.nodo2, a.angolo);
                rigido(a.sx, a.nodo1);
                rigido(a.nodo2, a.dx);
            }

            // All links share one material and one section, as XMLEx writes them.
            foreach (var l in links)
                asta(matlink, sezione("Elastic_Rigid_Link", Variables.Elas_H, Variables.Elas_B), l.nodo1, l.nodo2, 0);

            riga(mgt, "*SECTION    ; Section");
            riga(mgt, "; iSEC, TYPE, SNAME, OFFSET, iCENT, iREF, iHORZ, HUSER, iVERT, VUSER, bSD, bWE, SHAPE, 2, D1, D2, D3, D4, D5, D6, D7, D8, D9, D10");
            mgt.Append(sezioni);
            riga(mgt, "");

            riga(mgt, "*ELEMENT    ; Elements");
            riga(mgt, "; iEL, TYPE, iMAT, iPRO, iN1, iN2, ANGLE, iSUB");
            mgt.Append(elementi);
            riga(mgt, "");                                                                    //fine elementi

            /***********  VINCOLI  *********/

            riga(mgt, "*CONSTRAINT    ; Supports");
            riga(mgt, "; NODE_LIST, CONST(Dx,Dy,Dz,Rx,Ry,Rz), GROUP");
            mgt.Append(vincoli);
            riga(mgt, "");

            riga(mgt, "*ELASTICLINK    ; Elastic Link");
            riga(mgt, "; iLINK, iNODE1, iNODE2, LINK, ANGLE, bSHEAR, DRy, DRz, GROUP");
            mgt.Append(estremi);
            riga(mgt, "");

            // Each diaphragm ties its slaves to the master in the XY plane (Dx, Dy, Rz), like
            // XMLEx's Rigid_Diaphragm. A slave equal to the master or listed twice adds nothing
            // and is left out, and a diaphragm with no slave left is not written.
            riga(mgt, "*RIGIDLINK    ; Rigid Link");
            riga(mgt, "; M-NODE, DOF, S-NODE LIST, GROUP");
            foreach (var diaf in diaframmi)
            {
                int master = numnodo[diaf.master];
                List<int> slave = new List<int>();
                foreach (string sl in diaf.slave)
                {
                    int ns = numnodo[sl];
                    if (ns != master && !slave.Contains(ns))
                        slave.Add(ns);
                }
                if (slave.Count > 0)
                    riga(mgt, "   {0}, 110001, {1}, ", master, string.Join(" ", slave));
            }
            riga(mgt, "");                                                                    //fine vincoli

            /***********  CARICHI  *********/

            // One static case holds all nodal loads, the Permanent Load category of XMLEx.
            riga(mgt, "*STLDCASE    ; Static Load Cases");
            riga(mgt, "; LCNAME, LCTYPE, DESC");
            riga(mgt, "   Permanent, D, Permanent Load");
            riga(mgt, "");
            riga(mgt, "*USE-STLD, Permanent");
            riga(mgt, "");
            riga(mgt, "*CONLOAD    ; Nodal Loads");
            riga(mgt, "; NODE_LIST, FX, FY, FZ, MX, MY, MZ, GROUP");
            mgt.Append(carichi);
            riga(mgt, "");

            riga(mgt, "*ENDDATA");

            // UTF-8 without a byte order mark, as XMLEx writes.
            File.WriteAllText(file, mgt.ToString(), new UTF8Encoding(false));
        }
    }
}
