// Stand-in for the devDept Eyeshot entities, which cannot be had here. Each entity keeps its
// points and moves them for real; nothing is drawn. See README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType { byEntity }

    public enum textureMappingType { Box, Planar }

    public abstract class Entity
    {
        internal readonly List<Point3D> Vertices = new List<Point3D>();

        protected Entity(IEnumerable<Point2D> points)
        {
            foreach (Point2D p in points)
                Vertices.Add(new Point3D(p.X, p.Y, p is Point3D ? ((Point3D)p).Z : 0));
        }

        public Color Color { get; set; }
        public colorMethodType ColorMethod { get; set; }
        public colorMethodType LineWeightMethod { get; set; }
        public float LineWeight { get; set; }
        public object EntityData { get; set; }
        public string LayerName { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }
        public bool Visible { get; set; } = true;

        // A closed outline also joins its last point to its first.
        internal virtual bool Closed
        {
            get { return false; }
        }

        public void Translate(double dx, double dy, double dz)
        {
            foreach (Point3D p in Vertices)
            {
                p.X += dx;
                p.Y += dy;
                p.Z += dz;
            }
        }

        public void Scale(Point3D fixedPoint, double factor)
        {
            foreach (Point3D p in Vertices)
            {
                p.X = fixedPoint.X + (p.X - fixedPoint.X) * factor;
                p.Y = fixedPoint.Y + (p.Y - fixedPoint.Y) * factor;
                p.Z = fixedPoint.Z + (p.Z - fixedPoint.Z) * factor;
            }
        }

        internal void RotateAroundX(double angleInRadians)
        {
            double c = Math.Cos(angleInRadians), s = Math.Sin(angleInRadians);
            foreach (Point3D p in Vertices)
            {
                double y = p.Y;
                p.Y = y * c - p.Z * s;
                p.Z = y * s + p.Z * c;
            }
        }
    }

    public class Line : Entity
    {
        public Line(Point3D start, Point3D end) : base(new[] { start, end })
        {
        }
    }

    public class LinearPath : Entity
    {
        public LinearPath(Point3D[] points) : base(points)
        {
        }
    }

    public class Region : Entity
    {
        private Region(IEnumerable<Point2D> outline) : base(outline)
        {
        }

        internal override bool Closed
        {
            get { return true; }
        }

        public static Region CreatePolygon(Point2D[] points)
        {
            return new Region(points);
        }

        public static Region CreatePolygon(Point3D[] points)
        {
            return new Region(points);
        }

        // The circle's outline is kept as a polygon of 36 sides.
        public static Region CreateCircle(double x, double y, double radius)
        {
            var outline = new Point2D[36];
            for (int i = 0; i < outline.Length; i++)
            {
                double a = 2 * Math.PI * i / outline.Length;
                outline[i] = new Point2D(x + radius * Math.Cos(a), y + radius * Math.Sin(a));
            }
            return new Region(outline);
        }

        /// <summary>
        /// This only copies the outline points into a Mesh with no faces, unlike Eyeshot, which
        /// triangulates the region.
        /// </summary>
        public Mesh ConvertToMesh()
        {
            return new Mesh(Vertices);
        }

        // The outline is copied up by amount along Z: the solid keeps both faces' points.
        public Solid ExtrudeAsSolid(double amount, double tolerance)
        {
            var points = new List<Point3D>(Vertices);
            foreach (Point3D p in Vertices)
                points.Add(new Point3D(p.X, p.Y, p.Z + amount));
            return new Solid(points);
        }
    }

    public class Solid : Entity
    {
        // Solids taken away from this one by Difference.
        internal readonly List<Solid> Voids = new List<Solid>();

        internal Solid(IEnumerable<Point2D> points) : base(points)
        {
        }

        /// <summary>
        /// Difference computes no geometry here: the result keeps the points of a and lists a's
        /// voids plus b, unlike Eyeshot, which subtracts the volume of b and returns the resulting
        /// solids.
        /// </summary>
        public static Solid[] Difference(Solid a, Solid b)
        {
            var result = new Solid(a.Vertices);
            result.Voids.AddRange(a.Voids);
            result.Voids.Add(b);
            return new[] { result };
        }

        public Mesh ConvertToMesh(bool weld)
        {
            return new Mesh(Vertices);
        }
    }

    public class Mesh : Entity
    {
        internal Mesh(IEnumerable<Point2D> vertices) : base(vertices)
        {
        }

        public string MaterialName { get; private set; }

        public static Mesh CreateBox(double width, double depth, double height)
        {
            var corners = new List<Point2D>();
            foreach (double z in new[] { 0, height })
            {
                corners.Add(new Point3D(0, 0, z));
                corners.Add(new Point3D(width, 0, z));
                corners.Add(new Point3D(width, depth, z));
                corners.Add(new Point3D(0, depth, z));
            }
            return new Mesh(corners);
        }

        /// <summary>
        /// Only the name is kept here and the mapping type and scales are ignored, unlike Eyeshot,
        /// which also maps the material's texture onto the mesh.
        /// </summary>
        public void ApplyMaterial(string materialName, textureMappingType mappingType, double scaleU, double scaleV)
        {
            MaterialName = materialName;
        }
    }
}
