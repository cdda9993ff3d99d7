/*
 * Describes a Pareti entry: name and IDs, 2D end points, S and H, a fixed table of finestre rows,
 * Livello, material, Cord settings, anglP, an OpeningList and facade assignment.
 */
using System.Collections.Generic;
using System.Windows;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Pareti
    {
        public string Name { get; set; }
        public int ID { get; set; }
        public Point Nodo1 { get; set; }
        public Point Nodo2 { get; set; }
        public double S { get; set; }
        public double H { get; set; }
        /// <summary>
        /// Fixed at 20 rows of 9 values. n_finestre is stored separately and nothing here bounds
        /// it, so an index of 20 or more throws IndexOutOfRangeException.
        /// </summary>
        public double[,] finestre = new double[20, 9];
        public int n_finestre { get; set; }
        public string Viewfinestre { get; set; }
        public string Livello { get; set; }
        public string MatPar { get; set; }
        public int ID_Mat { get; set; }
        public bool Cord { get; set; }
        public string SezCord { get; set; }

        public double anglP { get; set; }

        /// <summary>
        /// No initializer, so OpeningList is null until assigned.
        /// </summary>
        public List<Openings> OpeningList { get; set; }

        public bool FacadeAssign { get; set; }

        public int IDfacade { get; set; }
    }
}
