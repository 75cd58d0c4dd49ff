/*
 * User-scoped application settings reached through one synchronized Default instance; tutorialHide
 * is stored per user and reads False until a value is saved.
 */
namespace GTFSApp.Properties
{
    /// <summary>
    /// ユーザー設定
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// 既定のインスタンス
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// チュートリアルを表示しない
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool tutorialHide
        {
            // nameof keeps the indexer key equal to the property name, which the settings base
            // class uses to find the setting.
            get { return (bool)this[nameof(tutorialHide)]; }
            set { this[nameof(tutorialHide)] = value; }
        }
    }
}
