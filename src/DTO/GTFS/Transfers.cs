namespace GTFSApp.DTO.GTFS
{
	/// <summary>
	/// transfers.txtの1行
	/// </summary>
	public class Transfers
	{
		public string FromStopId { get; set; }
		public string ToStopId { get; set; }
		public string TransferType { get; set; }
		public string MinTransferTime { get; set; }
	}
}
