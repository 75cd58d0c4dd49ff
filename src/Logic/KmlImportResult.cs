/*
 * Carries the outcome of a KML import: a success flag, an error message and the extracted shape
 * points.
 */
using GTFSApp.DTO.Table;
using System.Collections.Generic;

namespace GTFSApp.Logic
{
    public class KmlImportResult
    {
        public bool Result { get; set; }
        public string ErrorMessage { get; set; }
        public List<ShapesInfo> ImportShapes { get; set; }
    }
}
