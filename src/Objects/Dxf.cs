/*
 * Collects WPF Line shapes under one Livello in a list that starts empty; each line stays bound to
 * the thread that created it.
 */
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Dxf
    {
        public string Livello { get; set; }
        public List<System.Windows.Shapes.Line> ListLineDxf = new List<System.Windows.Shapes.Line>();
    }
}
