// Stand-in for the OPS obfuscator's attributes: markers that keep names from being obfuscated (no effect here).
using System;

namespace OPS.Obfuscator.Attribute
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class DoNotRenameAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class DoNotObfuscateClassAttribute : System.Attribute
    {
    }
}
