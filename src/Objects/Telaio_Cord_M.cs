/*
 * Mutable record with four 3D points and their four node names, an owner name in NameP, a section
 * name and a material id; it stores values and checks nothing.
 */
using System;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Telaio_Cord_M
    {
        public String NameP { get; set; }

        public String NameC { get; set; }

        public String NameCSection { get; set; }

        public int ID_mat { get; set; }

        public Point3D NodoC_sx_M { get; set; }

        public Point3D NodoC_dx_M { get; set; }

        public Point3D Nodo1C_M { get; set; }

        public Point3D Nodo2C_M { get; set; }

        public String NameNodo1 { get; set; }

        public String NameNodo2 { get; set; }

        public String NameNodo_sx { get; set; }

        public String NameNodo_dx { get; set; }

    }
}
