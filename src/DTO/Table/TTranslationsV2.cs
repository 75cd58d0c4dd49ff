/*
 * Holds translation rows in two shapes: TTranslationsV2 keyed by TransId, and
 * TranslationsEachTable keyed by a field name. In both, equality covers only the field, the
 * language and the translated text. Collections that rely on Equals and GetHashCode, such as a
 * HashSet or Distinct, therefore treat rows that differ only in ids or timestamps as duplicates.
 */
namespace GTFSApp.DTO.Table
{
	public class TTranslationsV2
	{
		public decimal TimetableId { get; set; }
		public string TransInfoId { get; set; }
		public string TransId { get; set; }
		public string Lang { get; set; }
		public string Translation { get; set; }
		public string UpdatedDatetime { get; set; }
		public string CreatedDatetime { get; set; }

		public TTranslationsV2(decimal TimetableId, string TransInfoId, string TransId, string Lang, string Translation, string UpdatedDatetime, string CreatedDatetime)
		{
			this.TimetableId = TimetableId;
			this.TransInfoId = TransInfoId;
			this.TransId = TransId;
			this.Lang = Lang;
			this.Translation = Translation;
			this.UpdatedDatetime = UpdatedDatetime;
			this.CreatedDatetime = CreatedDatetime;
		}

		public TTranslationsV2()
		{

		}

		public override bool Equals(object obj)
		{
			TTranslationsV2 other = obj as TTranslationsV2;
			if (other == null)
				return false;
			// TimetableId, TransInfoId and the two datetimes are left out of the comparison.
			return (this.TransId == other.TransId) && (this.Lang == other.Lang) && (this.Translation == other.Translation);
		}

		public override int GetHashCode()
		{
			// The hash XORs the same three fields that Equals compares, so equal objects produce
			// the same hash.
			return this.TransId.GetHashCode() ^ this.Lang.GetHashCode() ^ this.Translation.GetHashCode();
		}
	}

	public class TranslationsEachTable
	{
		public decimal Id { get; set; }
		public string TranslationField { get; set; }
		public string Language { get; set; }
		public string Translation { get; set; }

		public TranslationsEachTable(decimal Id, string TranslationField, string Lang, string Translation)
		{
			this.Id = Id;
			this.TranslationField = TranslationField;
			this.Language = Lang;
			this.Translation = Translation;
		}

		public TranslationsEachTable()
		{

		}

		public override bool Equals(object obj)
		{
			TranslationsEachTable other = obj as TranslationsEachTable;
			if (other == null)
				return false;
			// Id is not compared, so the same translation of a field counts as equal across
			// different ids.
			return (this.TranslationField == other.TranslationField) && (this.Language == other.Language) && (this.Translation == other.Translation);
		}

		public override int GetHashCode()
		{
			return this.TranslationField.GetHashCode() ^ this.Language.GetHashCode() ^ this.Translation.GetHashCode();
		}
	}
}
