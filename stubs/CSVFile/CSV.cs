// Stand-in for the CSVFile package's CSV.ParseLine (not served here); hands on to CsvHelper.
using CsvHelper;

namespace CSVFile
{
	public static class CSV
	{
		static readonly CsvReaderOptions options = new CsvReaderOptions { Separator = ',', HasHeader = false, SkipEmptyLines = false };

		public static string[] ParseLine(string line)
		{
			using (CsvReader reader = CsvReader.FromText(line, options))
			{
				if (!reader.Read()) return new string[] { "" };
				string[] fields = new string[reader.FieldCount];
				for (int i = 0; i < fields.Length; i++) fields[i] = reader.GetString(i);
				return fields;
			}
		}
	}
}
