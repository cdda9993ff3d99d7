/*
 * Mutable record tied to a wall through NameP. Test_bordo.assegnocarico scans listamaschi_M for
 * entries whose NameP equals a wall's Name, scores each by how far its Nodo2M lies from the load
 * position, and loads the node named NameNodo_sup_M in listanodi_M.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Maschi_M
    {
        public String NameP { get; set; }

        public String NameM { get; set; }

        public Point3D Nodo_inf_M { get; set; }

        public Point3D Nodo_sup_M { get; set; }

        public Point3D Nodo1M { get; set; }

        public Point3D Nodo2M { get; set; }

        public Livelli Livelli { get; set; }

        public double L { get; set; }

        public double B { get; set; }

        public String NameNodo_inf_M { get; set; }

        public String NameNodo_sup_M { get; set; }

        public String NameNodo1_M { get; set; }

        public String NameNodo2_M { get; set; }

        public int ID_mat { get; set; }

        public double AnglM { get; set; }

        public int ID_elem_cern { get; set; }

        /// <summary>
        /// A public field; each instance starts with its own empty list.
        /// </summary>
        public List<Point3D> int_nodo_sup = new List<Point3D>();

    }
}
