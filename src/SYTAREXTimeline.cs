/*
 * Loads event records from four CSV assets into one list when enabled, then links each record to a
 * texture in the pack. GetActiveEvents answers queries by an inclusive year range and a category
 * bitmask. LoadCSV skips the header row, buffers short physical lines so that records spread over
 * several lines are parsed as one, and keeps only records that have an image path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class SYTAREXTimeline : MonoBehaviour
{
  [SerializeField]
  protected TextAsset eventCSV;
  [SerializeField]
  protected TextAsset catalogCSV;
  [SerializeField]
  protected TextAsset booksCSV;
  [SerializeField]
  protected TextAsset interCommunicationCSV;
  [SerializeField]
  protected TexturePack pack;
  [SerializeField]
  protected List<SYTAREXEventData> events;
  public TexturePack Pack => pack;

  protected void OnEnable()
  {
    events.AddRange(LoadCSV(eventCSV, SYTAREXEventData.ParseEventRow, 20));
    events.AddRange(LoadCSV(catalogCSV, SYTAREXEventData.ParseCatalogRow));
    events.AddRange(LoadCSV(booksCSV, SYTAREXEventData.ParseBooksCSV));
    events.AddRange(LoadCSV(interCommunicationCSV, SYTAREXEventData.ParseIntercommunicationCSV));

    foreach (SYTAREXEventData evt in events)
    {
      // Logs the ID of any record whose JaTitle or EnTitle is empty; such records are still kept.
      if(evt.JaTitle.Length <= 0 || evt.EnTitle.Length <= 0) {
        Debug.Log(evt.ID);
      }

      if(evt.ImagePath.Length > 0) {
        // Picks the first pack file whose Path occurs anywhere inside ImagePath; if nothing
        // matches, TextureIndex keeps its previous value.
        int index = pack.Files.FindIndex(f => evt.ImagePath.Contains(f.Path));
        if(index >= 0) {
          evt.TextureIndex = index;
        }
      }
    }
  }
  public List<SYTAREXEventData> GetActiveEvents(int yearMin, int yearMax, SYTAREXEventCategory flag)
  {
    List<SYTAREXEventData> active = events.FindAll(evt =>
    {
      // A record matches if it shares at least one bit with the flag, so a flag of 0 matches
      // nothing.
      bool check = (flag & evt.Category) != 0;
      return yearMin <= evt.Date.Year && evt.Date.Year <= yearMax && check;
    });
    return active.ToList();
  }
  protected List<SYTAREXEventData> LoadCSV(TextAsset asset, Func<string, SYTAREXEventData> callback, int desired = 0)
  {
    List<SYTAREXEventData> output = new List<SYTAREXEventData>();
    // Splitting on both '\n' and '\r' and dropping empty entries means CRLF endings and blank
    // lines yield no empty rows.
    string[] rows = asset.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
    if (rows.Length == 0)
    {
      return output;
    }
    string data = "";
    // Starts at 1 to skip the header row.
    for (int i = 1; i < rows.Length; i++)
    {
      string row = rows[i];
      int fieldCount = row.Split(new char[] { ',' }).Length;
      // A line with `desired` or fewer comma fields is buffered with no separator. The buffer is
      // parsed only when a later single line has more than `desired` fields. With the default of
      // 0, every line is parsed on its own. Lines still buffered after the last row are not
      // parsed.
      if (fieldCount <= desired)
      {
        data += row;
        continue;
      }
      data += row;
      SYTAREXEventData evt = callback(data);
      // Records with an empty ImagePath are dropped.
      if (evt.ImagePath.Length > 0) {
        output.Add(evt);
      }
      data = "";
    }
    return output;
  }
}
