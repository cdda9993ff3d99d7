/*
 * Pairs a 2D WPF point, interzezione, with a Livello name.
 */
using System.Windows;

namespace Telaio_equivalente.Objects
{
    public class Snap_int
    {
        public Point interzezione { get; set; }
        public string Livello { get; set; }
    }
}
