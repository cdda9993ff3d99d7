/*
 * Named link between two 3D points, each paired with a node name; the type only stores values.
 */
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Link_M_AVG
    {
        public string NameL { get; set; }

        public Point3D Nodo_1 { get; set; }

        public Point3D Nodo_2 { get; set; }

        public string NameNodo_1 { get; set; }

        public string NameNodo_2 { get; set; }



    }

}
