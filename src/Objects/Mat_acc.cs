/*
 * Holds a Mat_acc material's Name, Fy, E, Dens, ID and FC. It has a copy constructor and an empty
 * one.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Mat_acc
    {
        public string Name { get; set; }
        public double Fy { get; set; }
        public double E { get; set; }
        public double Dens { get; set; }
        public int ID { get; set; }
        public double FC { get; set; }

        /// <summary>
        /// Copies all six values. None of them is mutable, so the copy is fully independent; a null
        /// prevMat throws NullReferenceException.
        /// </summary>
        public Mat_acc(Mat_acc prevMat)
        {
            Name = prevMat.Name;
            Fy = prevMat.Fy;
            E = prevMat.E;
            Dens = prevMat.Dens;
            ID = prevMat.ID;
            FC = prevMat.FC;
        }

        /// <summary>
        /// Kept because the copy constructor removes the implicit parameterless one.
        /// </summary>
        public Mat_acc()
        {
        }
    }
}
