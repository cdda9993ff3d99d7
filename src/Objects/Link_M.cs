/*
 * Names a link and stores its two end points as WPF Point3D values, together with the names of
 * those two nodes.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Link_M
    {
        public string NameL { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo_1 { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo_2 { get; set; }
        public string NameNodo_1 { get; set; }
        public string NameNodo_2 { get; set; }
    }
}
