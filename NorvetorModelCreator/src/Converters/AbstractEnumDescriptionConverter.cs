namespace Norvetor.ModelCreator.Converters
{
    using System;
    using System.Windows.Data;
    using ModelCreator.Core.DependencyInjection;
    using ModelCreator.Core.Utilities;

    /// <summary>
    ///     Converts an enum value to its description and a description back to the enum value
    /// </summary>
    internal abstract class AbstractEnumDescriptionConverter : IValueConverter
    {
        /// <summary>
        ///     Declare the Type of this enum converter
        /// </summary>
        private Type enumType;

        /// <summary>
        ///     Creates a new instance of this type of converter for the enum type its subclass declares
        /// </summary>
        protected AbstractEnumDescriptionConverter()
        {
            this.enumType = GetEnumType();
        }

        protected abstract Type GetEnumType();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EnumUtil.GetDescriptionFromEnum((Enum)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EnumUtil.GetEnumFromDescription((string)value, enumType);
        }
    }
}
