/*
 * Plain mutable record with no logic: four 3D points with the names of four nodes, a material held
 * both as text and as a numeric id, level data, two flags and numeric values, with nothing keeping
 * the points and their names consistent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Fasce_M
    {
        public String NameP { get; set; }

        public String NameF { get; set; }

        public Point3D Nodo_sx_M { get; set; }

        public Point3D Nodo_dx_M { get; set; }

        public Point3D Nodo1F_M { get; set; }

        public Point3D Nodo2F_M { get; set; }

        public String Material { get; set; }

        public int ID_mat { get; set; }

        public double H { get; set; }

        public double B { get; set; }

        public String NameNodo1 { get; set; }

        public String NameNodo2 { get; set; }

        public String NameNodo_sx { get; set; }

        public String NameNodo_dx { get; set; }

        public Livelli Livelli { get; set; }

        public bool sup { get; set; }

        public bool Link { get; set; }

        public double inthinge { get; set; }

        public int ID_elem_cern { get; set; }

        /// <summary>
        /// A public field, not a property; every new instance starts with its own empty list.
        /// </summary>
        public List<Point3D> int_fascia_sup = new List<Point3D>();


    }
}
