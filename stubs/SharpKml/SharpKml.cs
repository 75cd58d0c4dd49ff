// Stand-in for the SharpKml.Core package (not served by any registry here). It holds only the
// members that GTFSApp.Logic.KmlImporter calls and parses real KML with System.Xml.Linq:
// documents, folders and placemarks with their LineString geometries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Dom
{
    /// <summary>A KML element.</summary>
    public abstract class Element
    {
    }

    /// <summary>The kml root element.</summary>
    public class Kml : Element
    {
        /// <summary>The top feature (Document, Folder or Placemark), or null.</summary>
        public Feature Feature { get; set; }
    }

    /// <summary>A KML feature.</summary>
    public abstract class Feature : Element
    {
    }

    /// <summary>A feature holding other features.</summary>
    public abstract class Container : Feature
    {
        private readonly List<Feature> features = new List<Feature>();

        /// <summary>The features inside, in document order.</summary>
        public IEnumerable<Feature> Features => features;

        /// <summary>Adds a feature.</summary>
        public void AddFeature(Feature feature) => features.Add(feature);
    }

    /// <summary>The Document element.</summary>
    public class Document : Container
    {
    }

    /// <summary>The Folder element.</summary>
    public class Folder : Container
    {
    }

    /// <summary>The Placemark element.</summary>
    public class Placemark : Feature
    {
        /// <summary>Its geometry, or null.</summary>
        public Geometry Geometry { get; set; }
    }

    /// <summary>A geometry.</summary>
    public abstract class Geometry : Element
    {
    }

    /// <summary>The LineString element.</summary>
    public class LineString : Geometry
    {
        /// <summary>The points, in order.</summary>
        public CoordinateCollection Coordinates { get; set; } = new CoordinateCollection();
    }

    /// <summary>The points of a coordinates element.</summary>
    public class CoordinateCollection : List<Base.Vector>
    {
    }
}

namespace SharpKml.Base
{
    /// <summary>A point: latitude and longitude.</summary>
    public class Vector
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace SharpKml.Engine
{
    /// <summary>A KML file read from a stream.</summary>
    public class KmlFile
    {
        /// <summary>The root element: a Kml for a KML file, null otherwise.</summary>
        public Element Root { get; private set; }

        /// <summary>Reads a KML file. Throws on text that is not XML.</summary>
        public static KmlFile Load(Stream input)
        {
            XElement root = XDocument.Load(input).Root;
            var file = new KmlFile();
            if (root != null && root.Name.LocalName == "kml")
            {
                file.Root = new Kml { Feature = root.Elements().Select(ReadFeature).FirstOrDefault(f => f != null) };
            }
            return file;
        }

        private static Feature ReadFeature(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "Document":
                case "Folder":
                    Container container = e.Name.LocalName == "Document" ? (Container)new Document() : new Folder();
                    foreach (Feature child in e.Elements().Select(ReadFeature).Where(f => f != null))
                    {
                        container.AddFeature(child);
                    }
                    return container;
                case "Placemark":
                    return new Placemark { Geometry = e.Elements().Select(ReadGeometry).FirstOrDefault(g => g != null) };
                default:
                    return null;
            }
        }

        private static Geometry ReadGeometry(XElement e)
        {
            if (e.Name.LocalName != "LineString")
            {
                return null;
            }
            var line = new LineString();
            line.Coordinates.AddRange(ReadCoordinates(e.Elements().FirstOrDefault(c => c.Name.LocalName == "coordinates")));
            return line;
        }

        /// <summary>Reads "lon,lat[,alt]" tuples separated by white space (the altitude is not kept).</summary>
        private static IEnumerable<Base.Vector> ReadCoordinates(XElement coordinates)
        {
            if (coordinates == null)
            {
                yield break;
            }
            foreach (string tuple in coordinates.Value.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double[] v = tuple.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                yield return new Base.Vector { Longitude = v[0], Latitude = v[1] };
            }
        }
    }
}
