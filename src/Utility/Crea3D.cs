/*
 * Turns the program's static model data into Eyeshot entities for display: frame members become
 * lines, floor loads become translucent flat regions, and walls become textured solids with window
 * openings and an optional beam solid on top. There are two static entry points. crea3dNew draws
 * the frame only for the SeismoStruct AVG case, taking it from the Gv pier and node lists. crea3d
 * draws any of four software and frame-type pairs from lists held on MainWindow. Both read levels
 * and beam sections from Definizione_Parametri and clear model.Materials first so the count-based
 * material checks start at zero; they add entities without removing any and end by fitting,
 * regenerating and repainting the view.
 */
using System;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Region = devDept.Eyeshot.Entities.Region;

namespace Telaio_equivalente.Utility
{
    /// <summary>
    /// Holds only static drawing routines; it keeps no fields, and every input comes from the
    /// parameters or from static lists on other classes.
    /// </summary>
    class Crea3D
    {
        /// <summary>
        /// Adds frame, floor and wall entities to model as the three check flags select. trasp_par
        /// and trasp_sol are transparency percentages for walls and floors. software and typetel
        /// must equal the literal strings tested below exactly, so any other pair draws no frame
        /// here.
        /// </summary>
        public static void crea3dNew(Model model, bool checkparete, bool checksolaio, bool checktelaio, double trasp_par, double trasp_sol, string software, string typetel)
        {
            // Clamping to 0..100 keeps the alpha computed later within 0..255, the range
            // Color.FromArgb accepts; an unclamped 120 would give 255 * -20 / 100 = -51 and
            // FromArgb would throw.
            if (trasp_par > 100) { trasp_par = 100; }
            if (trasp_sol > 100) { trasp_sol = 100; }
            if (trasp_par < 0) { trasp_par = 0; }
            if (trasp_sol < 0) { trasp_sol = 0; }

            // The wall code tests Materials.Count == 0 and == 1 to store the brick and concrete
            // materials once per call, which depends on this Clear. Entities already in the model
            // are left in place and the new ones are added alongside them.
            model.Materials.Clear();
            //Telaio
            if (checktelaio & software == "SeismoStruct" & typetel == "Lagomarsino 2013 (AVG)")
            {
                int nP = 0, nN = 0, count2 = 0;
                nP = Gv.ListPiers.Count;
                nN = Gv.ListNodes.Count;

                // Each pier becomes one line between its two FEM nodes, shifted by the pier's
                // bottom and top offsets. Nodes are matched by Name with a linear scan, so the
                // work grows with piers times nodes.
                for (int i = 0; i < nP; i++)
                {
                    Piers p = Gv.ListPiers[i];
                    Point3D p1 = new Point3D();
                    Point3D p2 = new Point3D();
                    // count tallies name matches so the scan can stop once two have been found. If
                    // a name is not present, its point keeps the value given by new Point3D(), and
                    // the line is still drawn.
                    int count = 0;
                    for (int nn = 0; nn < nN; nn++)
                    {
                        Nodes nodi = Gv.ListNodes[nn];
                        // Both tests run on the same node, so a pier whose FEMNodeI and FEMNodeJ
                        // name one node reaches count 2 on that node and stops there.
                        if (nodi.Name == p.FEMNodeI)
                        {
                            // Example: a node at (100, 0, 300) with Offset_bot (0, 0, 20) gives p1
                            // = (100, 0, 320); p2 is built the same way from Offset_top.
                            p1.X = nodi.Coord.X + p.Offset_bot.X;
                            p1.Y = nodi.Coord.Y + p.Offset_bot.Y;
                            p1.Z = nodi.Coord.Z + p.Offset_bot.Z;
                            count++;
                        }
                        if (nodi.Name == p.FEMNodeJ)
                        {
                            p2.X = nodi.Coord.X + p.Offset_top.X;
                            p2.Y = nodi.Coord.Y + p.Offset_top.Y;
                            p2.Z = nodi.Coord.Z + p.Offset_top.Z;
                            count++;
                        }
                        if (count == 2) break;
                    }
                    Line l = new Line(p1, p2);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    // Setting the colour and weight methods to byEntity makes the black colour and
                    // weight 2 set here take effect instead of values from the layer.
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);
                }
            }


            //Solai
            if (checksolaio)
            {
                // One flat translucent region per floor load, placed at the elevation of its
                // level.
                foreach (Objects.FloorLoad f in MainWindow.listafloor)
                {
                    // The level is looked up by name without breaking out, so the last match wins;
                    // with no match liv stays a freshly built Livelli and the region takes
                    // whatever Quota that object holds.
                    Objects.Livelli liv = new Objects.Livelli();
                    foreach (Objects.Livelli l in Definizione_Parametri.listliv)
                    {
                        if(l.Name == f.Livello) liv = l;
                    }

                    // The array is one shorter than List_node, so the last node is left out of the
                    // polygon: five nodes give a four-corner region. Every corner takes the
                    // level's Quota as Z, so the region lies flat.
                    Point3D[] pts = new Point3D[f.List_node.Count-1];
                    for (int j = 0; j < f.List_node.Count-1; j++)
                    {
                        pts[j] = new Point3D(f.List_node[j].X, f.List_node[j].Y, liv.Quota);
                    }

                    Region region = Region.CreatePolygon(pts);
                    // Attaches MainWindow.countcarichi, the string "Carico" and the floor's name
                    // to the region as its EntityData.
                    region.EntityData = new MyModel.CustomData(MainWindow.countcarichi,"Carico" , f.Name);
                    // Alpha falls as transparency rises: trasp_sol 30 gives 255 * 70 / 100 =
                    // 178.5, and Convert.ToInt32 rounds halves to even, giving 178; 0 gives 255
                    // (opaque) and 100 gives 0.
                    int val = Convert.ToInt32(255 * (100 - trasp_sol) / 100);
                    // The grey colour carrying that alpha is passed when the region is added, so
                    // each floor region gets it as its own colour.
                    model.Entities.Add(region, Color.FromArgb(val,120,120,120));
                }
            }


