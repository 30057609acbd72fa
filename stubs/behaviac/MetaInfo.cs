// Stand-in for the behaviac runtime: the attributes that register an agent type and its members with the designer.
using System;

namespace behaviac
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public class TypeMetaInfoAttribute : Attribute
    {
        public TypeMetaInfoAttribute(string displayName, string description)
        {
            DisplayName = displayName;
            Description = description;
        }

        public string DisplayName { get; }
        public string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MethodMetaInfoAttribute : Attribute
    {
        public MethodMetaInfoAttribute(string displayName, string description)
        {
            DisplayName = displayName;
            Description = description;
        }

        public string DisplayName { get; }
        public string Description { get; }
    }

    /// <summary>
    /// Carries no display name or description in this stub, unlike behaviac's, which can take both.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MemberMetaInfoAttribute : Attribute
    {
    }
}
