/*
 * Holds six of Pareti's properties under the same names and types: S, H, MatPar, ID_Mat, Cord and
 * SezCord.
 */
namespace Telaio_equivalente.Objects
{
    public class Pareti_modificate
    {
        public double S { get; set; }
        public double H { get; set; }
        public string MatPar { get; set; }
        public int ID_Mat { get; set; }
        public bool Cord { get; set; }
        public string SezCord { get; set; }
    }
}
