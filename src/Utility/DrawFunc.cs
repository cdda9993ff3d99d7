using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente.Utility
{
    class DrawFunc
    {
        /// <summary>
        /// Squared distance avoids a square root, so compare it with a squared snap radius.
        /// Example: (3,4) to (0,0) gives 25.
        /// </summary>
        public static double FindDistanceToPointSquared(Point mouse_pt, Point point)
        {
            //serve per le funzioni snap, confronta la posizione del mouse con eventuali punti del telaio
            double dx = 0;
            double dy = 0;
            dx = mouse_pt.X - point.X;
            dy = mouse_pt.Y - point.Y;
            return dx * dx + dy * dy;

        }
    }
}
