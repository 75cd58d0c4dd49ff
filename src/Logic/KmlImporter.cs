/*
 * Reads a KML file and turns the coordinates of its LineString placemarks into one ordered list of
 * shape points, wrapped in a KmlImportResult. LoadRouteShapes opens and parses the file,
 * ExtractPlacemarks walks the feature tree to collect placemarks, and GetLineShapes converts their
 * line geometry into ShapesInfo rows. Failures are reported through the result's Result flag and
 * ErrorMessage, not thrown.
 */
using GTFSApp.DTO.Table;
using log4net;
using SharpKml.Dom;
using SharpKml.Engine;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace GTFSApp.Logic
{
    public class KmlImporter
    {
        /// <summary>
        /// ロガー
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public KmlImportResult LoadRouteShapes(string kmlPath)
        {
            logger.Info("START");

            // Starts out as a failure with an empty message and no shapes. Only the full success
            // path below sets Result to true, so every early return reports failure.
            KmlImportResult result = new KmlImportResult
            {
                Result = false,
                ErrorMessage = "",
                ImportShapes = null
            };

            // File.Exists also returns false for a null or empty path, so such input returns here
            // without touching the file system further.
            if (!File.Exists(kmlPath))
            {
                result.ErrorMessage = $"{"ファイル"}が存在しません。";
                logger.Info("END");
                return result;
            }

            try
            {
                // The using block closes the stream on every exit from it, including the early
                // return for a non-KML root.
                using (var stream = File.Open(kmlPath, FileMode.Open))
                {
                    // The as-cast yields null when the document's top element is not a kml
                    // element.
                    var kml = KmlFile.Load(stream).Root as Kml;
                    if(kml == null)
                    {
                        result.ErrorMessage = "読み込んだファイルがKMLのフォーマットではありません。";
                        logger.Info("END");
                        return result;
                    }

                    List<Placemark> placemarks = new List<Placemark>();
                    // kml.Feature may be null for a kml element with no content. ExtractPlacemarks
                    // then adds nothing, and the import succeeds with an empty shape list.
                    ExtractPlacemarks(kml.Feature, placemarks);

                    result.ImportShapes = GetLineShapes(placemarks);
                    result.Result = true;
                }

                logger.Info("END");
                return result;

            }
            catch (System.Exception e)
            {
                // Any exception from opening, parsing or converting ends here. Its message becomes
                // ErrorMessage and Result stays false.
                logger.Error(e);
                result.ErrorMessage = e.Message;
                return result;
            }
            
        }

        /// <summary>
        /// Depth-first walk. A placemark is collected and not descended into. A container such as a
        /// Document or Folder has each child visited in order, and any other feature is ignored.
        /// Placemarks therefore come out in document order.
        /// </summary>
        private void ExtractPlacemarks(Feature feature, List<Placemark> placemarks)
        {
            var placemark = feature as Placemark;
            if (placemark != null)
            {
                placemarks.Add(placemark);
                return;
            }

            var container = feature as Container;
            if (container != null)
            {
                foreach (var f in container.Features)
	            {
		            ExtractPlacemarks(f,placemarks);
	            }
            }
        }

        /// <summary>
        /// LineStringを取得する
        /// </summary>
        /// <param name="placemarks"></param>
        /// <returns></returns>
        private List<ShapesInfo> GetLineShapes(List<Placemark> placemarks)
        {
            // Points of all LineStrings go into this single list. Placemarks with other geometry,
            // such as a Point or Polygon, contribute nothing.
            List<ShapesInfo> lineShapes = new List<ShapesInfo>();

            // Geometry is the actual shape of the Placemark: LineString, Point, Polygon, etc…
            foreach (var item in placemarks)
            {
                var lineString = item.Geometry as LineString;
                if (lineString != null)
                {
                    // Coordinates stores the actual data: latitude, longitude and altitude.
                    foreach (var coord in lineString.Coordinates)
                    {
                        // ShapePtSeq comes from the list's running count, so numbering continues
                        // across LineStrings: two lines of 3 and 2 points give sequences 1 to 5.
                        // Latitude and longitude are stored as text through ToString(), which
                        // follows the current culture's number format, and altitude is dropped.
                        lineShapes.Add(new ShapesInfo
                        {
                            ShapePtLat = coord.Latitude.ToString(),
                            ShapePtLon = coord.Longitude.ToString(),
                            ShapePtSeq = lineShapes.Count + 1
                        });
                    }
                }
            }

            return lineShapes;
        }
    
    }
}
