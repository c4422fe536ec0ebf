using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Primitives
{
    /// <summary>
    /// A model file loaded through the native loader, read as a Wavefront material library:
    /// each "newmtl" material with its ambient (Ka), diffuse (Kd) and specular (Ks) coefficients,
    /// specular exponent (Ns), dissolve factor (d) and optical density (Ni).
    /// </summary>
    public class RenderEntity
    {
        private Dictionary<string, float[]> materials;

        public string fileName { get; set; }
        public IntPtr handle { get; set; }

        /// <summary>Nonzero when the loader gave no handle or the file is not there.</summary>
        public int GetErrorCode()
        {
            if (handle == IntPtr.Zero)
                return 1;
            if (!File.Exists(fileName))
                return 2;
            return 0;
        }

        /// <summary>Reads the materials of the file, at most count of them.</summary>
        public void AllocateObjects(uint count)
        {
            materials = new Dictionary<string, float[]>(StringComparer.OrdinalIgnoreCase);
            float[] current = null;
            foreach (string text in File.ReadAllLines(fileName))
            {
                string[] parts = text.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].StartsWith("#"))
                    continue;
                if (parts[0] == "newmtl")
                {
                    if (materials.Count == count)
                        break;
                    current = new float[] { 0, 0, 0, 0, 1, 1 };
                    materials[parts[1]] = current;
                    continue;
                }
                if (current == null)
                    continue;
                int index = Array.IndexOf(new string[] { "Ka", "Kd", "Ks", "Ns", "d", "Ni" }, parts[0]);
                if (index < 0)
                    continue;
                // A colour coefficient given per channel counts as the mean of its channels.
                float sum = 0, value;
                int values = 0;
                for (int i = 1; i < parts.Length; i++)
                {
                    if (float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        sum += value;
                        values++;
                    }
                }
                if (values > 0)
                    current[index] = sum / values;
            }
        }

        /// <summary>
        /// The coefficients of the named material; they are left as they are when the file has no
        /// such material.
        /// </summary>
        public void GetMaterial(string name, ref float ambient, ref float diffuse, ref float specular, ref float specularExponent, ref float dissolve, ref float opticalDensity)
        {
            float[] material;
            if (materials == null || !materials.TryGetValue(name, out material))
                return;
            ambient = material[0];
            diffuse = material[1];
            specular = material[2];
            specularExponent = material[3];
            dissolve = material[4];
            opticalDensity = material[5];
        }
    }
}
