/*
 * Wraps a single material name string, Name_mat.
 */
namespace Telaio_equivalente.Objects
{
    public class Elementi_usati
    {
        public string Name_mat { get; set; }
    }
}
