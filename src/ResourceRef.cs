/*
 * Holds a type id and a resource id, and converts the pair to and from the text form
 * "TypeId:ResourceId" in invariant culture.
 */
using System.Globalization;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
    /// <summary>
    /// Reference to a deserialized resource like brushes or fonts.
    /// </summary>
    public class ResourceRef
    {
        public ResourceRef(int typeId, int resId)
        {
            TypeId = typeId;
            ResourceId = resId;
        }

        public int TypeId { get; }

        public int ResourceId { get; }

        public override string ToString()
        {
            return TypeId.ToString("d", CultureInfo.InvariantCulture) + ":" + ResourceId.ToString("d", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Inverse of ToString: "3:12" gives TypeId 3 and ResourceId 12. Any parts after a second
        /// colon are ignored.
        /// </summary>
        public static ResourceRef Parse(string value)
        {
            var items = value.Split(':');
            return new ResourceRef(int.Parse(items[0], CultureInfo.InvariantCulture), int.Parse(items[1], CultureInfo.InvariantCulture));
        }
    }
}
