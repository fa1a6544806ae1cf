/*
 * Builds a grid of toggle buttons at startup, one per value of SYTAREXEventCategory, and lets
 * other code read or set which categories are toggled. Awake instantiates each button from the
 * prefab and gives it the color label whose category matches. It places the buttons row by row,
 * `columns` per row. Awake also hooks every button's change into this group's own onValueChanged,
 * so listeners hear of any toggle through one event. Select applies a bitmask to all buttons, and
 * GetSelectedCategories reads the toggled categories back.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;

public class SYTAREXEventToggleButtonGroup : MonoBehaviour
{
  [SerializeField]
  protected SYTAREXEventToggleButton prefab;
  [SerializeField]
  protected List<SYTAREXEventToggleButton> buttons;
  [SerializeField]
  protected List<SYTAREXEventColorLabel> info;
  [SerializeField]
  protected int columns = 6;
  [SerializeField]
  protected Vector2 padding;

  public UnityEvent onValueChanged;

  protected void Awake()
  {
    Dictionary<SYTAREXEventCategory, SYTAREXEventColorLabel> labelsByCategory = new Dictionary<SYTAREXEventCategory, SYTAREXEventColorLabel>();
    foreach (SYTAREXEventColorLabel info in info)
    {
      // Dictionary.Add throws if two entries in `info` share a category, so each category must
      // appear at most once.
      labelsByCategory.Add(info.category, info);
    }

    Array categories = Enum.GetValues(typeof(SYTAREXEventCategory));
    for (int i = 0, length = categories.Length; i < length; i++)
    {
      // With the default of 6 columns, index 7 gives row 1 and col 1, so it lands as the second
      // button of the second row.
      int row = Mathf.FloorToInt(1f * i / columns);
      int col = i - row * columns;
      // The indexer throws KeyNotFoundException when a category has no entry in `info`, so every
      // enum value needs a label.
      SYTAREXEventToggleButton button = AddButton(col, row, i, labelsByCategory[(SYTAREXEventCategory)categories.GetValue(i)]);
      // Buttons are appended to the serialized list, so any entries already set in the Inspector
      // stay ahead of the generated ones.
      buttons.Add(button);
      button.onValueChanged.AddListener(onValueChanged.Invoke);
    }
  }
  public void Select(SYTAREXEventCategory flag)
  {
    foreach (SYTAREXEventToggleButton button in buttons)
    {
      // The test is a bitwise overlap, so a category whose value is 0 is always deselected.
      if( (button.Category & flag) != 0) {
        button.Select();
      }
      else {
        button.Deselect();
      }
    }
  }
  public List<SYTAREXEventCategory> GetSelectedCategories()
  {
    return buttons.FindAll(btn => btn.Selected).Select(btn => btn.Category).ToList();
  }
  protected SYTAREXEventToggleButton AddButton(int x, int y, int index, SYTAREXEventColorLabel info)
  {
    SYTAREXEventToggleButton button = Instantiate(prefab);
    button.transform.SetParent(transform, false);
    button.Setup(info);

    RectTransform rt = button.GetComponent<RectTransform>();
    Vector2 size = rt.sizeDelta;
    Vector2 offset = size * 0.5f;
    // The first button's top-left corner sits at the parent anchor and rows go downward; with a
    // 100x50 size and padding (10,10), the button at x=1, y=1 is placed at (160, -85).
    rt.anchoredPosition = new Vector2(offset.x + x * (size.x + padding.x), -offset.y - y * (size.y + padding.y));
    return button;
  }
}
