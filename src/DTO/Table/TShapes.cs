namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_shapesテーブル(shapes.txt)
	/// </summary>
	public class TShapes
	{
		public decimal TimetableId { get; set; }
		public string ShapeId { get; set; }
		public decimal ShapePtSequence { get; set; }
		public decimal ShapePtLat { get; set; }
		public decimal ShapePtLon { get; set; }
	}
}
