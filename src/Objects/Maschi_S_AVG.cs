/*
 * Has Maschi's members up to AnglM but lacks InterNode, InterPier, Node1 and Node2, so copying a
 * Maschi into this type drops those. The two types share no base, so each property is copied by
 * hand.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Maschi_S_AVG
    {
        public string NameP { get; set; }
        public string NameM { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo1M { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo2M { get; set; }
        public System.Windows.Media.Media3D.Point3D offset1 { get; set; }
        public System.Windows.Media.Media3D.Point3D offset2 { get; set; }
        public Livelli Livelli { get; set; }
        public double L { get; set; }
        public double B { get; set; }
        public string NameNodo1 { get; set; }
        public string NameNodo2 { get; set; }
        public string Material { get; set; }
        public double AnglM { get; set; }
    }
}
