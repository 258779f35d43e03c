// Stand-in for MvvmCross (not served on NuGet): value converters and the visibility converters (v5 and v6 names).
using System;
using System.Globalization;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        /// <summary>
        /// Both methods of this base throw NotSupportedException, unlike MvvmCross, whose base
        /// Convert and ConvertBack return MvxBindingConstant.UnsetValue.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException(GetType().Name + " does not convert");

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException(GetType().Name + " does not convert back");
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value == null ? default : (TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => ConvertBack(value == null ? default : (TTo)value, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException(GetType().Name + " does not convert");

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException(GetType().Name + " does not convert back");
    }
}

namespace MvvmCross.Platform.Converters
{
    /// <summary>v5 names of the converter bases.</summary>
    public abstract class MvxValueConverter : MvvmCross.Converters.MvxValueConverter
    {
    }

    public abstract class MvxValueConverter<TFrom, TTo> : MvvmCross.Converters.MvxValueConverter<TFrom, TTo>
    {
    }
}

namespace MvvmCross.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed
    }
}

namespace MvvmCross.Platform.UI
{
    /// <summary>v5 visibility; the binding layer takes it as well as the v6 one.</summary>
    public enum MvxVisibility
    {
        Visible,
        Collapsed
    }
}

namespace MvvmCross.Plugin.Visibility
{
    using MvvmCross.UI;

    /// <summary>
    /// Registered as "Visibility": true, non-zero numbers, non-empty strings and other non-null
    /// values are visible; the rest collapse.
    /// </summary>
    public class MvxVisibilityValueConverter : MvvmCross.Converters.MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value, parameter, culture);

        protected virtual MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => IsVisible(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;

        internal static bool IsVisible(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case string s: return s.Length > 0;
                case IConvertible c when value.GetType().IsPrimitive || value is decimal:
                    return c.ToDouble(CultureInfo.InvariantCulture) != 0;
                default: return true;
            }
        }
    }

    /// <summary>Registered as "InvertedVisibility".</summary>
    public class MvxInvertedVisibilityValueConverter : MvxVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => IsVisible(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
    }
}

namespace MvvmCross.Plugins.Visibility
{
    using MvvmCross.Platform.UI;

    /// <summary>v5 visibility converter base; subclasses return the v5 MvxVisibility.</summary>
    public class MvxVisibilityValueConverter : MvvmCross.Converters.MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value, parameter, culture);

        protected virtual MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter.IsVisible(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
    }

    /// <summary>Adds the built-in "Visibility" and "InvertedVisibility" converters.</summary>
    public class PluginLoader : MvvmCross.Platform.Plugins.IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            MvvmCross.Binding.Binders.MvxValueConverterRegistry.Add("Visibility", new MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter());
            MvvmCross.Binding.Binders.MvxValueConverterRegistry.Add("InvertedVisibility", new MvvmCross.Plugin.Visibility.MvxInvertedVisibilityValueConverter());
        }
    }
}
