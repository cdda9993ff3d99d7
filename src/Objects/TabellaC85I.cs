/*
 * Groups five doubles, fm, t, E, w and FC, as settable properties.
 */
namespace Telaio_equivalente.Objects
{
    public class TabellaC85I
    {
        public double fm { get; set; }
        public double t { get; set; }
        public double E { get; set; }
        public double w { get; set; }
        public double FC { get; set; }
    }
}
