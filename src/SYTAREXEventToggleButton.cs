/*
 * Unity button that toggles a category on and off and shows its state by tinting its image. Setup
 * fills in the label, category and colours from a colour label entry. Clicks then flip the state
 * and raise onValueChanged, while Select and Deselect set the state without raising the event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class SYTAREXEventToggleButton : MonoBehaviour
{
    [SerializeField] protected SYTAREXEventCategory category;
    [SerializeField] protected TextMeshProUGUI text;
    [SerializeField] protected Image image;
    [SerializeField] protected Button button;
    [SerializeField] protected Localization localization;
    public UnityEvent onValueChanged;
    protected bool selected;
    protected Color selectedColor, deselectedColor;
    public bool Selected { get { return selected; } }
    public SYTAREXEventCategory Category { get { return category; } }

    protected void Start()
    {
        // Toggle runs before the event so that listeners read the new Selected value.
        button.onClick.AddListener(() => {
            Toggle();
            onValueChanged.Invoke();});
    }
    public void Select()
    {
        selected = true;
        UpdateStyle();
    }
    public void Deselect()
    {
        selected = false;
        UpdateStyle();
    }
    protected void Toggle()
    {
        selected = !selected;
        UpdateStyle();
    }
    protected void UpdateStyle()
    {
        // Depends on Setup having set both colours; before that, both hold their default values.
        image.color = selected ? selectedColor : deselectedColor;
    }
    public void Setup(SYTAREXEventColorLabel info)
    {
        localization.UpdateText(info.en, info.ja);
        category = info.category;
        gameObject.name = category.ToString();
        text.text = info.en;
        selectedColor = info.color;
        // A fixed light grey marks the off state.
        deselectedColor = new Color(0.895f, 0.895f, 0.895f);
        var _block = button.colors;
        _block.normalColor = _block.selectedColor = selectedColor;
        image.color = info.color;
    }
}
