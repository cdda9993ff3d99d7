// Stand-in for the devDept Eyeshot geometry types, which cannot be had here: plain points that
// keep their coordinates. See README.md.
namespace devDept.Geometry
{
    public class Point2D
    {
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class Point3D : Point2D
    {
        public Point3D() : this(0, 0, 0)
        {
        }

        public Point3D(double x, double y) : this(x, y, 0)
        {
        }

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public double Z { get; set; }
    }
}

namespace devDept.Graphics
{
    using devDept.Geometry;

    // Stand-in for the viewport camera: it keeps its values and moves nothing.
    public class Camera
    {
        public Point3D Target { get; set; }
        public double ZoomFactor { get; set; }
    }
}

namespace devDept.Serialization
{
    using devDept.Graphics;

    // Stand-in for the serializer of a viewport file: it holds no camera.
    public class FileSerializer
    {
        public FileBody FileBody { get; } = new FileBody();
    }

    public class FileBody
    {
        public Camera Camera
        {
            get { return null; }
        }
    }
}
