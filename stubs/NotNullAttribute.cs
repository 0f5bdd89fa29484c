// Stand-in for the maker's Zenlelio.WELVIREL.Util.Assertions library, which can't be had here.
// Only the [NotNull] marker that the serialization library puts on parameters and return values.
using System;

namespace Zenlelio.WELVIREL.Util.Assertions
{
    /// <summary>
    /// Marks a parameter or return value that must not be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
