/*
 * Describes one Fasce element: NameP and NameF, two end points with offsets, a material name, H
 * and B values, the two node names, a Livelli and three flags.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Fasce
    {
        public string NameP { get; set; }
        public string NameF { get; set; }
        /// <summary>
        /// WPF Point3D is a struct, so these properties return copies; to change one coordinate,
        /// assign a whole new Point3D.
        /// </summary>
        public System.Windows.Media.Media3D.Point3D Nodo1F { get; set; }
        public System.Windows.Media.Media3D.Point3D Nodo2F { get; set; }
        public System.Windows.Media.Media3D.Point3D offset1 { get; set; }
        public System.Windows.Media.Media3D.Point3D offset2 { get; set; }
        public string Material { get; set; }
        public double H { get; set; }
        public double B { get; set; }
        public string NameNodo1 { get; set; }
        public string NameNodo2 { get; set; }
        /// <summary>
        /// Holds a reference, so every element sharing this Livelli sees any change to its Altezza
        /// or Quota.
        /// </summary>
        public Livelli Livelli { get; set; }
        public bool sup { get; set; }
        public bool Link { get; set; }
        public bool RigidBeam { get; set; }
    }
}
