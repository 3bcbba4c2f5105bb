// Stands in for Sirenix.OdinInspector's inspector attributes: markers with the constructor shapes the game uses; they change nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small = 0, Medium = 22, Large = 31, Gigantic = 62 }
    public enum ButtonStyle { CompactBox, FoldoutButton, Box }
    public enum InfoMessageType { None, Info, Warning, Error }
    public enum InlineEditorModes { GUIOnly, GUIAndHeader, GUIAndPreview, SmallPreview, LargePreview, FullEditor }
    public enum InlineEditorObjectFieldModes { Boxed, Foldout, Hidden, CompletelyHidden }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract partial class PropertyGroupAttribute : Attribute
    {
        public string GroupID;
        public float Order;

        /// <summary>
        /// Odin's constructor also derives GroupName from the last slash-separated segment of the
        /// ID; here only GroupID and Order are set.
        /// </summary>
        protected PropertyGroupAttribute(string groupId, float order) { GroupID = groupId; Order = order; }
    }

    public partial class BoxGroupAttribute : PropertyGroupAttribute
    {
        public bool ShowLabel;
        public bool CenterLabel;

        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0) : base(group, order)
        {
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
        }
    }

    public partial class FoldoutGroupAttribute : PropertyGroupAttribute
    {
        public FoldoutGroupAttribute(string groupName, float order = 0) : base(groupName, order) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public partial class ButtonAttribute : Attribute
    {
        public string Name;
        public int ButtonHeight;
        public ButtonStyle Style;

        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { ButtonHeight = (int)size; }
        public ButtonAttribute(string name) { Name = name; }
        public ButtonAttribute(string name, ButtonSizes buttonSize) { Name = name; ButtonHeight = (int)buttonSize; }
        public ButtonAttribute(string name, ButtonStyle parameterBtnStyle) { Name = name; Style = parameterBtnStyle; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public partial class ShowIfAttribute : Attribute
    {
        public string Condition;
        public object Value;
        public bool Animate;

        public ShowIfAttribute(string condition, bool animate = true) { Condition = condition; Animate = animate; }
        public ShowIfAttribute(string condition, object optionalValue, bool animate = true) : this(condition, animate) { Value = optionalValue; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public partial class HideIfAttribute : Attribute
    {
        public string Condition;
        public object Value;
        public bool Animate;

        public HideIfAttribute(string condition, bool animate = true) { Condition = condition; Animate = animate; }
        public HideIfAttribute(string condition, object optionalValue, bool animate = true) : this(condition, animate) { Value = optionalValue; }
    }

    public partial class InfoBoxAttribute : Attribute
    {
        public string Message;
        public InfoMessageType InfoMessageType;
        public string VisibleIf;

        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIfMemberName = null)
        {
            Message = message;
            InfoMessageType = infoMessageType;
            VisibleIf = visibleIfMemberName;
        }
    }

    public partial class InlineEditorAttribute : Attribute
    {
        public InlineEditorModes Mode;
        public InlineEditorObjectFieldModes ObjectFieldMode;

        /// <summary>
        /// Odin turns the mode into its DrawHeader, DrawGUI and DrawPreview flags; here the mode is
        /// only stored.
        /// </summary>
        public InlineEditorAttribute(InlineEditorModes inlineEditorMode = InlineEditorModes.GUIAndHeader,
            InlineEditorObjectFieldModes objectFieldMode = InlineEditorObjectFieldModes.Boxed)
        {
            Mode = inlineEditorMode;
            ObjectFieldMode = objectFieldMode;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public partial class OnValueChangedAttribute : Attribute
    {
        public string Action;
        public bool IncludeChildren;

        public OnValueChangedAttribute(string action, bool includeChildren = false) { Action = action; IncludeChildren = includeChildren; }
    }

    public partial class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order) { Order = order; }
    }

    public partial class TableListAttribute : Attribute
    {
        /// <summary>
        /// Only AlwaysExpanded is declared here, while Odin's TableListAttribute also has paging
        /// and column options such as NumberOfItemsPerPage and ShowIndexLabels.
        /// </summary>
        public bool AlwaysExpanded;
    }

    public partial class HideLabelAttribute : Attribute { }
    public partial class InlinePropertyAttribute : Attribute { }
    public partial class ReadOnlyAttribute : Attribute { }
    public partial class ShowInInspectorAttribute : Attribute { }
}
