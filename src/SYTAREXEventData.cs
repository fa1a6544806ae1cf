/*
 * Holds one event record (bilingual titles and URLs, a category bit set, a date and an image
 * path), built from a single CSV line. ParseEventRow reads a variable run of 0/1 flag columns
 * whose count comes from the category enum. The catalog, books and intercommunication parsers
 * instead read a fixed seven-column layout and assign a single category. Fields are serialized for
 * Unity, but only the parse methods and the title/URL constructor set them.
 */
using UnityEngine;
using System;

[Serializable]
public class SYTAREXEventData
{
    [SerializeField] protected string id;
    [SerializeField] protected string jaTitle;
    [SerializeField] protected string enTitle;
    /// <summary>
    /// ParseEventRow builds this by OR-ing in one bit per flag column, while the fixed-layout
    /// parsers assign a single value.
    /// </summary>
    [EnumFlags][SerializeField] protected SYTAREXEventCategory category;
    [SerializeField] protected DateTime date;
    [SerializeField] protected string path;
    [SerializeField] protected string jaUrl;
    [SerializeField] protected string enUrl;

    public string ID { get { return id; } }
    /// <summary>
    /// Not serialized and not set anywhere in this class, so callers must assign it.
    /// </summary>
    public int TextureIndex { get; set; }
    public string ImagePath { get { return path; } }
    public string JaTitle { get { return jaTitle; } }
    public string EnTitle { get { return enTitle; } }
    public string EnUrl { get { return enUrl; } }
    public string JaUrl { get { return jaUrl; } }
    public SYTAREXEventCategory Category { get { return category; } }
    public DateTime Date { get { return date; } }

    public static SYTAREXEventData ParseEventRow(string row)
    {
        var _instance = new SYTAREXEventData();
        var args = CSVFile.CSV.ParseLine(row);
        _instance.id = args[0];
        _instance.jaTitle = args[1];
        _instance.enTitle = args[2];
        // The enum's value count minus three gives the number of flag columns; for example, eight
        // enum values give five flag columns, at indices 3 to 7.
        var flags_count = System.Enum.GetValues(typeof(SYTAREXEventCategory)).Length - 3;
        var last_column_index = flags_count + 3;
        for (int i = 3; i < last_column_index; i++)
        {
            var value = 0;
            // Only a cell that parses exactly to 1 sets a flag, so blanks, 0 or text leave it
            // clear. Column 3 maps to bit 0, column 4 to bit 1, and so on.
            if (int.TryParse(args[i], out value) && value == 1)
            {
                var index = i - 3;
                var flag = (SYTAREXEventCategory)(1 << index);
                _instance.category |= flag;
            }
        }
        // The date is read two past the last flag column, so with five flags column 8 is not read
        // and the date comes from column 9. A failed parse leaves DateTime's default value.
        DateTime.TryParse(args[last_column_index + 1], out _instance.date);
        _instance.jaUrl = args[last_column_index + 2];
        _instance.enUrl = args[last_column_index + 3];
        // The image path column is optional, and a row that ends before it yields an empty path.
        _instance.path = args.Length > last_column_index + 4 ? args[last_column_index + 4] : "";
        return _instance;
    }

    public static SYTAREXEventData ParseCatalogRow(string row)
    {
        var _instance = new SYTAREXEventData();
        var args = CSVFile.CSV.ParseLine(row);
        // Fixed layout: id, Japanese title, English title, date, Japanese URL, English URL, image
        // path. The row must have at least seven fields.
        _instance.category = SYTAREXEventCategory.Catalog;
        _instance.id = args[0];
        _instance.jaTitle = args[1];
        _instance.enTitle = args[2];
        DateTime.TryParse(args[3], out _instance.date);
        _instance.jaUrl = args[4];
        _instance.enUrl = args[5];
        _instance.path = args[6];
        return _instance;
    }

    public static SYTAREXEventData ParseBooksCSV(string row)
    {
        var _instance = new SYTAREXEventData();
        var args = CSVFile.CSV.ParseLine(row);
        _instance.category = SYTAREXEventCategory.Books;
        _instance.id = args[0];
        _instance.jaTitle = args[1];
        _instance.enTitle = args[2];
        DateTime.TryParse(args[3], out _instance.date);
        _instance.jaUrl = args[4];
        _instance.enUrl = args[5];
        _instance.path = args[6];
        return _instance;
    }

    public static SYTAREXEventData ParseIntercommunicationCSV(string row)
    {
        var _instance = new SYTAREXEventData();
        var args = CSVFile.CSV.ParseLine(row);
        _instance.category = SYTAREXEventCategory.Intercommunication;
        _instance.id = args[0];
        _instance.jaTitle = args[1];
        _instance.enTitle = args[2];
        DateTime.TryParse(args[3], out _instance.date);
        _instance.jaUrl = args[4];
        _instance.enUrl = args[5];
        _instance.path = args[6];
        return _instance;
    }

    /// <summary>
    /// Limits construction to the parse methods and subclasses.
    /// </summary>
    protected SYTAREXEventData() { }

    /// <summary>
    /// Builds an entry with only titles and URLs, so id, category, date and path keep their
    /// defaults.
    /// </summary>
    public SYTAREXEventData(string jaTitle, string enTitle, string jaUrl, string enUrl)
    {
        this.jaTitle = jaTitle;
        this.enTitle = enTitle;
        this.jaUrl = jaUrl;
        this.enUrl = enUrl;
    }
}
