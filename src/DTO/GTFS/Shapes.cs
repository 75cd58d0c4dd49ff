namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// shapes.txtの1行
	/// </summary>
	public class Shapes
	{
		public string ShapeId { get; set; }
		public string ShapePtLat { get; set; }
		public string ShapePtLon { get; set; }
		public string ShapePtSequence { get; set; }
	}
}
