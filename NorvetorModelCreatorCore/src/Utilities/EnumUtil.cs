/*
 * Marker attributes for enum values, and helpers that read them by reflection: each value is
 * mapped to the enum field of the same name, and that field's attributes give its display text or
 * flags. Settings that hold only description text are mapped back to a value first, so the first
 * value with a matching description wins.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Norvetor.ModelCreator.Core.Utilities
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CameraChooserEnabledAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HasDSLRPortSettingAttribute : Attribute;

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class IsDSLRCameraAttribute : Attribute;

    /// <summary>
    ///     Reads the descriptions and markers that enum values carry.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// The value is looked up as a field by name. A value with no named member, such as an
        /// unlisted number, finds no field and gives null.
        /// </summary>
        public static T GetAttribute<T>(Enum value) where T : Attribute =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();

        /// <summary>
        /// Falls back to the member's name when there is no Description attribute.
        /// </summary>
        public static string GetDescriptionFromEnum(this Enum value) =>
            GetAttribute<DescriptionAttribute>(value)?.Description ?? value.ToString();

        /// <summary>
        /// Returns null when no value has that description. When two values share one, the first in
        /// declaration order is returned.
        /// </summary>
        public static object GetEnumFromDescription(string description, Type enumType) =>
            Enum.GetValues(enumType).Cast<Enum>().FirstOrDefault(v => GetDescriptionFromEnum(v) == description);

        public static bool GetCameraChooserEnabled(Enum value) => GetAttribute<CameraChooserEnabledAttribute>(value) != null;

        /// <summary>
        /// False both when no value matches the description and when the matching value lacks the
        /// marker.
        /// </summary>
        public static bool GetHasDSLRPortSettingAttributeFromDescription(string description, Type enumType) =>
            GetEnumFromDescription(description, enumType) is Enum value && GetAttribute<HasDSLRPortSettingAttribute>(value) != null;

        public static bool GetIsDSLRCameraAttributeFromDescription(string description, Type enumType) =>
            GetEnumFromDescription(description, enumType) is Enum value && GetAttribute<IsDSLRCameraAttribute>(value) != null;
    }
}
