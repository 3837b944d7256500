// Stand-in for Xceed's Extended WPF Toolkit (not served here): the three controls the XAML uses,
// registered for the toolkit's XAML namespace. Each is a text box that shows its bindable value and
// takes the one the user types: a number for the up-down boxes, a colour ColorConverter reads for the picker.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    ///     A text box that shows its value and takes the one its text reads as.
    /// </summary>
    public abstract class ValueTextBox<T> : TextBox where T : struct
    {
        protected abstract T? Shown { get; set; }

        protected abstract T? Read(string text);

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Read(Text) is { } value)
            {
                Shown = value;
            }
        }

        protected virtual void ShowValue()
        {
            if (!Equals(Read(Text), Shown))
            {
                Text = Shown?.ToString() ?? string.Empty;
            }
        }
    }

    public class ColorPicker : ValueTextBox<Color>
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ColorPicker)d).ShowValue()));

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        protected override Color? Shown { get => SelectedColor; set => SelectedColor = value; }

        protected override Color? Read(string text)
        {
            try
            {
                return ColorConverter.ConvertFromString(text) as Color?;
            }
            catch (Exception e) when (e is FormatException or ArgumentException)
            {
                return null;
            }
        }

        protected override void ShowValue()
        {
            Background = SelectedColor is { } color ? new SolidColorBrush(color) : null;
            base.ShowValue();
        }
    }

    public class UpDown<T> : ValueTextBox<T> where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(T?), typeof(UpDown<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDown<T>)d).ShowValue()));

        public T? Value
        {
            get => (T?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override T? Shown { get => Value; set => Value = value; }

        protected override T? Read(string text)
        {
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is FormatException or OverflowException)
            {
                return null;
            }
        }
    }

    public class DecimalUpDown : UpDown<decimal>
    {
    }

    public class IntegerUpDown : UpDown<int>
    {
    }
}
