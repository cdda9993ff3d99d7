/*
 * Ties NameP to a FloorLoad name in NameFL, with two Delta values, Lmax, Peso, qZ and its own
 * Constraint flag.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class FloorLoadPar
    {
        public string NameP { get; set; }
        public string NameFL { get; set; }
        public double Delta1 { get; set; }
        public double Delta2 { get; set; }
        public double Lmax { get; set; }
        public double Peso { get; set; }
        public double qZ { get; set; }
        public bool Constraint { get; set; }
    }
}