            //Pareti
            if (checkparete)
            {
                // Each wall is built on its plan axis Nodo1 to Nodo2 as a solid prism, cut by its
                // window openings, turned into a textured mesh, and may get a beam solid on top.
                foreach (Objects.Pareti p in MainWindow.listapareti)
                {
                    Objects.Livelli liv = new Objects.Livelli();
                    foreach (Objects.Livelli l in Definizione_Parametri.listliv)
                    {
                        if (l.Name == p.Livello) liv = l;
                    }

                    double x1 = p.Nodo1.X;
                    double x2 = p.Nodo2.X;
                    double y1 = p.Nodo1.Y;
                    double y2 = p.Nodo2.Y;
                    // c and s are the cosine and sine of the axis direction in plan, the axis
                    // vector divided by its length. For Nodo1 (0,0) and Nodo2 (300,400) the length
                    // is 500, giving c = 0.6 and s = 0.8. When both nodes share X and Y the
                    // division is 0/0 and both are NaN.
                    double c = (x2 - x1) / Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
                    double s = (y2 - y1) / Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

                    //Create Region
                    Region region = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * p.S / 2, p.Nodo1.Y - c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo2.X + s * p.S / 2, p.Nodo2.Y - c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo2.X - s * p.S / 2, p.Nodo2.Y + c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo1.X - s * p.S / 2, p.Nodo1.Y + c * p.S / 2, liv.Quota - liv.Altezza)});
                    // (s, -c) is the axis direction turned a quarter turn clockwise, so adding and
                    // subtracting S/2 of it puts the corners on the two faces of a wall S thick,
                    // centred on the axis. With a wall along X from 0 to 400 (c = 1, s = 0) and S
                    // = 30 the corners are (0,-15), (400,-15), (400,15), (0,15). The first
                    // footprint sits at Quota - Altezza; this copy is the same footprint raised by
                    // 5.
                    Region region2 = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * p.S / 2, p.Nodo1.Y - c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo2.X + s * p.S / 2, p.Nodo2.Y - c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo2.X - s * p.S / 2, p.Nodo2.Y + c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo1.X - s * p.S / 2, p.Nodo1.Y + c * p.S / 2, liv.Quota - liv.Altezza+5)});

                    //base muratura
                    Solid @base = region.ExtrudeAsSolid(p.H, 0);
                    // Both footprints are extruded upward by p.H, so this second prism spans from
                    // 5 to p.H + 5 above the storey base.
                    Solid base2 = region2.ExtrudeAsSolid(p.H, 0);
                    // Subtracting the raised prism leaves only the part of the first prism below
                    // its base: with p.H = 300 that is the band from 0 to 5 above Quota - Altezza.
                    // Element 0 of the returned array is taken as the wall body from here on.
                    Solid[] baseDiff = Solid.Difference(@base, base2);

                    //creazione vuoti per finestre
                    for (int i = 0; i < p.n_finestre; i++)
                    {
                        // Each row of finestre describes one opening: columns 4 to 7 hold the plan
                        // coordinates of its two ends, column 3 the height of its bottom above the
                        // storey base, and column 2 the distance from its top down from the wall
                        // top. Only the first n_finestre rows are read.
                        double x11 = p.finestre[i, 4];
                        double y11 = p.finestre[i, 5];
                        double x22 = p.finestre[i, 6];
                        double y22 = p.finestre[i, 7];

                        // The opening reuses the wall's c, s and S, so its footprint is as thick
                        // as the wall and the void passes through the whole thickness.
                        Region region3 = Region.CreatePolygon(new[] {
                        new Point3D(x11 + s * p.S / 2, y11 - c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x22 + s * p.S / 2, y22 - c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x22 - s * p.S / 2, y22 + c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x11 - s * p.S / 2, y11 + c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3])});
                        // Void height is p.H minus the bottom height and the top distance: p.H =
                        // 300, finestre[i,3] = 90 and finestre[i,2] = 60 give a void from 90 to
                        // 240 above the storey base, 150 tall.
                        Solid vuoto = region3.ExtrudeAsSolid(p.H - p.finestre[i, 3] - p.finestre[i, 2], 0);
                        // Each opening is cut from the result of the previous cut; only the first
                        // piece returned is carried on to the next opening and to the mesh.
                        Solid[] diff = Solid.Difference(baseDiff[0], vuoto);
                        baseDiff[0] = diff[0];
                    }

                    string nametxt = "Wall bricks";
                    // The brick texture is read from Bricks.jpg in the folder MainWindow.path,
                    // joined with a backslash.
                    string texturefile = MainWindow.path + "\\Bricks.jpg";
                    
                    // The bitmap is loaded for every wall, before the check that decides whether
                    // it is kept. If the file cannot be opened the constructor throws and the call
                    // ends with the walls drawn so far already in the model.
                    Bitmap bitmap = new Bitmap(texturefile);
                    Material Mtxt = new Material(nametxt, bitmap);
                    // Same alpha rule as the floors but driven by trasp_par: 50 gives 127.5, which
                    // rounds to even as 128.
                    int val = Convert.ToInt32(255 * (100 - trasp_par) / 100);
                    Mtxt.Diffuse = Color.FromArgb(val,Color.White);
                    // A new Material is built for every wall, but only the first one is stored and
                    // the others' bitmaps are released. All walls share one trasp_par, so the
                    // stored one has the same alpha as the others.
                    if (model.Materials.Count == 0) { model.Materials.Add(Mtxt); } else { bitmap.Dispose(); }

                    // Texturing is done on a mesh, so the finished solid is converted and the
                    // mesh, not the solid, is what gets added to the model.
                    Mesh mesh = baseDiff[0].ConvertToMesh(true);
                    // Texture scale is 6 divided by the wall's plan length, so longer walls get
                    // smaller values: 400 gives 0.015, 200 gives 0.03. Both U and V use the same
                    // value.
                    double scale = 6 / Math.Sqrt((p.Nodo2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (p.Nodo2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y));
                    // The material is applied by name, so every wall uses the one "Wall bricks"
                    // material stored in the model, even when this wall's own Mtxt was discarded.
                    mesh.ApplyMaterial(nametxt, textureMappingType.Planar, scale, scale);
                    mesh.ColorMethod = colorMethodType.byEntity;
                    model.Entities.Add(mesh);

                    //Creazione cordoli
                    if (p.Cord == true)
                    {
                        // The beam section is looked up by SezCord and the last match wins; with
                        // no match a new Cordoli is used with whatever Base and Altezza it starts
                        // with.
                        Objects.Cordoli cordolo = new Objects.Cordoli();
                        foreach (Objects.Cordoli c1 in Definizione_Parametri.listcord)
                        {
                            if (c1.Name == p.SezCord) cordolo = c1;
                        }

                        // The beam footprint follows the wall axis with width cordolo.Base instead
                        // of S, at the top of the wall prism, Quota - Altezza + p.H; it is
                        // extruded upward by cordolo.Altezza.
                        Region region4 = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * cordolo.Base / 2, p.Nodo1.Y - c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo2.X + s * cordolo.Base / 2, p.Nodo2.Y - c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo2.X - s * cordolo.Base / 2, p.Nodo2.Y + c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo1.X - s * cordolo.Base / 2, p.Nodo1.Y + c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H)});
                        Solid cord = region4.ExtrudeAsSolid(cordolo.Altezza, 0);
                        string nametxt2 = "cls";
                        string texturefile2 = MainWindow.path + "\\old-cement-wall-texture.jpg";

                        Bitmap bitmap2 = new Bitmap(texturefile2);
                        Material Mtxt2 = new Material(nametxt2, bitmap2);
                        Mtxt2.Diffuse = Color.FromArgb(val,Color.White);
                        // The concrete material is stored only while exactly one material exists,
                        // which after the Clear is the brick one, so the first beam stores it and
                        // later beams release their bitmaps. Its alpha reuses the wall value val,
                        // not a separate setting.
                        if (model.Materials.Count == 1) { model.Materials.Add(Mtxt2); } else { bitmap2.Dispose(); }

                        Mesh mesh2 = cord.ConvertToMesh(true);
                        // The beam mesh takes the wall's texture scale, so its texture density
                        // follows the wall length rather than the beam size.
                        mesh2.ApplyMaterial(nametxt2, textureMappingType.Planar, scale, scale);
                        mesh2.ColorMethod = colorMethodType.byEntity;
                        model.Entities.Add(mesh2);
                    }
                }
            }

            // Runs after all entities are added: fits the view to them, hides edges in rendered
            // display, rebuilds entity graphics with Regen and asks the control to repaint with
            // Invalidate.
            model.ZoomFit();
            model.Rendered.ShowEdges = false;

            model.Entities.Regen();
            model.Invalidate();
        }

        /// <summary>
        /// Same floors and walls as crea3dNew, but the frame part covers four software and
        /// frame-type pairs, each drawn from its own lists on MainWindow. The pairs exclude each
        /// other, so at most one frame branch runs per call.
        /// </summary>
        public static void crea3d(Model model, bool checkparete, bool checksolaio, bool checktelaio, double trasp_par, double trasp_sol, string software, string typetel)
        {
            // Same clamping as crea3dNew, keeping both alphas within 0..255.
            if (trasp_par > 100) { trasp_par = 100; }
            if (trasp_sol > 100) { trasp_sol = 100; }
            if (trasp_par < 0) { trasp_par = 0; }
            if (trasp_sol < 0) { trasp_sol = 0; }
            // As in crea3dNew, this Clear lets the wall code store each material once through its
            // count tests.
            model.Materials.Clear();
            //Telaio
            if (checktelaio & software == "SeismoStruct" & typetel == "Lagomarsino 2013 (30°)")
            {
                
                

                // For SeismoStruct 30°, each element draws three black lines: the main line
                // between the two offset ends at weight 2, and two thicker end segments at weight
                // 5 joining each node to its offset end. With zero offsets the end segments have
                // zero length.
                foreach (Objects.Maschi m in MainWindow.listamaschi)
                {
                    Point3D[] ptsM = new Point3D[2];
                    // Example: Nodo1M (0,0,0) with offset1 (0,0,30) and Nodo2M (0,0,300) with
                    // offset2 (0,0,-30) give a main line from Z 30 to 270 and end segments from 0
                    // to 30 and from 270 to 300.
                    ptsM[0] = new Point3D(m.Nodo1M.X+m.offset1.X, m.Nodo1M.Y + m.offset1.Y, m.Nodo1M.Z + m.offset1.Z);
                    ptsM[1] = new Point3D(m.Nodo2M.X+m.offset2.X, m.Nodo2M.Y + m.offset2.Y, m.Nodo2M.Z + m.offset2.Z);

                    Line l = new Line(ptsM[0],ptsM[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] ptsT = new Point3D[2];
                    ptsT[0] = new Point3D(m.Nodo1M.X, m.Nodo1M.Y, m.Nodo1M.Z);
                    ptsT[1] = new Point3D(m.Nodo1M.X+m.offset1.X, m.Nodo1M.Y+m.offset1.Y, m.Nodo1M.Z+m.offset1.Z);

                    Line l2 = new Line(ptsT[0], ptsT[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] ptsT2 = new Point3D[2];
                    ptsT2[0] = new Point3D(m.Nodo2M.X + m.offset2.X, m.Nodo2M.Y + m.offset2.Y, m.Nodo2M.Z + m.offset2.Z);
                    ptsT2[1] = new Point3D(m.Nodo2M.X, m.Nodo2M.Y, m.Nodo2M.Z);

                    Line l3 = new Line(ptsT2[0], ptsT2[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                // These elements follow the same three-line pattern, with a skip test and a weight
                // that depends on Link.
                foreach (Objects.Fasce f in MainWindow.listafasce)
                {
                    Point3D[] pts = new Point3D[2];
                    // An element is drawn only when Nodo1F and Nodo2F differ under != and H is at
                    // least 0.1; otherwise none of its three lines appears. With & both tests are
                    // always evaluated, which gives the same result as && here.
                    if (f.Nodo1F != f.Nodo2F & f.H >=0.1)
                    {
                        pts[0] = new Point3D(f.Nodo1F.X+f.offset1.X, f.Nodo1F.Y + f.offset1.Y, f.Nodo1F.Z + f.offset1.Z);
                        pts[1] = new Point3D(f.Nodo2F.X+f.offset2.X, f.Nodo2F.Y + f.offset2.Y, f.Nodo2F.Z + f.offset2.Z);

                        Line l = new Line(pts[0], pts[1]);
                        l.Color = System.Drawing.Color.Black;
                        // Elements with Link set get weight 5 on the main line as well, matching
                        // their end segments; the others get 2.
                        if(!f.Link ) l.LineWeight = 2;
                        if(f.Link ) l.LineWeight = 5;
                        l.ColorMethod = colorMethodType.byEntity;
                        l.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l);
                        
                        Point3D[] pts2 = new Point3D[2];

                        pts2[0] = new Point3D(f.Nodo1F.X, f.Nodo1F.Y, f.Nodo1F.Z);
                        pts2[1] = new Point3D(f.Nodo1F.X + f.offset1.X, f.Nodo1F.Y + f.offset1.Y, f.Nodo1F.Z + f.offset1.Z);

                        Line l2 = new Line(pts2[0], pts2[1]);
                        l2.Color = System.Drawing.Color.Black;
                        l2.LineWeight = 5;
                        l2.ColorMethod = colorMethodType.byEntity;
                        l2.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l2);

                        Point3D[] pts3 = new Point3D[2];

                        pts3[0] = new Point3D(f.Nodo2F.X + f.offset2.X, f.Nodo2F.Y + f.offset2.Y, f.Nodo2F.Z + f.offset2.Z);
                        pts3[1] = new Point3D(f.Nodo2F.X, f.Nodo2F.Y, f.Nodo2F.Z);

                        Line l3 = new Line(pts3[0], pts3[1]);
                        l3.Color = System.Drawing.Color.Black;
                        l3.LineWeight = 5;
                        l3.ColorMethod = colorMethodType.byEntity;
                        l3.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l3);
                    }
                }

                // Same three-line pattern as the elements above, with no skip test, so every entry
                // of listacordoli is drawn.
                foreach (Objects.Telaio_Cord p in MainWindow.listacordoli)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(p.Nodo1C.X + p.offset1.X, p.Nodo1C.Y + p.offset1.Y, p.Nodo1C.Z + p.offset1.Z);
                    pts[1] = new Point3D(p.Nodo2C.X + p.offset2.X, p.Nodo2C.Y + p.offset2.Y, p.Nodo2C.Z + p.offset2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] pts2 = new Point3D[2];

                    pts2[0] = new Point3D(p.Nodo1C.X, p.Nodo1C.Y, p.Nodo1C.Z);
                    pts2[1] = new Point3D(p.Nodo1C.X + p.offset1.X, p.Nodo1C.Y + p.offset1.Y, p.Nodo1C.Z + p.offset1.Z);

                    Line l2 = new Line(pts2[0], pts2[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] pts3 = new Point3D[2];

                    pts3[0] = new Point3D(p.Nodo2C.X + p.offset2.X, p.Nodo2C.Y + p.offset2.Y, p.Nodo2C.Z + p.offset2.Z);
                    pts3[1] = new Point3D(p.Nodo2C.X, p.Nodo2C.Y, p.Nodo2C.Z);

                    Line l3 = new Line(pts3[0], pts3[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                // Elastic links run straight between Node1 and Node2 with no offsets and are drawn
                // in blue, unlike the black members.
                foreach (Objects.ElasticLink f in MainWindow.listaElastic)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(f.Node1.X, f.Node1.Y, f.Node1.Z);
                    pts[1] = new Point3D(f.Node2.X, f.Node2.Y, f.Node2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Blue;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);
                }
            }

            // The SeismoStruct AVG branch draws exactly as the 30° branch but from the _S_AVG
            // lists; crea3dNew draws this same case from Gv.ListPiers and Gv.ListNodes instead.
            if (checktelaio & software == "SeismoStruct" & typetel == "Lagomarsino 2013 (AVG)")
            {
                foreach (Objects.Maschi_S_AVG m in MainWindow.listamaschi_S_AVG)
                {
                    Point3D[] ptsM = new Point3D[2];
                    
                    ptsM[0] = new Point3D(m.Nodo1M.X + m.offset1.X , m.Nodo1M.Y + m.offset1.Y, m.Nodo1M.Z+m.offset1.Z);
                    ptsM[1] = new Point3D(m.Nodo2M.X + m.offset2.X, m.Nodo2M.Y + m.offset2.Y, m.Nodo2M.Z + m.offset2.Z);

                    Line l = new Line(ptsM[0], ptsM[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] ptsT = new Point3D[2];

                    ptsT[0] = new Point3D(m.Nodo1M.X, m.Nodo1M.Y, m.Nodo1M.Z);
                    ptsT[1] = new Point3D(m.Nodo1M.X + m.offset1.X, m.Nodo1M.Y + m.offset1.Y, m.Nodo1M.Z + m.offset1.Z);

                    Line l2 = new Line(ptsT[0], ptsT[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] ptsT2 = new Point3D[2];

                    ptsT2[0] = new Point3D(m.Nodo2M.X + m.offset2.X, m.Nodo2M.Y + m.offset2.Y, m.Nodo2M.Z + m.offset2.Z);
                    ptsT2[1] = new Point3D(m.Nodo2M.X, m.Nodo2M.Y, m.Nodo2M.Z);

                    Line l3 = new Line(ptsT2[0], ptsT2[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }
                foreach (Objects.Fasce_S_AVG f in MainWindow.listafasce_S_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    // Same skip rule as in the 30° branch: nodes that compare equal, or H below
                    // 0.1, leave the element out.
                    if (f.Nodo1F != f.Nodo2F & f.H >= 0.1)
                    {
                        pts[0] = new Point3D(f.Nodo1F.X + f.offset1.X, f.Nodo1F.Y + f.offset1.Y, f.Nodo1F.Z + f.offset1.Z);
                        pts[1] = new Point3D(f.Nodo2F.X + f.offset2.X, f.Nodo2F.Y + f.offset2.Y, f.Nodo2F.Z + f.offset2.Z);

                        Line l = new Line(pts[0], pts[1]);
                        l.Color = System.Drawing.Color.Black;
                        if (!f.Link) l.LineWeight = 2;
                        if (f.Link) l.LineWeight = 5;
                        l.ColorMethod = colorMethodType.byEntity;
                        l.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l);

                        Point3D[] pts2 = new Point3D[2];

                        pts2[0] = new Point3D(f.Nodo1F.X, f.Nodo1F.Y, f.Nodo1F.Z);
                        pts2[1] = new Point3D(f.Nodo1F.X + f.offset1.X, f.Nodo1F.Y + f.offset1.Y, f.Nodo1F.Z + f.offset1.Z);

                        Line l2 = new Line(pts2[0], pts2[1]);
                        l2.Color = System.Drawing.Color.Black;
                        l2.LineWeight = 5;
                        l2.ColorMethod = colorMethodType.byEntity;
                        l2.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l2);

                        Point3D[] pts3 = new Point3D[2];

                        pts3[0] = new Point3D(f.Nodo2F.X + f.offset2.X, f.Nodo2F.Y + f.offset2.Y, f.Nodo2F.Z + f.offset2.Z);
                        pts3[1] = new Point3D(f.Nodo2F.X, f.Nodo2F.Y, f.Nodo2F.Z);

                        Line l3 = new Line(pts3[0], pts3[1]);
                        l3.Color = System.Drawing.Color.Black;
                        l3.LineWeight = 5;
                        l3.ColorMethod = colorMethodType.byEntity;
                        l3.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l3);
                    }
                }

                // Drawn with no skip test, three lines per element as in the 30° branch.
                foreach (Objects.Telaio_Cord_S_AVG p in MainWindow.listacordoli_S_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(p.Nodo1C.X + p.offset1.X, p.Nodo1C.Y + p.offset1.Y, p.Nodo1C.Z + p.offset1.Z);
                    pts[1] = new Point3D(p.Nodo2C.X + p.offset2.X, p.Nodo2C.Y + p.offset2.Y, p.Nodo2C.Z + p.offset2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] pts2 = new Point3D[2];

                    pts2[0] = new Point3D(p.Nodo1C.X, p.Nodo1C.Y, p.Nodo1C.Z);
                    pts2[1] = new Point3D(p.Nodo1C.X + p.offset1.X, p.Nodo1C.Y + p.offset1.Y, p.Nodo1C.Z + p.offset1.Z);

                    Line l2 = new Line(pts2[0], pts2[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] pts3 = new Point3D[2];

                    pts3[0] = new Point3D(p.Nodo2C.X + p.offset2.X, p.Nodo2C.Y + p.offset2.Y, p.Nodo2C.Z + p.offset2.Z);
                    pts3[1] = new Point3D(p.Nodo2C.X, p.Nodo2C.Y, p.Nodo2C.Z);

                    Line l3 = new Line(pts3[0], pts3[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                // Blue, weight 2, straight between the two nodes with no offsets.
                foreach (Objects.ElasticLink_S_AVG f in MainWindow.listaElastic_S_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(f.Node1.X, f.Node1.Y, f.Node1.Z);
                    pts[1] = new Point3D(f.Node2.X, f.Node2.Y, f.Node2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Blue;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);
                }
            }

            //Midas
            if (checktelaio & software=="Midas" & typetel == "Lagomarsino 2013 (30°)")
            {
                // Midas elements carry no offsets: the main line runs between Nodo1M and Nodo2M,
                // and the weight 5 end segments join them to the separate nodes Nodo_inf_M and
                // Nodo_sup_M.
                foreach (Objects.Maschi_M m in MainWindow.listamaschi_M)
                {
                    Point3D[] ptsM = new Point3D[2];
                    ptsM[0] = new Point3D(m.Nodo1M.X , m.Nodo1M.Y , m.Nodo1M.Z );
                    ptsM[1] = new Point3D(m.Nodo2M.X , m.Nodo2M.Y , m.Nodo2M.Z );

                    Line l = new Line(ptsM[0], ptsM[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] ptsT = new Point3D[2];

                    ptsT[0] = new Point3D(m.Nodo_inf_M.X, m.Nodo_inf_M.Y, m.Nodo_inf_M.Z);
                    ptsT[1] = new Point3D(m.Nodo1M.X, m.Nodo1M.Y, m.Nodo1M.Z);

                    Line l2 = new Line(ptsT[0], ptsT[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] ptsT2 = new Point3D[2];
                    ptsT2[0] = new Point3D(m.Nodo2M.X , m.Nodo2M.Y, m.Nodo2M.Z );
                    ptsT2[1] = new Point3D(m.Nodo_sup_M.X , m.Nodo_sup_M.Y , m.Nodo_sup_M.Z);

                    Line l3 = new Line(ptsT2[0], ptsT2[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                foreach (Objects.Fasce_M f in MainWindow.listafasce_M)
                {
                    Point3D[] pts = new Point3D[2];
                    // Only H is tested here; unlike the SeismoStruct branches there is no check
                    // that the two nodes differ.
                    if (f.H >= 0.1)
                    {
                        pts[0] = new Point3D(f.Nodo1F_M.X , f.Nodo1F_M.Y , f.Nodo1F_M.Z );
                        pts[1] = new Point3D(f.Nodo2F_M.X , f.Nodo2F_M.Y, f.Nodo2F_M.Z );

                        Line l = new Line(pts[0], pts[1]);
                        l.Color = System.Drawing.Color.Black;
                        if (!f.Link) l.LineWeight = 2;
                        if (f.Link) l.LineWeight = 5;
                        l.ColorMethod = colorMethodType.byEntity;
                        l.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l);

                        Point3D[] pts2 = new Point3D[2];

                        // The end segments join Nodo_sx_M to Nodo1F_M and Nodo2F_M to Nodo_dx_M.
                        pts2[0] = new Point3D(f.Nodo_sx_M.X, f.Nodo_sx_M.Y, f.Nodo_sx_M.Z);
                        pts2[1] = new Point3D(f.Nodo1F_M.X , f.Nodo1F_M.Y , f.Nodo1F_M.Z);

                        Line l2 = new Line(pts2[0], pts2[1]);
                        l2.Color = System.Drawing.Color.Black;
                        l2.LineWeight = 5;
                        l2.ColorMethod = colorMethodType.byEntity;
                        l2.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l2);

                        Point3D[] pts3 = new Point3D[2];

                        pts3[0] = new Point3D(f.Nodo2F_M.X, f.Nodo2F_M.Y, f.Nodo2F_M.Z);
                        pts3[1] = new Point3D(f.Nodo_dx_M.X, f.Nodo_dx_M.Y, f.Nodo_dx_M.Z);

                        Line l3 = new Line(pts3[0], pts3[1]);
                        l3.Color = System.Drawing.Color.Black;
                        l3.LineWeight = 5;
                        l3.ColorMethod = colorMethodType.byEntity;
                        l3.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l3);
                    }
                }

                // Drawn for every entry; the end segments use NodoC_sx_M and NodoC_dx_M in the
                // same way as above.
                foreach (Objects.Telaio_Cord_M p in MainWindow.listacordoli_M)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(p.Nodo1C_M.X , p.Nodo1C_M.Y , p.Nodo1C_M.Z );
                    pts[1] = new Point3D(p.Nodo2C_M.X , p.Nodo2C_M.Y , p.Nodo2C_M.Z );

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] pts2 = new Point3D[2];

                    pts2[0] = new Point3D(p.NodoC_sx_M.X , p.NodoC_sx_M.Y , p.NodoC_sx_M.Z );
                    pts2[1] = new Point3D(p.Nodo1C_M.X , p.Nodo1C_M.Y , p.Nodo1C_M.Z );

                    Line l2 = new Line(pts2[0], pts2[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] pts3 = new Point3D[2];

                    pts3[0] = new Point3D(p.Nodo2C_M.X, p.Nodo2C_M.Y , p.Nodo2C_M.Z);
                    pts3[1] = new Point3D(p.NodoC_dx_M.X, p.NodoC_dx_M.Y , p.NodoC_dx_M.Z);

                    Line l3 = new Line(pts3[0], pts3[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                // Midas links are drawn black at weight 5, while the SeismoStruct elastic links
                // are blue at weight 2.
                foreach (Objects.Link_M f in MainWindow.listalink_M)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(f.Nodo_1.X, f.Nodo_1.Y , f.Nodo_1.Z);
                    pts[1] = new Point3D(f.Nodo_2.X, f.Nodo_2.Y, f.Nodo_2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 5;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);
                }
            }

            //Midas AVG
            if (checktelaio & software == "Midas" & typetel == "Lagomarsino 2013 (AVG)")
            {
                // The Midas AVG branch matches the Midas 30° branch line for line, reading the
                // _M_AVG lists.
                foreach (Objects.Maschi_M_AVG m in MainWindow.listamaschi_M_AVG)
                {
                    Point3D[] ptsM = new Point3D[2];

                    ptsM[0] = new Point3D(m.Nodo1M.X, m.Nodo1M.Y, m.Nodo1M.Z);
                    ptsM[1] = new Point3D(m.Nodo2M.X, m.Nodo2M.Y, m.Nodo2M.Z);

                    Line l = new Line(ptsM[0], ptsM[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] ptsT = new Point3D[2];

                    ptsT[0] = new Point3D(m.Nodo_inf_M.X, m.Nodo_inf_M.Y, m.Nodo_inf_M.Z);
                    ptsT[1] = new Point3D(m.Nodo1M.X, m.Nodo1M.Y, m.Nodo1M.Z);

                    Line l2 = new Line(ptsT[0], ptsT[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] ptsT2 = new Point3D[2];
                    ptsT2[0] = new Point3D(m.Nodo2M.X, m.Nodo2M.Y, m.Nodo2M.Z);
                    ptsT2[1] = new Point3D(m.Nodo_sup_M.X, m.Nodo_sup_M.Y, m.Nodo_sup_M.Z);

                    Line l3 = new Line(ptsT2[0], ptsT2[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                foreach (Objects.Fasce_M_AVG f in MainWindow.listafasce_M_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    // Same H threshold of 0.1 as the Midas 30° branch, with no node comparison.
                    if (f.H >= 0.1)
                    {
                        pts[0] = new Point3D(f.Nodo1F_M.X, f.Nodo1F_M.Y, f.Nodo1F_M.Z);
                        pts[1] = new Point3D(f.Nodo2F_M.X, f.Nodo2F_M.Y, f.Nodo2F_M.Z);

                        Line l = new Line(pts[0], pts[1]);
                        l.Color = System.Drawing.Color.Black;
                        if (!f.Link) l.LineWeight = 2;
                        if (f.Link) l.LineWeight = 5;
                        l.ColorMethod = colorMethodType.byEntity;
                        l.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l);

                        Point3D[] pts2 = new Point3D[2];

                        pts2[0] = new Point3D(f.Nodo_sx_M.X, f.Nodo_sx_M.Y, f.Nodo_sx_M.Z);
                        pts2[1] = new Point3D(f.Nodo1F_M.X, f.Nodo1F_M.Y, f.Nodo1F_M.Z);

                        Line l2 = new Line(pts2[0], pts2[1]);
                        l2.Color = System.Drawing.Color.Black;
                        l2.LineWeight = 5;
                        l2.ColorMethod = colorMethodType.byEntity;
                        l2.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l2);

                        Point3D[] pts3 = new Point3D[2];

                        pts3[0] = new Point3D(f.Nodo2F_M.X, f.Nodo2F_M.Y, f.Nodo2F_M.Z);
                        pts3[1] = new Point3D(f.Nodo_dx_M.X, f.Nodo_dx_M.Y, f.Nodo_dx_M.Z);

                        Line l3 = new Line(pts3[0], pts3[1]);
                        l3.Color = System.Drawing.Color.Black;
                        l3.LineWeight = 5;
                        l3.ColorMethod = colorMethodType.byEntity;
                        l3.LineWeightMethod = colorMethodType.byEntity;
                        model.Entities.Add(l3);
                    }
                }

                // Every entry is drawn, with end segments to NodoC_sx_M and NodoC_dx_M.
                foreach (Objects.Telaio_Cord_M_AVG p in MainWindow.listacordoli_M_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(p.Nodo1C_M.X, p.Nodo1C_M.Y, p.Nodo1C_M.Z);
                    pts[1] = new Point3D(p.Nodo2C_M.X, p.Nodo2C_M.Y, p.Nodo2C_M.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 2;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);

                    Point3D[] pts2 = new Point3D[2];

                    pts2[0] = new Point3D(p.NodoC_sx_M.X, p.NodoC_sx_M.Y, p.NodoC_sx_M.Z);
                    pts2[1] = new Point3D(p.Nodo1C_M.X, p.Nodo1C_M.Y, p.Nodo1C_M.Z);

                    Line l2 = new Line(pts2[0], pts2[1]);
                    l2.Color = System.Drawing.Color.Black;
                    l2.LineWeight = 5;
                    l2.ColorMethod = colorMethodType.byEntity;
                    l2.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l2);

                    Point3D[] pts3 = new Point3D[2];

                    pts3[0] = new Point3D(p.Nodo2C_M.X, p.Nodo2C_M.Y, p.Nodo2C_M.Z);
                    pts3[1] = new Point3D(p.NodoC_dx_M.X, p.NodoC_dx_M.Y, p.NodoC_dx_M.Z);

                    Line l3 = new Line(pts3[0], pts3[1]);
                    l3.Color = System.Drawing.Color.Black;
                    l3.LineWeight = 5;
                    l3.ColorMethod = colorMethodType.byEntity;
                    l3.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l3);
                }

                // Black, weight 5, straight between Nodo_1 and Nodo_2.
                foreach (Objects.Link_M_AVG f in MainWindow.listalink_M_AVG)
                {
                    Point3D[] pts = new Point3D[2];
                    pts[0] = new Point3D(f.Nodo_1.X, f.Nodo_1.Y, f.Nodo_1.Z);
                    pts[1] = new Point3D(f.Nodo_2.X, f.Nodo_2.Y, f.Nodo_2.Z);

                    Line l = new Line(pts[0], pts[1]);
                    l.Color = System.Drawing.Color.Black;
                    l.LineWeight = 5;
                    l.ColorMethod = colorMethodType.byEntity;
                    l.LineWeightMethod = colorMethodType.byEntity;
                    model.Entities.Add(l);
                }
            }

            //Solai
            if (checksolaio)
            {
                // Floors are drawn as in crea3dNew: one flat region per load at its level's Quota,
                // with alpha taken from trasp_sol.
                foreach (Objects.FloorLoad f in MainWindow.listafloor)
                {
                    Objects.Livelli liv = new Objects.Livelli();
                    foreach (Objects.Livelli l in Definizione_Parametri.listliv)
                    {
                        if (l.Name == f.Livello) liv = l;
                    }

                    // The last List_node entry is left out here too: four nodes give a
                    // three-corner region.
                    Point3D[] pts = new Point3D[f.List_node.Count - 1];
                    for (int j = 0; j < f.List_node.Count - 1; j++)
                    {
                        pts[j] = new Point3D(f.List_node[j].X, f.List_node[j].Y, liv.Quota);
                    }

                    Region region = Region.CreatePolygon(pts);
                    region.EntityData = new MyModel.CustomData(MainWindow.countcarichi, "Carico", f.Name);
                    // trasp_sol 20 gives 255 * 80 / 100 = 204.
                    int val = Convert.ToInt32(255 * (100 - trasp_sol) / 100);
                    model.Entities.Add(region, Color.FromArgb(val, 120, 120, 120));
                }
            }


            //Pareti
            if (checkparete)
            {
                // Walls are built as in crea3dNew: prism difference, window cuts, brick mesh and
                // optional beam.
                foreach (Objects.Pareti p in MainWindow.listapareti)
                {
                    Objects.Livelli liv = new Objects.Livelli();
                    foreach (Objects.Livelli l in Definizione_Parametri.listliv)
                    {
                        if (l.Name == p.Livello) liv = l;
                    }

                    double x1 = p.Nodo1.X;
                    double x2 = p.Nodo2.X;
                    double y1 = p.Nodo1.Y;
                    double y2 = p.Nodo2.Y;
                    // For Nodo1 (100,100) and Nodo2 (100,350) this gives c = 0 and s = 1, so the
                    // faces lie at X = 100 plus and minus S/2.
                    double c = (x2 - x1) / Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
                    double s = (y2 - y1) / Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

                    //Create Region
                    Region region = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * p.S / 2, p.Nodo1.Y - c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo2.X + s * p.S / 2, p.Nodo2.Y - c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo2.X - s * p.S / 2, p.Nodo2.Y + c * p.S / 2, liv.Quota - liv.Altezza),
                        new Point3D(p.Nodo1.X - s * p.S / 2, p.Nodo1.Y + c * p.S / 2, liv.Quota - liv.Altezza)});
                    // The raised copy is subtracted below, leaving only the lower 5-unit band of
                    // the first prism when p.H exceeds 5.
                    Region region2 = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * p.S / 2, p.Nodo1.Y - c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo2.X + s * p.S / 2, p.Nodo2.Y - c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo2.X - s * p.S / 2, p.Nodo2.Y + c * p.S / 2, liv.Quota - liv.Altezza+5),
                        new Point3D(p.Nodo1.X - s * p.S / 2, p.Nodo1.Y + c * p.S / 2, liv.Quota - liv.Altezza+5)});

                    //base muratura
                    Solid @base = region.ExtrudeAsSolid(p.H, 0);
                    Solid base2 = region2.ExtrudeAsSolid(p.H, 0);
                    // Element 0 of the result is taken as the wall body that the openings are cut
                    // from.
                    Solid[] baseDiff = Solid.Difference(@base, base2);

                    //creazione vuoti per finestre
                    for (int i = 0; i < p.n_finestre; i++)
                    {
                        double x11 = p.finestre[i, 4];
                        double y11 = p.finestre[i, 5];
                        double x22 = p.finestre[i, 6];
                        double y22 = p.finestre[i, 7];

                        Region region3 = Region.CreatePolygon(new[] {
                        new Point3D(x11 + s * p.S / 2, y11 - c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x22 + s * p.S / 2, y22 - c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x22 - s * p.S / 2, y22 + c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3]),
                        new Point3D(x11 - s * p.S / 2, y11 + c * p.S / 2, liv.Quota - liv.Altezza+p.finestre[i,3])});
                        // Void height is p.H minus finestre[i,3] and finestre[i,2], so the opening
                        // stops finestre[i,2] below the wall top.
                        Solid vuoto = region3.ExtrudeAsSolid(p.H - p.finestre[i, 3] - p.finestre[i, 2], 0);
                        Solid[] diff = Solid.Difference(baseDiff[0], vuoto);
                        // Only the first piece of each cut is kept for the next opening.
                        baseDiff[0] = diff[0];
                    }

                    string nametxt = "Wall bricks";
                    string texturefile = MainWindow.path + "\\Bricks.jpg";

                    // The bitmap is loaded per wall, and released below when a brick material is
                    // already stored.
                    Bitmap bitmap = new Bitmap(texturefile);
                    Material Mtxt = new Material(nametxt, bitmap);
                    int val = Convert.ToInt32(255 * (100 - trasp_par) / 100);
                    Mtxt.Diffuse = Color.FromArgb(val, Color.White);
                    // Relies on the Clear at the top; only the first wall's material is stored, and
                    // the others' bitmaps are released.
                    if (model.Materials.Count == 0) { model.Materials.Add(Mtxt); } else { bitmap.Dispose(); }

                    Mesh mesh = baseDiff[0].ConvertToMesh(true);
                    // 6 over the plan length of the wall: a 600-long wall gives 0.01.
                    double scale = 6 / Math.Sqrt((p.Nodo2.X - p.Nodo1.X) * (p.Nodo2.X - p.Nodo1.X) + (p.Nodo2.Y - p.Nodo1.Y) * (p.Nodo2.Y - p.Nodo1.Y));
                    mesh.ApplyMaterial(nametxt, textureMappingType.Planar, scale, scale);
                    mesh.ColorMethod = colorMethodType.byEntity;
                    model.Entities.Add(mesh);

                    //Creazione cordoli
                    if (p.Cord == true)
                    {
                        Objects.Cordoli cordolo = new Objects.Cordoli();
                        foreach (Objects.Cordoli c1 in Definizione_Parametri.listcord)
                        {
                            // Last matching section wins; with no match a new Cordoli is used.
                            if (c1.Name == p.SezCord) cordolo = c1;
                        }

                        Region region4 = Region.CreatePolygon(new[] {
                        new Point3D(p.Nodo1.X + s * cordolo.Base / 2, p.Nodo1.Y - c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo2.X + s * cordolo.Base / 2, p.Nodo2.Y - c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo2.X - s * cordolo.Base / 2, p.Nodo2.Y + c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H),
                        new Point3D(p.Nodo1.X - s * cordolo.Base / 2, p.Nodo1.Y + c * cordolo.Base / 2, liv.Quota - liv.Altezza+p.H)});
                        // The beam starts at the top of the wall prism and rises by
                        // cordolo.Altezza.
                        Solid cord = region4.ExtrudeAsSolid(cordolo.Altezza, 0);
                        string nametxt2 = "cls";
                        string texturefile2 = MainWindow.path + "\\old-cement-wall-texture.jpg";

                        Bitmap bitmap2 = new Bitmap(texturefile2);
                        Material Mtxt2 = new Material(nametxt2, bitmap2);
                        Mtxt2.Diffuse = Color.FromArgb(val, Color.White);
                        // Stored only while the brick material is the one material present, so the
                        // first beam of the call adds it.
                        if (model.Materials.Count == 1) { model.Materials.Add(Mtxt2); } else { bitmap2.Dispose(); }

                        Mesh mesh2 = cord.ConvertToMesh(true);
                        // The beam uses the wall's scale, as in crea3dNew.
                        mesh2.ApplyMaterial(nametxt2, textureMappingType.Planar, scale, scale);
                        mesh2.ColorMethod = colorMethodType.byEntity;
                        model.Entities.Add(mesh2);
                    }
                }
            }

            // Fit, hide edges, rebuild graphics, then repaint, as at the end of crea3dNew.
            model.ZoomFit();
            model.Rendered.ShowEdges = false;

            model.Entities.Regen();
            model.Invalidate();
        }
    }
}
