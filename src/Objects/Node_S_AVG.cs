/*
 * Same members as Node in its own type. Its NameFL list starts empty rather than null.
 */
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Node_S_AVG
    {
        public string NomeNodo { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo { get; set; }
        public double Fz { get; set; }
        public bool Constraint { get; set; }
        public List<string> NameFL = new List<string>();
        public bool Restreint { get; set; }
    }
}
