namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// t_transfersテーブル(transfers.txt)
	/// </summary>
	public class TTransfers
	{
		public decimal TimetableId { get; set; }
		public string FromStopId { get; set; }
		public string ToStopId { get; set; }
		public string TransferType { get; set; }
		public string MinTransferTime { get; set; }
	}
}
