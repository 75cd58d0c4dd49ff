/*
 * Maps enum members to and from strings taken from attributes on their fields. GetValue and
 * GetDescription read a ValueAttribute or DescriptionAttribute through GetAttribute and fall back
 * to the member name. The reverse methods scan every member of T and compare those same strings,
 * so a member without the attribute is found by its name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 列挙型拡張クラス
    /// </summary>
    public static class EnumExtentions
    {
        /// <summary>
        /// 列挙子の値属性
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        public class ValueAttribute : Attribute
        {
            /// <summary>
            /// 値
            /// </summary>
            public string Value { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="value">値</param>
            public ValueAttribute(string value)
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// 列挙子の値属性を取得する
        /// </summary>
        /// <param name="value">列挙子</param>
        /// <returns>値属性、無い場合は列挙子名</returns>
        public static string GetValue(this Enum value)
        {
            var attribute = GetAttribute<ValueAttribute>(value);
            // A member marked [Value("1")] gives "1"; a member without the attribute gives its own
            // name.
            return attribute == null ? value.ToString() : attribute.Value;
        }

        /// <summary>
        /// 列挙子の説明属性を取得する
        /// </summary>
        /// <param name="value">列挙子</param>
        /// <returns>説明属性、無い場合は列挙子名</returns>
        public static string GetDescription(this Enum value)
        {
            var attribute = GetAttribute<DescriptionAttribute>(value);
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// 列挙子の説明属性を取得する
        /// </summary>
        /// <typeparam name="T">列挙型</typeparam>
        /// <param name="value">列挙子</param>
        /// <returns>説明属性</returns>
        public static string GetDescription<T>(Enum value) where T : struct
        {
            // Enum.ToObject reinterprets the numeric value as a member of T, so a member of
            // another enum with value 2 yields the description of T's member with value 2.
            return ((Enum)Enum.ToObject(typeof(T), value)).GetDescription();
        }

        /// <summary>
        /// 説明属性から列挙子を取得する
        /// </summary>
        /// <typeparam name="T">列挙型</typeparam>
        /// <param name="description">説明属性</param>
        /// <returns>列挙子</returns>
        public static T GetEnumFromDescription<T>(this string description) where T : struct
        {
            // Single throws InvalidOperationException when no member or more than one member
            // matches; the comparison is exact and case-sensitive.
            return Enum.GetValues(typeof(T)).Cast<T>().Single(e => ((Enum)(object)e).GetDescription() == description);
        }

        /// <summary>
        /// 値属性から列挙子を取得する
        /// </summary>
        /// <typeparam name="T">列挙型</typeparam>
        /// <param name="value">値属性</param>
        /// <returns>列挙子</returns>
        public static T GetEnumFromValue<T>(this string value) where T : struct
        {
            // Same matching rule as above, using the value attribute or the member name.
            return Enum.GetValues(typeof(T)).Cast<T>().Single(e => ((Enum)(object)e).GetValue() == value);
        }

        /// <summary>
        /// 列挙子の属性を取得する
        /// </summary>
        private static TAttribute GetAttribute<TAttribute>(Enum value) where TAttribute : Attribute
        {
            // For a number with no defined member, or a combination of flags, ToString gives no
            // field name, GetField returns null, and the callers fall back to ToString.
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<TAttribute>();
        }
    }
}
