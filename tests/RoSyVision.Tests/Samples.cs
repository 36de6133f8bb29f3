using System.IO;
using System.Linq;
using Fenvero.RoSyVision.Core.Model;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Model.Impl.Geometry;
using Fenvero.RoSyVision.Model.Impl.Graphics;

namespace RoSyVision.Tests
{
    /// <summary>
    /// The sample drawings, copied to a fresh folder: opening a .zgd rewrites it.
    /// </summary>
    internal static class Samples
    {
        public static string Copy(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "rosy-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Samples).Assembly.Location), "samples", name), path);
            return path;
        }

        /// <summary>
        /// Writes a drawing in the stand-in's format from its records, after the first line.
        /// </summary>
        public static string Write(params string[] records)
        {
            string path = Path.Combine(Path.GetTempPath(), "rosy-" + Path.GetRandomFileName() + ".vellelix");
            File.WriteAllLines(path, new[] { "vellelix-stub 1" }.Concat(records));
            return path;
        }

        /// <summary>
        /// Registers the model factories as the editor does before it opens a file.
        /// </summary>
        public static void RegisterFactories()
        {
            if (!Registry.Instance.ContainsKey(GeometryFactory.NAMESPACE_URI))
                Registry.Instance.Add(GeometryFactory.NAMESPACE_URI, GeometryFactoryImpl.Instance);
            if (!Registry.Instance.ContainsKey(GraphicsFactory.NAMESPACE_URI))
                Registry.Instance.Add(GraphicsFactory.NAMESPACE_URI, GraphicsFactoryImpl.Instance);
        }
    }
}
