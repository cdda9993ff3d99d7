/*
 * Records a Comando together with a Pareti reference, a posfin index and nine elemfin values.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class UndoRedo
    {
        public string Comando { get; set; }
        public Pareti Pareti { get; set; }
        public int posfin { get; set; }
        /// <summary>
        /// Nine values long, the same as one row of Pareti.finestre.
        /// </summary>
        public double[] elemfin = new double[9];
    }
}
