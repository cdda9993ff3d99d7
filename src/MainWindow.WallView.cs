/*
 * Redraws the 2D view model1 from scratch for the wall chosen in Lista_Pareti. refresh2d clears
 * the model and lays the wall out on a flat plane, where the horizontal axis is plan distance from
 * the wall's Nodo1 and the vertical axis is height. It adds a textured wall panel, light-blue
 * window rectangles and, when the wall has Cord set, a grey band on top. When tel_eq is checked it
 * overlays line segments read from the shared element lists: listamaschi, listafasce and
 * listacordoli when Seismostruct is checked, the _M lists otherwise, keeping only entries whose
 * NameP equals the wall's Name. Element heights are shifted by the base of the wall's level from
 * Definizione_Parametri.listliv, and the method ends by regenerating, repainting and zoom-fitting
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using LogicNP.CryptoLicensing;
using devDept.Eyeshot.Translators;
using Telaio_equivalente.Objects;



namespace Telaio_equivalente
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Takes no arguments and reads everything from the current UI state: the selected wall,
        /// the two checkboxes, the path field and the element lists.
        /// </summary>
        private void refresh2d()
        {
            // Every call rebuilds the scene from nothing, so entities of the previously shown wall
            // do not accumulate.
            model1.Clear();

            // With no wall selected (e.g. the shown one was deleted) the view stays empty.
            Pareti p = Lista_Pareti.SelectedItem as Pareti;
            if (p == null)
                return;

            // Wall length is the plan (X,Y) distance between its two nodes, and Z is ignored. For
            // example, Nodo1 (0,0) and Nodo2 (3,4) give 5.
            double Larghezza = Math.Sqrt(Math.Pow(p.Nodo1.X - p.Nodo2.X, 2) + Math.Pow(p.Nodo1.Y - p.Nodo2.Y, 2));
            Point2D[] pointsmuro = new Point2D[4];

            // Wall rectangle in local coordinates, counter-clockwise from the bottom-left corner:
            // x from 0 to Larghezza, y from 0 to the wall height H.
            pointsmuro[0] = new Point2D(0, 0);
            pointsmuro[1] = new Point2D(Larghezza, 0);

            pointsmuro[2] = new Point2D(Larghezza, p.H);
            pointsmuro[3] = new Point2D(0, p.H);

            Region regionmuro = Region.CreatePolygon(pointsmuro);

            string MaterialName = "Wall bricks";
            // Drops the last 10 characters of path and appends the image name to form the texture
            // file path. path must hold at least 10 characters, or Remove throws
            // ArgumentOutOfRangeException.
            int stop = (path.Length) - 10;
            string resourcePath1 = (path.Remove(stop, 10)) + "\\Bricks.jpg";
            // A new Bitmap is loaded from disk on every call, so the image file must exist
            // whenever the view is refreshed.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(resourcePath1);
            Material Texture = new Material(MaterialName, bitmap);
            
            // Alpha 200 out of 255 gives a partly transparent white diffuse colour.
            int alpha = 200;
            Texture.Diffuse = System.Drawing.Color.FromArgb(alpha, System.Drawing.Color.White);

            // The material is added only while the model has none, so later calls keep the first
            // registered material and release their own bitmap. ApplyMaterial looks it up by
            // MaterialName.
            if (model1.Materials.Count == 0)
                model1.Materials.Add(Texture);
            else
                bitmap.Dispose();

            // The flat region is turned into a mesh so that ApplyMaterial can be called on it. The
            // window and band regions below stay plain coloured regions.
            devDept.Eyeshot.Entities.Mesh muro = regionmuro.ConvertToMesh();
            // The same factor is used for both texture directions and depends only on the wall
            // length: Larghezza 3 gives 2, and Larghezza 12 gives 0.5. A zero length (coincident
            // nodes) yields positive infinity in double arithmetic.
            double scaleX = 6 / Larghezza;
            muro.ApplyMaterial(MaterialName, textureMappingType.Box, scaleX, scaleX);
            // byEntity makes the mesh use its own colour and material settings rather than those
            // of its layer.
            muro.ColorMethod = colorMethodType.byEntity;
            model1.Entities.Add(muro);

            // Each row of p.finestre describes one opening. Only the first n_finestre rows are
            // read, so the array needs at least that many rows and four columns.
            for (int i= 0; i < p.n_finestre; i++)
            {
                Point2D[] pointfinestra = new Point2D[4];

                // Columns 0 and 1 are the left and right x, and column 3 is the bottom y measured
                // from the wall base. Column 2 is how far the top edge lies below H. With H 3, row
                // {1.0, 2.2, 0.5, 0.9} gives a rectangle from (1.0, 0.9) to (2.2, 2.5).
                pointfinestra[0] = new Point2D(p.finestre[i, 0], p.finestre[i,3]);
                pointfinestra[1] = new Point2D(p.finestre[i, 1], p.finestre[i, 3]);
                pointfinestra[2] = new Point2D(p.finestre[i, 1], p.H-p.finestre[i,2]);
                pointfinestra[3] = new Point2D(p.finestre[i, 0], p.H - p.finestre[i, 2]);

                Region regionfinestra = Region.CreatePolygon(pointfinestra);
                // Openings are added as separate light-blue regions over the wall mesh; the mesh
                // itself keeps no hole.
                model1.Entities.Add(regionfinestra,System.Drawing.Color.LightBlue);
            }
            if(p.Cord)
            {
                Cordoli Sez = new Cordoli();
                // Looks the section up by name. With duplicate names the last match wins. With no
                // match, Sez keeps the newly constructed Cordoli and whatever Altezza it starts
                // with.
                foreach (Cordoli c in Definizione_Parametri.listcord)
                {
                    if (c.Name == p.SezCord) Sez = c;
                }

                Point2D[] pointcordolo = new Point2D[4];

                // The band sits on top of the wall, from H to H plus the section height: H 3 and
                // Altezza 0.3 give y from 3 to 3.3.
                pointcordolo[0] = new Point2D(0, p.H);
                pointcordolo[1] = new Point2D(Larghezza, p.H);
                pointcordolo[2] = new Point2D(Larghezza, p.H+Sez.Altezza);
                pointcordolo[3] = new Point2D(0, p.H+Sez.Altezza);

                Region regioncordolo = Region.CreatePolygon(pointcordolo);
                // Grey with alpha 150, so the band is drawn partly transparent.
                model1.Entities.Add(regioncordolo, System.Drawing.Color.FromArgb(150, 192, 192, 192));
            }
            

            // IsChecked is a nullable bool, so an indeterminate checkbox counts as unchecked and
            // no element lines are drawn.
            if(tel_eq.IsChecked==true)
            {
                // The wall's level is found by name in the same way as the section above: the last
                // match wins, and a fresh Livelli is used when nothing matches. Quota minus
                // Altezza serves below as the base elevation subtracted from every Z, so element
                // heights line up with the wall panel that starts at y 0.
                Livelli Piano = new Livelli();
                foreach (Livelli l in Definizione_Parametri.listliv)
                {
                    if (l.Name == p.Livello) Piano = l;
                }
                // Chooses which element lists are drawn. With Seismostruct checked it uses the
                // lists whose elements carry offset vectors; otherwise it uses the _M lists, whose
                // elements carry extra end nodes.
                if (Seismostruct.IsChecked == true)
                {
                    foreach (Maschi m in listamaschi)
                    {
                        if (m.NameP == p.Name)
                        {
                            Point3D[] pointslineamaschiodx = new Point3D[2];

                            // Abscissas here and below are the unsigned plan distance from the
                            // wall's Nodo1, so a node on the wall line lands at its position along
                            // the wall. For example, Nodo1 (2,1) and a node at (5,5) give 5. Here
                            // Nodo1M is first shifted by offset1 in X and Y.
                            double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - m.Nodo1M.X - m.offset1.X, 2) + Math.Pow(p.Nodo1.Y - m.Nodo1M.Y - m.offset1.Y, 2));
                            double Ascissa2 = Ascissa1;

                            // Ordinates subtract the level base: Quota 6 and Altezza 3 give base
                            // 3, so a node at Z 4.5 plots at 1.5. Ordinata1 adds offset1.Z, while
                            // Ordinata2 takes Nodo2M's height with no offset.
                            double Ordinata1 = m.Nodo1M.Z - (Piano.Quota - Piano.Altezza) + m.offset1.Z;
                            double Ordinata2 = m.Nodo2M.Z - (Piano.Quota - Piano.Altezza);
                            pointslineamaschiodx[0] = new Point3D(Ascissa1, Ordinata1);
                            pointslineamaschiodx[1] = new Point3D(Ascissa2, Ordinata2);

                            // Thin vertical line (weight 1) at the offset abscissa, running from
                            // the offset lower end up to Nodo2M's height.
                            Line lineodx = new Line(pointslineamaschiodx[0], pointslineamaschiodx[1]);
                            lineodx.Color = System.Drawing.Color.Black;
                            lineodx.LineWeight = 1f;
                            lineodx.ColorMethod = colorMethodType.byEntity;
                            // Colour and line weight are both set byEntity, so the values set just
                            // above take effect instead of the layer's. Every line below repeats
                            // this.
                            lineodx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(lineodx);


                            Point3D[] pointslineamaschisx = new Point3D[2];

                            // Thick segment (weight 3) from Nodo1M itself to the point shifted by
                            // offset1, ending where the thin line starts.
                            double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - m.Nodo1M.X, 2) + Math.Pow(p.Nodo1.Y - m.Nodo1M.Y, 2));
                            double Ascissa4 = Ascissa1;

                            double Ordinata3 = m.Nodo1M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata4 = Ordinata3 + m.offset1.Z;
                            pointslineamaschisx[0] = new Point3D(Ascissa3, Ordinata3);
                            pointslineamaschisx[1] = new Point3D(Ascissa4, Ordinata4);

                            Line linesx = new Line(pointslineamaschisx[0], pointslineamaschisx[1]);
                            linesx.Color = System.Drawing.Color.Black;
                            linesx.LineWeight = 3f;
                            linesx.ColorMethod = colorMethodType.byEntity;
                            linesx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linesx);


                            // Thick vertical segment at the same abscissa, from Nodo2M's height up
                            // by offset2.Z; only the Z part of offset2 is used.
                            Point3D[] pointslineaaltmaschi = new Point3D[2];

                            double Ascissa5 = Ascissa1;
                            double Ascissa6 = Ascissa1;

                            double Ordinata5 = m.Nodo2M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata6 = Ordinata5 + m.offset2.Z;
                            pointslineaaltmaschi[0] = new Point3D(Ascissa5, Ordinata5);
                            pointslineaaltmaschi[1] = new Point3D(Ascissa6, Ordinata6);

                            Line linealtmaschi = new Line(pointslineaaltmaschi[0], pointslineaaltmaschi[1]);
                            linealtmaschi.Color = System.Drawing.Color.Black;
                            linealtmaschi.LineWeight = 3f;
                            linealtmaschi.ColorMethod = colorMethodType.byEntity;
                            linealtmaschi.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linealtmaschi);

                        }

                    }

                    // For each Fasce of this wall, draws a thin line between the two offset ends,
                    // then a thick segment from each raw node to its offset end.
                    foreach (Fasce f in listafasce)
                    {
                        if (f.NameP == p.Name)
                        {
                            Point3D[] pointslineafascesup = new Point3D[2];

                            // Each end is shifted by its own offset before its plan distance from
                            // the wall's Nodo1 is measured.
                            double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - (f.Nodo1F.X + f.offset1.X), 2) + Math.Pow(p.Nodo1.Y - (f.Nodo1F.Y + f.offset1.Y), 2));
                            double Ascissa2 = Math.Sqrt(Math.Pow(p.Nodo1.X - (f.Nodo2F.X + f.offset2.X), 2) + Math.Pow(p.Nodo1.Y - (f.Nodo2F.Y + f.offset2.Y), 2));

                            // Both ordinates include the Z offset of their own end and subtract
                            // the level base.
                            double Ordinata1 = f.Nodo1F.Z + f.offset1.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata2 = f.Nodo2F.Z + f.offset2.Z - (Piano.Quota - Piano.Altezza);
                            pointslineafascesup[0] = new Point3D(Ascissa1, Ordinata1);
                            pointslineafascesup[1] = new Point3D(Ascissa2, Ordinata2);

                            Line linefascesup = new Line(pointslineafascesup[0], pointslineafascesup[1]);
                            linefascesup.Color = System.Drawing.Color.Black;
                            linefascesup.LineWeight = 1f;
                            linefascesup.ColorMethod = colorMethodType.byEntity;
                            linefascesup.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefascesup);


                            Point3D[] pointslineafasceinf = new Point3D[2];

                            // Thick segment from Nodo1F to the first offset end. It reuses
                            // Ascissa1 and Ordinata1, so it meets the thin line exactly.
                            double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo1F.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo1F.Y, 2));
                            double Ascissa4 = Ascissa1;

                            double Ordinata3 = f.Nodo1F.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata4 = Ordinata1;
                            pointslineafasceinf[0] = new Point3D(Ascissa3, Ordinata3);
                            pointslineafasceinf[1] = new Point3D(Ascissa4, Ordinata4);

                            Line linefasceinf = new Line(pointslineafasceinf[0], pointslineafasceinf[1]);
                            linefasceinf.Color = System.Drawing.Color.Black;
                            linefasceinf.LineWeight = 3f;
                            linefasceinf.ColorMethod = colorMethodType.byEntity;
                            linefasceinf.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefasceinf);


                            Point3D[] pointslineafasceinfdx = new Point3D[2];

                            // Same for the second end: from Nodo2F to the offset end at Ascissa2
                            // and Ordinata2.
                            double Ascissa5 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo2F.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo2F.Y, 2));
                            double Ascissa6 = Ascissa2;

                            double Ordinata5 = f.Nodo2F.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata6 = Ordinata2;
                            pointslineafasceinfdx[0] = new Point3D(Ascissa5, Ordinata5);
                            pointslineafasceinfdx[1] = new Point3D(Ascissa6, Ordinata6);

                            Line linefasceinfdx = new Line(pointslineafasceinfdx[0], pointslineafasceinfdx[1]);
                            linefasceinfdx.Color = System.Drawing.Color.Black;
                            linefasceinfdx.LineWeight = 3f;
                            linefasceinfdx.ColorMethod = colorMethodType.byEntity;
                            linefasceinfdx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefasceinfdx);
                        }
                    }

                    // Band elements are drawn only for walls with Cord set, the same flag that
                    // adds the grey band above.
                    if (p.Cord)
                    {

                        foreach (Telaio_Cord c in listacordoli)
                        {
                            if (c.NameP == p.Name)
                            {
                                Point3D[] pointslineacordsup = new Point3D[2];

                                // Same three-line pattern as the Fasce loop, built from Nodo1C,
                                // Nodo2C and their offsets.
                                double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - (c.Nodo1C.X + c.offset1.X), 2) + Math.Pow(p.Nodo1.Y - (c.Nodo1C.Y + c.offset1.Y), 2));
                                double Ascissa2 = Math.Sqrt(Math.Pow(p.Nodo1.X - (c.Nodo2C.X + c.offset2.X), 2) + Math.Pow(p.Nodo1.Y - (c.Nodo2C.Y + c.offset2.Y), 2));

                                double Ordinata1 = c.Nodo1C.Z + c.offset1.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata2 = c.Nodo2C.Z + c.offset2.Z - (Piano.Quota - Piano.Altezza);
                                pointslineacordsup[0] = new Point3D(Ascissa1, Ordinata1);
                                pointslineacordsup[1] = new Point3D(Ascissa2, Ordinata2);

                                Line linecordsup = new Line(pointslineacordsup[0], pointslineacordsup[1]);
                                linecordsup.Color = System.Drawing.Color.Black;
                                linecordsup.LineWeight = 1f;
                                linecordsup.ColorMethod = colorMethodType.byEntity;
                                linecordsup.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordsup);


                                Point3D[] pointslineacordinf = new Point3D[2];

                                // Thick segment from the raw Nodo1C to the first offset end,
                                // sharing Ascissa1 and Ordinata1 with the thin line.
                                double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.Nodo1C.X, 2) + Math.Pow(p.Nodo1.Y - c.Nodo1C.Y, 2));
                                double Ascissa4 = Ascissa1;

                                double Ordinata3 = c.Nodo1C.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata4 = Ordinata1;
                                pointslineacordinf[0] = new Point3D(Ascissa3, Ordinata3);
                                pointslineacordinf[1] = new Point3D(Ascissa4, Ordinata4);

                                Line linecordinf = new Line(pointslineacordinf[0], pointslineacordinf[1]);
                                linecordinf.Color = System.Drawing.Color.Black;
                                linecordinf.LineWeight = 3f;
                                linecordinf.ColorMethod = colorMethodType.byEntity;
                                linecordinf.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordinf);


                                Point3D[] pointslineacordinfdx = new Point3D[2];

                                // Thick segment from the raw Nodo2C to the second offset end,
                                // sharing Ascissa2 and Ordinata2 with the thin line.
                                double Ascissa5 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.Nodo2C.X, 2) + Math.Pow(p.Nodo1.Y - c.Nodo2C.Y, 2));
                                double Ascissa6 = Ascissa2;

                                double Ordinata5 = c.Nodo2C.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata6 = Ordinata2;
                                pointslineacordinfdx[0] = new Point3D(Ascissa5, Ordinata5);
                                pointslineacordinfdx[1] = new Point3D(Ascissa6, Ordinata6);

                                Line linecordinfdx = new Line(pointslineacordinfdx[0], pointslineacordinfdx[1]);
                                linecordinfdx.Color = System.Drawing.Color.Black;
                                linecordinfdx.LineWeight = 3f;
                                linecordinfdx.ColorMethod = colorMethodType.byEntity;
                                linecordinfdx.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordinfdx);
                            }

                        }
                    }
                }
                else
                {
                    // The _M elements carry their end points as separate nodes rather than offset
                    // vectors, so every point here maps one node straight to the plane.
                    foreach (Maschi_M m in listamaschi_M)
                    {
                        if (m.NameP == p.Name)
                        {
                            Point3D[] pointslineamaschiodx = new Point3D[2];

                            // Thin vertical line at Nodo1M's abscissa, from Nodo1M's height to
                            // Nodo2M's.
                            double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - m.Nodo1M.X, 2) + Math.Pow(p.Nodo1.Y - m.Nodo1M.Y, 2));
                            double Ascissa2 = Ascissa1;

                            double Ordinata1 = m.Nodo1M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata2 = m.Nodo2M.Z - (Piano.Quota - Piano.Altezza);
                            pointslineamaschiodx[0] = new Point3D(Ascissa1, Ordinata1);
                            pointslineamaschiodx[1] = new Point3D(Ascissa2, Ordinata2);

                            Line lineodx = new Line(pointslineamaschiodx[0], pointslineamaschiodx[1]);
                            lineodx.Color = System.Drawing.Color.Black;
                            lineodx.LineWeight = 1f;
                            lineodx.ColorMethod = colorMethodType.byEntity;
                            lineodx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(lineodx);


                            Point3D[] pointslineamaschisx = new Point3D[2];

                            // Ascissa3 repeats Ascissa1's formula, so this thick segment is
                            // vertical, from Nodo_inf_M's height to Nodo1M's; the X and Y of
                            // Nodo_inf_M are not read.
                            double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - m.Nodo1M.X, 2) + Math.Pow(p.Nodo1.Y - m.Nodo1M.Y, 2));
                            double Ascissa4 = Ascissa1;

                            double Ordinata3 = m.Nodo_inf_M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata4 = m.Nodo1M.Z - (Piano.Quota - Piano.Altezza);
                            pointslineamaschisx[0] = new Point3D(Ascissa3, Ordinata3);
                            pointslineamaschisx[1] = new Point3D(Ascissa4, Ordinata4);

                            Line linesx = new Line(pointslineamaschisx[0], pointslineamaschisx[1]);
                            linesx.Color = System.Drawing.Color.Black;
                            linesx.LineWeight = 3f;
                            linesx.ColorMethod = colorMethodType.byEntity;
                            linesx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linesx);


                            Point3D[] pointslineaaltmaschi = new Point3D[2];

                            double Ascissa5 = Ascissa1;
                            double Ascissa6 = Ascissa1;

                            // Thick vertical segment from Nodo2M's height to Nodo_sup_M's, again
                            // at Nodo1M's abscissa; the X and Y of Nodo_sup_M are not read.
                            double Ordinata5 = m.Nodo2M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata6 = m.Nodo_sup_M.Z - (Piano.Quota - Piano.Altezza);
                            pointslineaaltmaschi[0] = new Point3D(Ascissa5, Ordinata5);
                            pointslineaaltmaschi[1] = new Point3D(Ascissa6, Ordinata6);

                            Line linealtmaschi = new Line(pointslineaaltmaschi[0], pointslineaaltmaschi[1]);
                            linealtmaschi.Color = System.Drawing.Color.Black;
                            linealtmaschi.LineWeight = 3f;
                            linealtmaschi.ColorMethod = colorMethodType.byEntity;
                            linealtmaschi.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linealtmaschi);
                        }

                    }


                    // Draws a thin line between Nodo1F_M and Nodo2F_M. It then adds thick segments
                    // joining Nodo_sx_M to the first end and Nodo_dx_M to the second.
                    foreach (Fasce_M f in listafasce_M)
                    {
                        if (f.NameP == p.Name)
                        {
                            Point3D[] pointslineafascesup = new Point3D[2];

                            double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo1F_M.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo1F_M.Y, 2));
                            double Ascissa2 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo2F_M.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo2F_M.Y, 2));

                            double Ordinata1 = f.Nodo1F_M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata2 = f.Nodo2F_M.Z - (Piano.Quota - Piano.Altezza);
                            pointslineafascesup[0] = new Point3D(Ascissa1, Ordinata1);
                            pointslineafascesup[1] = new Point3D(Ascissa2, Ordinata2);

                            Line linefascesup = new Line(pointslineafascesup[0], pointslineafascesup[1]);
                            linefascesup.Color = System.Drawing.Color.Black;
                            linefascesup.LineWeight = 1f;
                            linefascesup.ColorMethod = colorMethodType.byEntity;
                            linefascesup.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefascesup);


                            Point3D[] pointslineafasceinf = new Point3D[2];

                            // Ascissa4 and Ordinata4 reuse the first end, so this thick segment
                            // ends exactly on the thin line.
                            double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo_sx_M.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo_sx_M.Y, 2));
                            double Ascissa4 = Ascissa1;

                            double Ordinata3 = f.Nodo_sx_M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata4 = Ordinata1;
                            pointslineafasceinf[0] = new Point3D(Ascissa3, Ordinata3);
                            pointslineafasceinf[1] = new Point3D(Ascissa4, Ordinata4);

                            Line linefasceinf = new Line(pointslineafasceinf[0], pointslineafasceinf[1]);
                            linefasceinf.Color = System.Drawing.Color.Black;
                            linefasceinf.LineWeight = 3f;
                            linefasceinf.ColorMethod = colorMethodType.byEntity;
                            linefasceinf.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefasceinf);


                            Point3D[] pointslineafasceinfdx = new Point3D[2];

                            // Ascissa6 and Ordinata6 reuse the second end, so this segment also
                            // meets the thin line.
                            double Ascissa5 = Math.Sqrt(Math.Pow(p.Nodo1.X - f.Nodo_dx_M.X, 2) + Math.Pow(p.Nodo1.Y - f.Nodo_dx_M.Y, 2));
                            double Ascissa6 = Ascissa2;

                            double Ordinata5 = f.Nodo_dx_M.Z - (Piano.Quota - Piano.Altezza);
                            double Ordinata6 = Ordinata2;
                            pointslineafasceinfdx[0] = new Point3D(Ascissa5, Ordinata5);
                            pointslineafasceinfdx[1] = new Point3D(Ascissa6, Ordinata6);

                            Line linefasceinfdx = new Line(pointslineafasceinfdx[0], pointslineafasceinfdx[1]);
                            linefasceinfdx.Color = System.Drawing.Color.Black;
                            linefasceinfdx.LineWeight = 3f;
                            linefasceinfdx.ColorMethod = colorMethodType.byEntity;
                            linefasceinfdx.LineWeightMethod = colorMethodType.byEntity;
                            model1.Entities.Add(linefasceinfdx);
                        }
                    }

                    if (p.Cord)
                    {
                        // Same pattern for the band elements. A thin line joins Nodo1C_M and
                        // Nodo2C_M, and thick segments run from NodoC_sx_M and NodoC_dx_M to those
                        // ends.
                        foreach (Telaio_Cord_M c in listacordoli_M)
                        {
                            if (c.NameP == p.Name)
                            {
                                Point3D[] pointslineacordinf = new Point3D[2];

                                double Ascissa1 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.Nodo1C_M.X, 2) + Math.Pow(p.Nodo1.Y - c.Nodo1C_M.Y, 2));
                                double Ascissa2 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.Nodo2C_M.X, 2) + Math.Pow(p.Nodo1.Y - c.Nodo2C_M.Y, 2));

                                double Ordinata1 = c.Nodo1C_M.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata2 = c.Nodo2C_M.Z - (Piano.Quota - Piano.Altezza);
                                pointslineacordinf[0] = new Point3D(Ascissa1, Ordinata1);
                                pointslineacordinf[1] = new Point3D(Ascissa2, Ordinata2);

                                Line linecordinf = new Line(pointslineacordinf[0], pointslineacordinf[1]);
                                linecordinf.Color = System.Drawing.Color.Black;
                                linecordinf.LineWeight = 1f;
                                linecordinf.ColorMethod = colorMethodType.byEntity;
                                linecordinf.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordinf);


                                Point3D[] pointslineacordinfsx = new Point3D[2];

                                // The left node joins the first end, sharing Ascissa1 and
                                // Ordinata1.
                                double Ascissa3 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.NodoC_sx_M.X, 2) + Math.Pow(p.Nodo1.Y - c.NodoC_sx_M.Y, 2));
                                double Ascissa4 = Ascissa1;

                                double Ordinata3 = c.NodoC_sx_M.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata4 = Ordinata1;
                                pointslineacordinfsx[0] = new Point3D(Ascissa3, Ordinata3);
                                pointslineacordinfsx[1] = new Point3D(Ascissa4, Ordinata4);

                                Line linecordinfsx = new Line(pointslineacordinfsx[0], pointslineacordinfsx[1]);
                                linecordinfsx.Color = System.Drawing.Color.Black;
                                linecordinfsx.LineWeight = 3f;
                                linecordinfsx.ColorMethod = colorMethodType.byEntity;
                                linecordinfsx.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordinfsx);


                                Point3D[] pointslineacordinfdx = new Point3D[2];

                                // The right node joins the second end, sharing Ascissa2 and
                                // Ordinata2.
                                double Ascissa5 = Math.Sqrt(Math.Pow(p.Nodo1.X - c.NodoC_dx_M.X, 2) + Math.Pow(p.Nodo1.Y - c.NodoC_dx_M.Y, 2));
                                double Ascissa6 = Ascissa2;

                                double Ordinata5 = c.NodoC_dx_M.Z - (Piano.Quota - Piano.Altezza);
                                double Ordinata6 = Ordinata2;
                                pointslineacordinfdx[0] = new Point3D(Ascissa5, Ordinata5);
                                pointslineacordinfdx[1] = new Point3D(Ascissa6, Ordinata6);

                                Line linecordinfdx = new Line(pointslineacordinfdx[0], pointslineacordinfdx[1]);
                                linecordinfdx.Color = System.Drawing.Color.Black;
                                linecordinfdx.LineWeight = 3f;
                                linecordinfdx.ColorMethod = colorMethodType.byEntity;
                                linecordinfdx.LineWeightMethod = colorMethodType.byEntity;
                                model1.Entities.Add(linecordinfdx);
                            }
                        }
                    }    
                }
                
                
            }

            // Regen rebuilds the graphics data of the entities just added, and Invalidate requests
            // a repaint. The early return for no selected wall skips both.
            model1.Entities.Regen();
            model1.Invalidate();

            // Resets the camera to the dimetric view on each refresh.
            model1.SetView(viewType.Dimetric, true, false);

            // Frames all entities just added, so the view fits walls of any length or height.
            model1.ZoomFit();
        }
    }
}
