/*
 * Carries one row of the t_trips table, loaded from trips.txt, with the timetable id as a decimal
 * and every other column as text.
 */
namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_tripsテーブル(trips.txt)
	/// </summary>
	public class TTrips
	{
		public decimal TimetableId { get; set; }
		public string TripId { get; set; }
		public string TripHeadsign { get; set; }
		public string RouteId { get; set; }
		public string DirectionId { get; set; }
		public string BlockId { get; set; }
		public string ShapeId { get; set; }
		public string ServiceId { get; set; }
		public string JpPatternId { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }

		/// <summary>
		/// Each parameter has the same name as its property, so this. is needed to assign the
		/// property and not the parameter itself.
		/// </summary>
		public TTrips(decimal TimetableId, string TripId, string TripHeadsign, string RouteId, string DirectionId, string BlockId, string ShapeId, string ServiceId, string JpPatternId, string UpdatedDatetime, string CreatedDatetime)
		{
			this.TimetableId = TimetableId;
			this.TripId = TripId;
			this.TripHeadsign = TripHeadsign;
			this.RouteId = RouteId;
			this.DirectionId = DirectionId;
			this.BlockId = BlockId;
			this.ShapeId = ShapeId;
			this.ServiceId = ServiceId;
			this.JpPatternId = JpPatternId;
			this.UpdatedDatetime = UpdatedDatetime;
			this.CreatedDatetime = CreatedDatetime;
		}

		/// <summary>
		/// The empty constructor lets a trip be created first and its properties set afterwards.
		/// </summary>
		public TTrips()
		{

		}
	}
}
