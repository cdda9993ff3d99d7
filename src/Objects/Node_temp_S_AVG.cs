/*
 * Same three members as Node_temp in a separate, unrelated type.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Node_temp_S_AVG
    {
        public System.Windows.Media.Media3D.Point3D Nodo { get; set; }
        public double Fz { get; set; }
        public System.Windows.Media.Media3D.Point3D offset { get; set; }
    }
}
