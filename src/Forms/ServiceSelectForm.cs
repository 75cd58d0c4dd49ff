using System.Collections.Generic;

namespace GTFSApp.Forms
{
    /// <summary>
    /// 運行日選択画面（運行日追加）：表示中の運行日タブを除いた公開期間の運行日から選ぶ
    /// </summary>
    public class ServiceSelectForm : GTFSFrm151
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="timetableId">時刻表ID</param>
        /// <param name="serviceIds">表示中の運行日タブの文字列</param>
        public ServiceSelectForm(decimal timetableId, List<string> serviceIds) : base(timetableId, null, serviceIds)
        {
        }
    }
}
