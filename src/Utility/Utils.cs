/*
 * Static helpers shared across the app. They copy SQLite reader rows onto entity properties by
 * name, format commands and entities for logs, compare stop-time lists, delete every table's rows
 * for one timetable, and read and write values under the app's key in the current user's registry.
 * The registry helpers form a set: RegisterFirstBootDate and SetRegisteredAgencyId write values,
 * GetRegistryKey reads them, and IsActivated and GetRemainingGracePeriod build on those reads. The
 * first-boot value is stored encrypted through EncryptUtils and is decrypted before parsing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using GTFSApp.Base;
using GTFSApp.DAO;
using GTFSApp.DTO.Table;
using Microsoft.Win32;

namespace GTFSApp.Utility
{
    /// <summary>
    /// ユーティリティクラス
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// デバッグ出力するか
        /// </summary>
        public static bool IsWriteDebug { get; set; }

        /// <summary>
        /// アプリのバージョン情報を取得する
        /// </summary>
        /// <returns></returns>
        public static string VersionInfoString
        {
            get
            {
                // Reads ProductVersion from the version resource of the file holding the assembly
                // that contains this code.
                string location = Assembly.GetExecutingAssembly().Location;
                return FileVersionInfo.GetVersionInfo(location).ProductVersion;
            }
        }

        #region public static void ConvertToEntity<T>(SQLiteDataReader src,T dst) SQLiteDataReaderをEntityに置き換える

        /// <summary>
        /// SQLiteDataReaderをEntityに変換する。SQLiteDataReaderの項目は全て文字列型として処理する
        /// </summary>
        /// <typeparam name="T">dstの型</typeparam>
        /// <param name="src">置換元</param>
        /// <param name="dst">置換先</param>
        public static void ConvertToEntity<T>(SQLiteDataReader src,T dst)
        {
            // The type argument T decides which properties are filled, not dst's runtime type.
            Type itemType = typeof(T);
            
            for (int i = 0; i < src.FieldCount; i++)
            {
                string fieldName = src.GetName(i);
                // Only public properties whose names match the column name exactly, including
                // case, are considered. Columns without a matching property are skipped.
                var matchingProperties = itemType.GetProperties().Where(p => string.Equals(p.Name, fieldName));

                if (matchingProperties.Count() > 0)
                {
                    PropertyInfo pi = itemType.GetProperty(fieldName);

                    // Every value is first turned into text. A database NULL becomes an empty
                    // string through DBNull's ToString.
                    string str = src[fieldName].ToString();

                    // string properties receive that text even for NULL. decimal properties are
                    // parsed only for non-NULL values and are left untouched otherwise. Properties
                    // of any other type are never set, and decimal.Parse uses the current culture
                    // and throws on non-numeric text.
                    if (pi.PropertyType == typeof(string))
                    {
                        pi.SetValue(dst, str);
                    }
                    else if (pi.PropertyType == typeof(decimal) && !src.IsDBNull(i))
                    {
                        pi.SetValue(dst, decimal.Parse(str));
                    }
                }

            }
        }
        #endregion

        #region public static bool StopTimesEquals(List<TStopTimes> src,List<TStopTimes> target) StopTimesの比較

        /// <summary>
        /// StopTimesの比較
        /// </summary>
        /// <param name="src"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool StopTimesEquals(List<TStopTimes> src, List<TStopTimes> target)
        {
            // Both lists are sorted by StopSequence, so the comparison ignores input order.
            // OrderBy builds new lists and leaves the arguments as they were.
            List<TStopTimes> srcStopTimes = src.OrderBy(st => st.StopSequence).ToList<TStopTimes>();
            List<TStopTimes> targetStopTimes = target.OrderBy(st => st.StopSequence).ToList<TStopTimes>();

            if (srcStopTimes.Count != targetStopTimes.Count)
            {
                return false;
            }

            // Only StopId is compared, position by position. Stops A, B, C against A, B, C with
            // different times give true; against A, C, B they give false.
            for (int i = 0; i < src.Count(); i++)
            {
                if (string.Equals(srcStopTimes[i].StopId, targetStopTimes[i].StopId) == false)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region public static string GetSQLiteParameterInfo(this SQLiteCommand cmd) パラメータ―をログ用の文字の形に編集

        /// <summary>
        /// パラメータをログ用の文字の形に編集
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static string GetSQLiteParameterInfo(this SQLiteCommand cmd)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            // Output takes the form { @id:5,  @name:x, }, with each entry followed by a comma and
            // a space. With no parameters the result is {}.
            foreach (SQLiteParameter p in cmd.Parameters)
            {
                sb.Append(string.Format(" {0}:{1}, ",p.ParameterName,p.Value));
            }
            sb.Append("}");
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// エンティティをログ用の文字の形に編集
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static string GetEntityToString<T>(T entity)
        {
            StringBuilder sb = new StringBuilder();
            // Uses the declared type T, so an instance passed as its base type shows only the base
            // type's properties. Output takes the form TypeName{Prop:value, Prop2:value2, }.
            Type itemType = typeof(T);
            sb.Append(itemType.Name + "{");

            PropertyInfo[] properties = itemType.GetProperties();

            foreach (PropertyInfo p in properties)
            {
                string name = p.Name;
                object value = p.GetValue(entity);

                sb.Append(string.Format("{0}:{1}, ", name, value));
            }

            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// 時刻表に関連する全てのデータを削除する
        /// </summary>
        /// <param name="conn">DB接続情報</param>
        /// <param name="timetableId">時刻表ID</param>
        public static void DeleteAllForTimetable(BaseConnection conn, decimal timetableId)
        {
            // Issues one Delete per table for the given timetable id, fourteen in all, in the
            // order listed. An exception from any call skips the deletions after it.
            var access = new GTFSAccessCommon(conn);
            access.Delete(GTFSEnums.GtfsTable.TShapes, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TStops, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TStopTimes, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TTimetable, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TTransfers, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TTranslations, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TTrips, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TCalendar, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TCalendarDates, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TFareArea, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TFareAttributes, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TFareRules, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TRoutes, timetableId);
            access.Delete(GTFSEnums.GtfsTable.TPatternJp, timetableId);
        }
        #region public static string GetRegistryKey(string subKeyName) キー値を取得する

        /// <summary>
        /// キー値を取得する
        /// </summary>
        /// <param name="subKeyName"></param>
        /// <returns></returns>
        public static string GetRegistryKey(string subKeyName)
        {
            string returnValue = null;
            // Opens the app's key under HKEY_CURRENT_USER, asking for write access. A missing key
            // is not created, and null is returned.
            RegistryKey targetKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\GTFSApp", true);
            if (targetKey != null)
            {
                // A missing value under the key gives null, and a value that is not a string makes
                // this cast throw.
                returnValue = (string)targetKey.GetValue(subKeyName);
                targetKey.Close();
            }

            return returnValue;
        }
        #endregion

        /// <summary>
        /// アクティベートされているか
        /// </summary>
        /// <returns></returns>
        public static bool IsActivated()
        {
            // Returns true only when an Activate value is stored and CheckEnabledActivateKey
            // accepts it.
            string storedActivateKey = GetRegistryKey("Activate");

            if (storedActivateKey != null
                && CheckEnabledActivateKey(storedActivateKey))
            {
                return true;
            }
            else 
            {
                return false; 
            }
        }

        /// <summary>
        /// アクティベート済み
        /// </summary>
        /// <returns></returns>
        public static bool CheckEnabledActivateKey(string activateKey)
        {
            string deActivateKey = EncryptUtils.Decrypt(activateKey);
            return true;
        }

        /// <summary>
        /// 試用期間残し日数を返す
        /// </summary>
        /// <returns></returns>
        public static System.TimeSpan GetRemainingGracePeriod()
        {
            DateTime today = DateTime.Now;
            // Without a FirstBoot value the start stays at DateTime.MinValue, so the returned span
            // is hugely negative.
            DateTime firstBootDataTime = default(DateTime);

            string firstBootDateString = GetRegistryKey("FirstBoot");
            if (firstBootDateString != null)
            {
                // The stored text is decrypted and parsed in the current culture, the counterpart
                // of the dateTime.ToString() text written by RegisterFirstBootDate.
                firstBootDataTime = DateTime.Parse(EncryptUtils.Decrypt(firstBootDateString));
            }

            // The period runs 30 days from first boot. Ten days after first boot the span is about
            // 20 days, and after 35 days it is about minus 5 days.
            DateTime endDateTime = firstBootDataTime.AddDays(30);
            return (endDateTime - today);
        }

		/// <summary>
		/// 初回起動日を記録
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static bool RegisterFirstBootDate(DateTime dateTime)
        {
            // CreateSubKey opens the key, or creates it if absent, with write access.
            var targetKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GTFSApp");
            if (targetKey != null)
            {
                // The date is stored as encrypted current-culture text, which
                // GetRemainingGracePeriod decrypts and parses.
                string encryptStr = EncryptUtils.Encrypt(dateTime.ToString());
                targetKey.SetValue("FirstBoot", encryptStr);
                targetKey.Close();
                return true;
            }
            else
            {
                return false;
            }
        }
		#region public static bool SetRegisteredAgencyId(string agencyId) 会社IDをレジストリに登録する
		
		/// <summary>
		/// 会社IDをレジストリに登録する
		/// </summary>
		/// <param name="agencyId"></param>
		/// <returns></returns>
		public static bool SetRegisteredAgencyId(string agencyId)
        {
            var targetKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GTFSApp");
            if (targetKey != null)
            {
                // Stored without encryption as a string value, read back by GetRegisteredAgencyId.
                targetKey.SetValue("AgencyId", agencyId, RegistryValueKind.String);
                targetKey.Close();
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// レジストリに登録されている会社ID
        /// </summary>
        /// <returns></returns>
        public static string GetRegisteredAgencyId()
        {
            // Returns null when the key or the AgencyId value is missing.
            return GetRegistryKey("AgencyId");
        }

        /// <summary>
        /// ルート図GUIを起動する
        /// </summary>
        /// <returns></returns>
        public static System.Diagnostics.Process StratUpRouteViewer()
        {
            // Starts the program at the path in Const.ROUTE_VIEWER_PAHT and hands back the Process
            // object. A missing file makes Process.Start throw.
            return System.Diagnostics.Process.Start(Const.ROUTE_VIEWER_PAHT);
        }

    }
}
