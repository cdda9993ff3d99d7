/*
 * Same members as ElasticLink but a separate type, so moving values between them means copying
 * each property.
 */
using System.Windows.Media.Media3D;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class ElasticLink_S_AVG
    {
        public string Name { get; set; }
        public string NameNode1 { get; set; }
        public string NameNode2 { get; set; }
        public Point3D Node1 { get; set; }
        public Point3D Node2 { get; set; }
        public Livelli Livelli { get; set; }
    }
}
