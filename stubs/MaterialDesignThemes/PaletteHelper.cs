// Stand-in for MaterialDesignThemes' PaletteHelper (library not served here); written from the calls of 003_Elviria.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Changes the theme of the running application by replacing resources in
    /// Application.Current.Resources: SetLightDark swaps the merged base-theme dictionary
    /// (Themes/MaterialDesignTheme.Light.xaml or .Dark.xaml of this assembly), and
    /// ReplacePrimaryColor writes the PrimaryHue* brushes of a named swatch.
    /// </summary>
    public class PaletteHelper
    {
        private const string ThemeFolder = "pack://application:,,,/MaterialDesignThemes.Wpf;component/Themes/";
        private const string LightTheme = "MaterialDesignTheme.Light.xaml";
        private const string DarkTheme = "MaterialDesignTheme.Dark.xaml";

        /// <summary>Shades 200 (light), 500 (mid) and 700 (dark) of the Material Design colour swatches.</summary>
        private static readonly Dictionary<string, string[]> Swatches = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Red"] = new[] { "#EF9A9A", "#F44336", "#D32F2F" },
            ["Pink"] = new[] { "#F48FB1", "#E91E63", "#C2185B" },
            ["Purple"] = new[] { "#CE93D8", "#9C27B0", "#7B1FA2" },
            ["DeepPurple"] = new[] { "#B39DDB", "#673AB7", "#512DA8" },
            ["Indigo"] = new[] { "#9FA8DA", "#3F51B5", "#303F9F" },
            ["Blue"] = new[] { "#90CAF9", "#2196F3", "#1976D2" },
            ["LightBlue"] = new[] { "#81D4FA", "#03A9F4", "#0288D1" },
            ["Cyan"] = new[] { "#80DEEA", "#00BCD4", "#0097A7" },
            ["Teal"] = new[] { "#80CBC4", "#009688", "#00796B" },
            ["Green"] = new[] { "#A5D6A7", "#4CAF50", "#388E3C" },
            ["LightGreen"] = new[] { "#C5E1A5", "#8BC34A", "#689F38" },
            ["Lime"] = new[] { "#E6EE9C", "#CDDC39", "#AFB42B" },
            ["Yellow"] = new[] { "#FFF59D", "#FFEB3B", "#FBC02D" },
            ["Amber"] = new[] { "#FFE082", "#FFC107", "#FFA000" },
            ["Orange"] = new[] { "#FFCC80", "#FF9800", "#F57C00" },
            ["DeepOrange"] = new[] { "#FFAB91", "#FF5722", "#E64A19" },
            ["Brown"] = new[] { "#BCAAA4", "#795548", "#5D4037" },
            ["Grey"] = new[] { "#EEEEEE", "#9E9E9E", "#616161" },
            ["BlueGrey"] = new[] { "#B0BEC5", "#607D8B", "#455A64" },
        };

        /// <summary>
        /// Replaces the merged Light or Dark base-theme dictionary with the other one (adds it when
        /// none is merged), so DynamicResource references to MaterialDesignPaper, MaterialDesignBody
        /// etc. change at once.
        /// </summary>
        public void SetLightDark(bool isDark)
        {
            var merged = Application.Current.Resources.MergedDictionaries;
            var theme = new ResourceDictionary { Source = new Uri(ThemeFolder + (isDark ? DarkTheme : LightTheme), UriKind.Absolute) };

            ResourceDictionary current = merged.FirstOrDefault(d => d.Source != null &&
                (d.Source.OriginalString.EndsWith(LightTheme, StringComparison.OrdinalIgnoreCase) ||
                 d.Source.OriginalString.EndsWith(DarkTheme, StringComparison.OrdinalIgnoreCase)));
            if (current == null)
                merged.Insert(0, theme);
            else
                merged[merged.IndexOf(current)] = theme;
        }

        /// <summary>
        /// Sets PrimaryHueLight/Mid/DarkBrush and their foreground brushes in the application
        /// resources to the swatch of that name (e.g. "DeepOrange", any case). Throws
        /// ArgumentException for an unknown name.
        /// </summary>
        public void ReplacePrimaryColor(string name)
        {
            if (name == null || !Swatches.TryGetValue(name.Trim(), out string[] shades))
                throw new ArgumentException($"No such swatch: '{name}'.", nameof(name));

            var resources = Application.Current.Resources;
            string[] keys = { "PrimaryHueLight", "PrimaryHueMid", "PrimaryHueDark" };
            for (int i = 0; i < keys.Length; i++)
            {
                Color colour = (Color)ColorConverter.ConvertFromString(shades[i]);
                resources[keys[i] + "Brush"] = Frozen(new SolidColorBrush(colour));
                resources[keys[i] + "ForegroundBrush"] = Frozen(new SolidColorBrush(ForegroundFor(colour)));
            }
        }

        /// <summary>Dark text on light colours and white text on dark ones (relative luminance above one half).</summary>
        private static Color ForegroundFor(Color c)
        {
            double luminance = (0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B) / 255.0;
            return luminance > 0.5 ? Color.FromArgb(0xDD, 0, 0, 0) : Colors.White;
        }

        private static SolidColorBrush Frozen(SolidColorBrush brush)
        {
            brush.Freeze();
            return brush;
        }
    }
}
