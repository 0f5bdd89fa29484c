namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
  using System;

  /// <summary>
  /// An attribute on type level to initialize a <see cref="SerializationOverrideMapper"/>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class SerializationTypeMappingAttribute : Attribute
  {
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="mapping">The target overridden type.</param>
    public SerializationTypeMappingAttribute(Type mapping)
    {
      Mapping = mapping;
    }

    /// <summary>
    /// Gets a <see cref="Type"/>.
    /// </summary>
    public Type Mapping { get; private set; }

    /// <summary>
    /// Determines whether two attributes are equal.
    /// </summary>
    /// <param name="obj">Other attribute.</param>
    /// <returns>true if the attributes are equal; false otherwise.</returns>
    public override bool Equals(object obj)
    {
      var other = obj as SerializationTypeMappingAttribute;
      // Two attributes are equal only when both are of this type and name the same Mapping type;
      // null or any other object compares unequal.
      return other != null && other.Mapping == Mapping;
    }

    /// <summary>
    /// Gets a hashcode.
    /// </summary>
    /// <returns>A hashcode.</returns>
    public override int GetHashCode()
    {
      // The hash depends only on Mapping, matching Equals.
      return Mapping.GetHashCode();
    }
  }
}
