// Stand-in for Sunny.UI's UIStyle and UIDropDownStyle enums: only the values the pages set.
namespace Sunny.UI
{
    /// <summary>Colour theme of a control; only styles, nothing reads it.</summary>
    public enum UIStyle
    {
        Blue,
        Red
    }

    /// <summary>How a drop-down control opens; UIComboTreeView always opens its own tree.</summary>
    public enum UIDropDownStyle
    {
        DropDown,
        Custom
    }
}
