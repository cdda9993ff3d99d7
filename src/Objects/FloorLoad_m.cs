/*
 * Carries the same scalar properties as FloorLoad but neither its point list nor its FloorLoadPar
 * list, so copying a FloorLoad into it keeps only these values.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class FloorLoad_m
    {
        public string Name { get; set; }
        public string Livello { get; set; }
        public double Dir { get; set; }
        public double Perc_dir { get; set; }
        public double G1 { get; set; }
        public double PsiG1 { get; set; }
        public double G2 { get; set; }
        public double PsiG2 { get; set; }
        public double Q { get; set; }
        public double PsiQ { get; set; }
        public bool Constraint { get; set; }
    }
}
