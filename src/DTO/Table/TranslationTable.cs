using System.Collections.Generic;
using System.Linq;

namespace GTFSApp.DTO.Table
{
	/// <summary>
	/// 翻訳対象1件の言語ごとの翻訳（日本語・よみがな・英語は常に含む）
	/// </summary>
	public class TranslationTable
	{
		/// <summary>
		/// 常に表示する言語
		/// </summary>
		private static readonly string[] DEFAULT_LANGUAGES = { "ja", "ja-Hrkt", "en" };

		/// <summary>
		/// 言語ごとの翻訳
		/// </summary>
		public List<TranslationsEachTable> Items { get; } = new List<TranslationsEachTable>();

		/// <summary>
		/// 言語の翻訳（無い場合は空文字）
		/// </summary>
		public string this[string language]
		{
			get { return Items.FirstOrDefault(i => i.Language == language)?.Translation ?? string.Empty; }
		}

		public TranslationTable() : this(new List<TTranslationsV3>())
		{

		}

		public TranslationTable(List<TTranslationsV3> translations)
		{
			var languages = DEFAULT_LANGUAGES.Concat(translations.Select(t => t.Language)).Distinct();
			foreach (string language in languages)
			{
				string translation = translations.FirstOrDefault(t => t.Language == language)?.Translation ?? string.Empty;
				Items.Add(new TranslationsEachTable(Items.Count + 1, translations.FirstOrDefault()?.FieldName, language, translation));
			}
		}
	}
}
