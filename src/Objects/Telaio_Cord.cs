/*
 * Describes a Telaio_Cord element by NameP, NameC and NameCSection, with two WPF Point3D ends,
 * their offsets and the names of its two nodes.
 */
using System.Windows.Media.Media3D;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Telaio_Cord
    {
        public string NameP { get; set; }
        public string NameC { get; set; }
        public string NameCSection { get; set; }
        public Point3D Nodo1C { get; set; }
        public Point3D Nodo2C { get; set; }
        public Point3D offset1 { get; set; }
        public Point3D offset2 { get; set; }
        public string NameNodo1 { get; set; }
        public string NameNodo2 { get; set; }
    }
}
