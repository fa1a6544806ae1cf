/*
 * Provides a menu for choosing a year range and event categories. It shows the live count of
 * matching timeline events and enables the confirm button only when that count is above zero.
 * Start sets the toggles from the tower's category and computes the count once. After that, every
 * slider or toggle change recomputes it. Confirm hides the menu and raises OnConfirm with the
 * chosen range and mask, while Cancel hides it and raises OnCancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using MinMaxSlider;
using System.Collections.Generic;
using System.Linq;

public class SYTAREXTimelineMenu : Menu
{
  [SerializeField]
  protected Tower tower;
  [SerializeField]
  protected SYTAREXTimeline timeline;
  [SerializeField]
  protected MinMaxSlider.MinMaxSlider yearRangeSlider;
  [SerializeField]
  protected SYTAREXEventToggleButtonGroup eventCategoryGroup;
  [SerializeField]
  protected TextMeshProUGUI numberOfEventsGUI;
  [SerializeField]
  protected Button confirmButton;
  protected int count;
  public SYTAREXTimelineEvent OnConfirm;
  public UnityEvent OnCancel;

  protected override void OnEnable()
  {
    base.OnEnable();
    // The slider's values are ignored here because OnValueChanged reads them from the slider
    // itself; these listeners are added again on each enable.
    yearRangeSlider.onValueChanged.AddListener((float min, float max) => OnValueChanged());
    eventCategoryGroup.onValueChanged.AddListener(OnValueChanged);
  }
  protected void Start()
  {
    eventCategoryGroup.Select(tower.Category);
    OnValueChanged();
  }
  protected void OnValueChanged()
  {
    MinMaxSlider.MinMaxSlider.MinMaxValues values = yearRangeSlider.Values;
    // The cast truncates, so a slider value of 1999.8 becomes the year 1999.
    int yearMin = (int)values.minValue;
    int yearMax = (int)values.maxValue;
    SYTAREXEventCategory flag = GetFlag();

    List<SYTAREXEventData> events = timeline.GetActiveEvents(yearMin, yearMax, flag);
    count = events.Count;
    numberOfEventsGUI.text = count.ToString();
    confirmButton.interactable = count > 0;
  }
  public void Confirm() {
    MinMaxSlider.MinMaxSlider.MinMaxValues values = yearRangeSlider.Values;
    int yearMin = (int)values.minValue;
    int yearMax = (int)values.maxValue;
    SYTAREXEventCategory flag = GetFlag();

    // Hide runs before listeners are invoked, so they see the menu already hidden.
    Hide();
    OnConfirm.Invoke(yearMin, yearMax, flag);
  }
  protected SYTAREXEventCategory GetFlag()
  {
    // With no toggles selected the mask stays 0, which matches no events, so the confirm button is
    // disabled.
    SYTAREXEventCategory flag = 0;
    List<SYTAREXEventCategory> categories = eventCategoryGroup.GetSelectedCategories();
    foreach (SYTAREXEventCategory category in categories)
    {
      flag |= category;
    }

    return flag;
  }
  public void Cancel() {
    Hide();
    OnCancel.Invoke();
  }
}
