using System;

namespace BrileVo.Common.Attributes
{
    /// <summary>The property's value is masked by GeneralFunctions.GetPropsInfo.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HiddenAttribute : Attribute { }

    /// <summary>The request needs the property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MandatoryAttribute : Attribute { }

    /// <summary>The property holds digits only.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NumericalStringAttribute : Attribute { }

    /// <summary>The text that Enums.GetStringValue gives for an enum member.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        private String value;
        public StringValueAttribute(String value) { this.value = value; }
        public String Value { get { return value; } }
    }
}
