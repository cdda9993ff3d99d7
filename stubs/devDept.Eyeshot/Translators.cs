// Stand-in for the devDept Eyeshot file readers, which cannot be had here. ReadAutodesk reads the
// LINE entities of an ASCII DXF file; a DWG file, or one it cannot read, gives no entities. See
// README.md.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Serialization;

namespace devDept.Eyeshot.Translators
{
    public abstract class ReadFileAsync : WorkUnit
    {
        protected ReadFileAsync(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
        public bool Result { get; protected set; }
        public Entity[] Entities { get; protected set; } = new Entity[0];

        public void AddToScene(Model model, Color color)
        {
            foreach (Entity entity in Entities)
                model.Entities.Add(entity, color);
        }

        public void RotateEverythingAroundX(double angleInRadians)
        {
            foreach (Entity entity in Entities)
                entity.RotateAroundX(angleInRadians);
        }
    }

    // A viewport file: this stand-in reads none, so it holds no entities and no camera.
    public class ReadFile : ReadFileAsync
    {
        public ReadFile(string fileName) : base(fileName)
        {
        }

        public FileSerializer FileSerializer { get; } = new FileSerializer();

        protected internal override void DoWork()
        {
        }
    }

    public class ReadAutodesk : ReadFileAsync
    {
        public ReadAutodesk(string fileName) : base(fileName)
        {
        }

        // An ASCII DXF file is a list of pairs of lines: a group code, then its value. A LINE of
        // the ENTITIES section has its start in the codes 10, 20, 30 and its end in 11, 21, 31.
        protected internal override void DoWork()
        {
            var lines = new List<Entity>();
            try
            {
                string[] text = File.ReadAllLines(FileName);
                string section = null;
                double[] ends = null;
                for (int i = 0; i + 1 < text.Length; i += 2)
                {
                    int code = int.Parse(text[i].Trim(), CultureInfo.InvariantCulture);
                    string value = text[i + 1].Trim();
                    if (code == 0)
                    {
                        if (ends != null)
                            lines.Add(new Line(new Point3D(ends[0], ends[1], ends[2]), new Point3D(ends[3], ends[4], ends[5])));
                        ends = section == "ENTITIES" && value == "LINE" ? new double[6] : null;
                        if (value == "ENDSEC")
                            section = null;
                    }
                    else if (code == 2 && section == null && i >= 2 && text[i - 1].Trim() == "SECTION")
                        section = value;
                    else if (ends != null && code >= 10 && code <= 31 && code % 10 <= 1)
                        ends[(code % 10) * 3 + code / 10 - 1] = double.Parse(value, CultureInfo.InvariantCulture);
                }
                Entities = lines.ToArray();
                Result = true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IOException)
            {
                Entities = new Entity[0];
                Result = false;
            }
        }
    }
}
