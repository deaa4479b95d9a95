// Stand-in for the FullInspector inspector library: the inspector attributes src applies; they carry no behaviour.
using System;

namespace FullInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InspectorCategoryAttribute : Attribute
    {
        public InspectorCategoryAttribute(string category)
        {
        }
    }

    public sealed class InspectorCommentAttribute : Attribute
    {
        public InspectorCommentAttribute(CommentType type, string comment)
        {
        }
    }

    public sealed class InspectorHeaderAttribute : Attribute
    {
        public InspectorHeaderAttribute(string header)
        {
        }
    }

    public sealed class InspectorHideIfAttribute : Attribute
    {
        public InspectorHideIfAttribute(string conditionalMemberName)
        {
        }
    }

    public sealed class InspectorShowIfAttribute : Attribute
    {
        public InspectorShowIfAttribute(string conditionalMemberName)
        {
        }
    }

    public sealed class InspectorMarginAttribute : Attribute
    {
        public InspectorMarginAttribute(int margin)
        {
        }
    }

    public sealed class InspectorNameAttribute : Attribute
    {
        public InspectorNameAttribute(string displayName)
        {
        }
    }

    public sealed class InspectorOrderAttribute : Attribute
    {
        public InspectorOrderAttribute(double order)
        {
        }
    }

    public sealed class InspectorRangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, whereas FullInspector's attribute keeps them as fields that
        /// its editor reads to limit the value.
        /// </summary>
        public InspectorRangeAttribute(float min, float max)
        {
        }
    }

    public sealed class InspectorTooltipAttribute : Attribute
    {
        public InspectorTooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class InspectorCollapsedFoldoutAttribute : Attribute
    {
    }

    public sealed class InspectorDisabledAttribute : Attribute
    {
    }

    public sealed class InspectorDividerAttribute : Attribute
    {
    }

    public sealed class InspectorHidePrimaryAttribute : Attribute
    {
    }

    public sealed class InspectorIndentAttribute : Attribute
    {
    }

    public sealed class NotSerializedAttribute : Attribute
    {
    }

    public sealed class ShowInInspectorAttribute : Attribute
    {
    }
}
