/*
 * Stores a Livelli Name with its Altezza and Quota values.
 */
namespace Telaio_equivalente.Objects
{
    public class Livelli
    {
        public string Name { get; set; }
        public double Altezza { get; set; }
        public double Quota { get; set; }
    }
}
