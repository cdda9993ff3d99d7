using System.Collections.Generic;
using System.Linq;
using Telaio_equivalente.Objects;

namespace Telaio_equivalente.Export
{
    /// <summary>
    /// Writes the Midas AVG equivalent-frame model (the _M_AVG lists) as one Midas Gen text input
    /// file (MGT), block for block as MGT writes the _M lists.
    /// </summary>
    class MGT_AVG
    {
        /// <summary>
        /// Creates the file at projectPath with "_M_AVG.mgt" appended, replacing a file of that
        /// name. The lists must be as crea_nodi_M_AVG, assegnocarico and Checknodi_M_AVG leave
        /// them: every node name held by a written element must be in listanodi_M_AVG, and every
        /// NameCSection must be the Name of an item in listcord, otherwise the lookup throws.
        /// </summary>
        public void mgtexp_AVG(string projectPath)
        {
            // Test_bordo builds listaconstraints_M from the _M nodes only, whose names do not
            // follow the _M_AVG numbering, so the diaphragms are gathered here from the
            // Constraint and NameFL that assegnocarico sets on the _M_AVG nodes. Floors that share
            // a node form one diaphragm, whose master is its first node in list order.
            List<Constraints_M> diaframmi = new List<Constraints_M>();
            foreach (Node_M_AVG nodo in MainWindow.listanodi_M_AVG)
            {
                if (!nodo.Constraint)
                    continue;
                Constraints_M diaf = null;
                foreach (Constraints_M altro in diaframmi.ToList())
                {
                    if (!altro.NameFL.Intersect(nodo.NameFL).Any())
                        continue;
                    if (diaf == null)
                    {
                        diaf = altro;
                        continue;
                    }
                    // The node joins two diaphragms, so the later one is merged into the first.
                    diaf.List_node_slave.Add(altro.Nodo_master);
                    diaf.List_node_slave.AddRange(altro.List_node_slave);
                    diaf.NameFL.AddRange(altro.NameFL);
                    diaframmi.Remove(altro);
                }
                if (diaf == null)
                {
                    diaf = new Constraints_M();
                    diaf.Nodo_master = nodo.NomeNodo;
                    diaframmi.Add(diaf);
                }
                else
                {
                    diaf.List_node_slave.Add(nodo.NomeNodo);
                }
                diaf.NameFL.AddRange(nodo.NameFL);
            }

            // The same elements as in MGT, from the _M_AVG lists.
            var aste = MainWindow.listamaschi_M_AVG.Select(m => (m.NameM, m.ID_mat, m.L, m.B, m.NameNodo1_M, m.NameNodo2_M, m.AnglM, m.NameNodo_inf_M, m.NameNodo_sup_M))
                .Concat(MainWindow.listafasce_M_AVG.Where(f => f.H >= Variables.Hmin).Select(f => (f.NameF, f.ID_mat, f.H, f.B, f.NameNodo1, f.NameNodo2, 0.0, f.NameNodo_sx, f.NameNodo_dx)))
                .Concat(MainWindow.listacordoli_M_AVG.Select(c => (c.NameCSection, c.ID_mat, MGT.Sezione(c.NameCSection).Altezza, MGT.Sezione(c.NameCSection).Base, c.NameNodo1, c.NameNodo2, 0.0, c.NameNodo_sx, c.NameNodo_dx)));

            MGT.scrivi(projectPath + "_M_AVG.mgt",
                MainWindow.listanodi_M_AVG.Select(n => (n.NomeNodo, n.Nodo, n.Restreint, n.Fz)),
                aste,
                MainWindow.listalink_M_AVG.Select(l => (l.NameNodo_1, l.NameNodo_2)),
                diaframmi.Select(c => (c.Nodo_master, c.List_node_slave)));
        }
    }
}
