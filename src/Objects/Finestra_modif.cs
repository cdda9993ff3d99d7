/*
 * Records Name_Par, two F values, two dx values and an integer pos, all as plain settable
 * properties.
 */
namespace Telaio_equivalente.Objects
{
    public class Finestra_modif
    {
        public string Name_Par { get; set; }
        public double F_inf { get; set; }
        public double F_sup { get; set; }
        public double dx1 { get; set; }
        public double dx2 { get; set; }
        public int pos { get; set; }
    }
}
