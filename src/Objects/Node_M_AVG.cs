/*
 * Named node whose Fz accumulates floor-load pieces in assegnocarico; NameFL gathers, once each,
 * the floors with Constraint set, which also sets Constraint.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Node_M_AVG
    {
        public string NomeNodo { get; set; }

        public Point3D Nodo { get; set; }

        public double Fz { get; set; }

        public bool Constraint { get; set; } = false;

        public bool Restreint { get; set; } = false;

        public List<string> NameFL = new List<string>();


    }
}
