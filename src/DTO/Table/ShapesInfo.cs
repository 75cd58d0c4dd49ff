namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// 描画データの通過ポイント
	/// </summary>
	public class ShapesInfo
	{
		public string ShapeId { get; set; }
		public string ShapePtLat { get; set; }
		public string ShapePtLon { get; set; }
		public decimal ShapePtSeq { get; set; }
	}
}
