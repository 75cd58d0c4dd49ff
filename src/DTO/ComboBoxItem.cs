namespace GTFSApp.DTO
{
    /// <summary>
    /// コンボボックスの項目
    /// </summary>
    public class ComboBoxItem
    {
        /// <summary>
        /// 内部値
        /// </summary>
        public string InnerValue { get; set; }

        /// <summary>
        /// 表示値
        /// </summary>
        public string DisplayValue { get; set; }
    }
}
