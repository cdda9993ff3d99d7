/*
 * Holds a Mat_cls material's Name, Fm, Ft, E, Strain, Dens, ID and FC. A copy constructor
 * duplicates an existing instance, and an empty constructor serves object initializers.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Mat_cls
    {
        public string Name { get; set; }
        public double Fm { get; set; }
        public double Ft { get; set; }
        public double E { get; set; }
        public double Strain { get; set; }
        public double Dens { get; set; }
        public int ID { get; set; }
        public double FC { get; set; }

        /// <summary>
        /// Copies all eight values. Each is a number or an immutable string, so editing the copy
        /// leaves prevMat unchanged; a null prevMat throws.
        /// </summary>
        public Mat_cls(Mat_cls prevMat)
        {
            Name = prevMat.Name;
            Fm = prevMat.Fm;
            Ft = prevMat.Ft;
            E = prevMat.E;
            Strain = prevMat.Strain;
            Dens = prevMat.Dens;
            ID = prevMat.ID;
            FC = prevMat.FC;
        }

        /// <summary>
        /// Required because declaring the copy constructor removes the implicit default one.
        /// </summary>
        public Mat_cls()
        {
        }
    }
}
