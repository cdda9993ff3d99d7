// Stand-in for the devDept Eyeshot viewport control, which cannot be had here. It keeps the
// entities, layers, materials and view settings it is given, runs work units and selects
// entities with a window or a fence drawn by the mouse; it draws nothing. See README.md.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public enum actionType { None, SelectWindowUncovered, SelectFenceUncovered }

    public enum viewType { Top, Home, Isometric, Dimetric, Trimetric }

    public class Layer
    {
        public Layer(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; }
        public Color Color { get; set; }
        public float LineWeight { get; set; }
    }

    public class Material
    {
        public Material(string name, Bitmap texture)
        {
            Name = name;
            Texture = texture;
        }

        public string Name { get; }
        public Bitmap Texture { get; }
        public Color Diffuse { get; set; }
    }

    public class EntityList : List<Entity>
    {
        public void Add(Entity entity, Color color)
        {
            entity.Color = color;
            Add(entity);
        }

        // Nothing is drawn, so there is nothing to regenerate.
        public void Regen()
        {
        }
    }

    public class LayerKeyedCollection : Collection<Layer>
    {
        // Adds the layer unless one of that name is there already.
        public bool TryAdd(Layer layer)
        {
            foreach (Layer l in this)
                if (l.Name == layer.Name) return false;
            Add(layer);
            return true;
        }
    }

    public class MaterialKeyedCollection : Collection<Material>
    {
    }

    public class Grid
    {
        public bool Visible { get; set; }
    }

    public class OriginSymbol
    {
        public bool Visible { get; set; }
    }

    public class ViewCubeIcon
    {
        public bool Visible { get; set; }
    }

    public class RenderedSettings
    {
        public bool ShowEdges { get; set; }
    }

    public class RotateSettings
    {
        public bool Enabled { get; set; }
    }

    public abstract class WorkUnit
    {
        internal bool Done;

        protected internal abstract void DoWork();
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        public WorkCompletedEventArgs(WorkUnit workUnit)
        {
            WorkUnit = workUnit;
        }

        public WorkUnit WorkUnit { get; }
    }

    public class Model : Control
    {
        // The plan is seen from the top at a fixed scale, its origin at the control's lower left.
        private const double PixelsPerUnit = 50;

        private readonly Grid grid = new Grid();
        private readonly OriginSymbol originSymbol = new OriginSymbol();
        private readonly ViewCubeIcon viewCubeIcon = new ViewCubeIcon();
        private System.Windows.Point? selectionStart;

        public delegate void WorkCompletedEventHandler(object sender, WorkCompletedEventArgs e);

        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

        public class SelectionChangedEventArgs : EventArgs
        {
        }

        public event WorkCompletedEventHandler WorkCompleted;

        public event SelectionChangedEventHandler SelectionChanged;

        public Model()
        {
            Layers.Add(new Layer("Default", Color.Black));
        }

        public EntityList Entities { get; } = new EntityList();
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();
        public MaterialKeyedCollection Materials { get; } = new MaterialKeyedCollection();
        public actionType ActionMode { get; set; }
        public Camera Camera { get; } = new Camera();
        public RenderedSettings Rendered { get; } = new RenderedSettings();
        public RotateSettings Rotate { get; } = new RotateSettings();

        public Grid GetGrid()
        {
            return grid;
        }

        public OriginSymbol GetOriginSymbol()
        {
            return originSymbol;
        }

        public ViewCubeIcon GetViewCubeIcon()
        {
            return viewCubeIcon;
        }

        /// <summary>
        /// Any serial is accepted and nothing is checked here, unlike Eyeshot, where Unlock
        /// validates the licence serial.
        /// </summary>
        public void Unlock(string serial)
        {
        }

        /// <summary>
        /// In this stub the view stays as it is and Camera keeps its values, whereas Eyeshot's
        /// SetView turns the camera to the named view.
        /// </summary>
        public void SetView(viewType type)
        {
        }

        public void SetView(viewType type, bool zoomFit)
        {
        }

        public void SetView(viewType type, bool zoomFit, bool animate)
        {
        }

        /// <summary>
        /// Nothing moves here, unlike Eyeshot, which moves the camera so that all entities fill the
        /// viewport.
        /// </summary>
        public void ZoomFit()
        {
        }

        public void Invalidate()
        {
        }

        public void Clear()
        {
            Entities.Clear();
        }

        /// <summary>
        /// The unit runs on the calling thread and WorkCompleted is raised before this returns,
        /// unlike Eyeshot, which runs it in the background and reports it later.
        /// </summary>
        public void StartWork(WorkUnit workUnit)
        {
            DoWork(workUnit);
        }

        // A work unit runs once; WorkCompleted then reports it.
        public void DoWork(WorkUnit workUnit)
        {
            if (workUnit.Done) return;
            workUnit.Done = true;
            workUnit.DoWork();
            WorkCompleted?.Invoke(this, new WorkCompletedEventArgs(workUnit));
        }

        // The point of the plan (z = 0) under a position on the control.
        public Point3D ScreenToPlane(System.Windows.Point location)
        {
            return new Point3D(location.X / PixelsPerUnit, (ActualHeight - location.Y) / PixelsPerUnit, 0);
        }

        // A transparent surface, so that the control receives the mouse over all its area.
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new Rect(RenderSize));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (ActionMode == actionType.SelectWindowUncovered || ActionMode == actionType.SelectFenceUncovered)
                selectionStart = e.GetPosition(this);
        }

        // A window selects the entities wholly inside it, a fence those its line crosses.
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (selectionStart == null) return;
            Point3D a = ScreenToPlane(selectionStart.Value), b = ScreenToPlane(e.GetPosition(this));
            bool window = ActionMode == actionType.SelectWindowUncovered;
            selectionStart = null;
            bool changed = false;
            foreach (Entity entity in Entities)
            {
                bool hit = entity.Selectable && entity.Visible && (window ? Inside(entity, a, b) : Crosses(entity, a, b));
                if (hit != entity.Selected)
                {
                    entity.Selected = hit;
                    changed = true;
                }
            }
            if (changed)
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        private static bool Inside(Entity entity, Point3D a, Point3D b)
        {
            foreach (Point3D p in entity.Vertices)
                if (p.X < Math.Min(a.X, b.X) || p.X > Math.Max(a.X, b.X) || p.Y < Math.Min(a.Y, b.Y) || p.Y > Math.Max(a.Y, b.Y))
                    return false;
            return entity.Vertices.Count > 0;
        }

        private static bool Crosses(Entity entity, Point3D a, Point3D b)
        {
            List<Point3D> v = entity.Vertices;
            int edges = entity.Closed ? v.Count : v.Count - 1;
            for (int i = 0; i < edges; i++)
            {
                Point3D c = v[i], d = v[(i + 1) % v.Count];
                if (Side(a, b, c) * Side(a, b, d) <= 0 && Side(c, d, a) * Side(c, d, b) <= 0)
                    return true;
            }
            return false;
        }

        // Which side of the line p-q the point r lies on: -1, 0 or 1.
        private static int Side(Point3D p, Point3D q, Point3D r)
        {
            return Math.Sign((q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X));
        }
    }
}
