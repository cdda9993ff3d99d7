/*
 * Holds a FloorLoad's Livello, direction and percentage, G1, G2 and Q values each with a Psi
 * factor, and a Constraint flag. It also keeps a point outline and a list of FloorLoadPar entries.
 */
using devDept.Geometry;
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class FloorLoad
    {
        public string Name { get; set; }
        public string Livello { get; set; }
        public double Dir { get; set; }
        public double Perc_dir { get; set; }
        public double G1 { get; set; }
        public double PsiG1 { get; set; }
        public double G2 { get; set; }
        public double PsiG2 { get; set; }
        public double Q { get; set; }
        public double PsiQ { get; set; }
        public bool Constraint { get; set; }
        /// <summary>
        /// Uses devDept.Geometry Point2D, unlike the WPF points in the other types; both lists
        /// start empty.
        /// </summary>
        public List<Point2D> List_node = new List<Point2D>();
        public List<FloorLoadPar> ListParFloar = new List<FloorLoadPar>();
    }
}
