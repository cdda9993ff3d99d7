/*
 * Pairs IPar and IFin indices with a WPF Polyline.
 */
namespace Telaio_equivalente.Objects
{
    public class InfoFin
    {
        public int IPar { get; set; }
        public int IFin { get; set; }
        /// <summary>
        /// The Polyline is created together with the object, so it is tied to the dispatcher of the
        /// constructing thread.
        /// </summary>
        public System.Windows.Shapes.Polyline List_node_Fin = new System.Windows.Shapes.Polyline();
    }
}
