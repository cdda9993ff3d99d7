/*
 * Holds a Mat_mur material's Name, Fm, Ft, E, Poiss, Strain, Dens, Tau, FormTagl, ID and FC.
 * Instances are built empty and filled, or duplicated through the copy constructor.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Mat_mur
    {
        public string Name { get; set; }
        public double Fm { get; set; }
        public double Ft { get; set; }
        public double E { get; set; }
        public double Poiss { get; set; }
        public double Strain { get; set; }
        public double Dens { get; set; }
        public double Tau { get; set; }
        public string FormTagl { get; set; }
        public int ID { get; set; }
        public double FC { get; set; }

        /// <summary>
        /// Copies all eleven properties, including the FormTagl string. Strings are immutable, so
        /// the copy shares no state that an edit could change; a null prevMat throws
        /// NullReferenceException.
        /// </summary>
        public Mat_mur(Mat_mur prevMat)
        {
            Name = prevMat.Name;
            Fm = prevMat.Fm;
            Ft = prevMat.Ft;
            E = prevMat.E;
            Poiss = prevMat.Poiss;
            Strain = prevMat.Strain;
            Dens = prevMat.Dens;
            Tau = prevMat.Tau;
            FormTagl = prevMat.FormTagl;
            ID = prevMat.ID;
            FC = prevMat.FC;
        }

        /// <summary>
        /// Restores the parameterless constructor that the copy constructor would otherwise
        /// suppress.
        /// </summary>
        public Mat_mur()
        {
        }

    }
}
