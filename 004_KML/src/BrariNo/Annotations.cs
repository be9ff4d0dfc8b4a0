/*
 * Defines two attributes carrying metadata: CSType stores a Type and applies to classes, structs,
 * properties or fields; CSVersion stores an integer and applies only to properties or fields.
 */
namespace BrariNo
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field)]
    public class CSType : Attribute
    {
        public CSType(Type type)
        {
            this.Type = type;
        }

        public readonly Type Type;
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVersion : Attribute
    {
        public CSVersion(int version)
        {
            this.Version = version;
        }

        public readonly int Version;
    }
}
