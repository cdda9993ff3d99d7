/*
 * Describes a Maschi element: NameP and NameM, 3D end points and offsets, a shared Livelli
 * reference, L and B values, node names, material and AnglM. It also holds 2D end points and lists
 * of intermediate nodes and piers.
 */
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Maschi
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
        /// <summary>
        /// No initializer, so InterNode and InterPier are null until assigned; check them before
        /// iterating.
        /// </summary>
        public List<System.Windows.Point> InterNode { get; set; }
        public List<string> InterPier { get; set; }
        /// <summary>
        /// 2D WPF points kept apart from Nodo1M and Nodo2M; nothing here keeps the two pairs in
        /// step.
        /// </summary>
        public System.Windows.Point Node1 { get; set; }
        public System.Windows.Point Node2 { get; set; }
    }
}
