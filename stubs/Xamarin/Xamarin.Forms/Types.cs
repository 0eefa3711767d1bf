// Stand-in for Xamarin.Forms (nothing is drawn): value types (Color, Thickness, LayoutOptions, GridLength, Keyboard, ...), enums and event arguments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public readonly struct Color : IEquatable<Color>
    {
        readonly bool isDefault;

        public Color(double r, double g, double b, double a)
        {
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Clamp(a);
            isDefault = false;
        }

        public Color(double r, double g, double b) : this(r, g, b, 1)
        {
        }

        public Color(double value) : this(value, value, value, 1)
        {
        }

        Color(bool isDefault)
        {
            R = G = B = A = -1;
            this.isDefault = isDefault;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        public bool IsDefault => isDefault;

        public static Color Default => new Color(true);
        public static Color Accent { get; set; } = FromRgb(0x34, 0x98, 0xDB);

        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color AliceBlue = FromRgb(0xF0, 0xF8, 0xFF);
        public static readonly Color AntiqueWhite = FromRgb(0xFA, 0xEB, 0xD7);
        public static readonly Color Aqua = FromRgb(0x00, 0xFF, 0xFF);
        public static readonly Color Aquamarine = FromRgb(0x7F, 0xFF, 0xD4);
        public static readonly Color Azure = FromRgb(0xF0, 0xFF, 0xFF);
        public static readonly Color Beige = FromRgb(0xF5, 0xF5, 0xDC);
        public static readonly Color Bisque = FromRgb(0xFF, 0xE4, 0xC4);
        public static readonly Color Black = FromRgb(0x00, 0x00, 0x00);
        public static readonly Color BlanchedAlmond = FromRgb(0xFF, 0xEB, 0xCD);
        public static readonly Color Blue = FromRgb(0x00, 0x00, 0xFF);
        public static readonly Color BlueViolet = FromRgb(0x8A, 0x2B, 0xE2);
        public static readonly Color Brown = FromRgb(0xA5, 0x2A, 0x2A);
        public static readonly Color BurlyWood = FromRgb(0xDE, 0xB8, 0x87);
        public static readonly Color CadetBlue = FromRgb(0x5F, 0x9E, 0xA0);
        public static readonly Color Chartreuse = FromRgb(0x7F, 0xFF, 0x00);
        public static readonly Color Chocolate = FromRgb(0xD2, 0x69, 0x1E);
        public static readonly Color Coral = FromRgb(0xFF, 0x7F, 0x50);
        public static readonly Color CornflowerBlue = FromRgb(0x64, 0x95, 0xED);
        public static readonly Color Cornsilk = FromRgb(0xFF, 0xF8, 0xDC);
        public static readonly Color Crimson = FromRgb(0xDC, 0x14, 0x3C);
        public static readonly Color Cyan = FromRgb(0x00, 0xFF, 0xFF);
        public static readonly Color DarkBlue = FromRgb(0x00, 0x00, 0x8B);
        public static readonly Color DarkCyan = FromRgb(0x00, 0x8B, 0x8B);
        public static readonly Color DarkGoldenrod = FromRgb(0xB8, 0x86, 0x0B);
        public static readonly Color DarkGray = FromRgb(0xA9, 0xA9, 0xA9);
        public static readonly Color DarkGreen = FromRgb(0x00, 0x64, 0x00);
        public static readonly Color DarkKhaki = FromRgb(0xBD, 0xB7, 0x6B);
        public static readonly Color DarkMagenta = FromRgb(0x8B, 0x00, 0x8B);
        public static readonly Color DarkOliveGreen = FromRgb(0x55, 0x6B, 0x2F);
        public static readonly Color DarkOrange = FromRgb(0xFF, 0x8C, 0x00);
        public static readonly Color DarkOrchid = FromRgb(0x99, 0x32, 0xCC);
        public static readonly Color DarkRed = FromRgb(0x8B, 0x00, 0x00);
        public static readonly Color DarkSalmon = FromRgb(0xE9, 0x96, 0x7A);
        public static readonly Color DarkSeaGreen = FromRgb(0x8F, 0xBC, 0x8F);
        public static readonly Color DarkSlateBlue = FromRgb(0x48, 0x3D, 0x8B);
        public static readonly Color DarkSlateGray = FromRgb(0x2F, 0x4F, 0x4F);
        public static readonly Color DarkTurquoise = FromRgb(0x00, 0xCE, 0xD1);
        public static readonly Color DarkViolet = FromRgb(0x94, 0x00, 0xD3);
        public static readonly Color DeepPink = FromRgb(0xFF, 0x14, 0x93);
        public static readonly Color DeepSkyBlue = FromRgb(0x00, 0xBF, 0xFF);
        public static readonly Color DimGray = FromRgb(0x69, 0x69, 0x69);
        public static readonly Color DodgerBlue = FromRgb(0x1E, 0x90, 0xFF);
        public static readonly Color Firebrick = FromRgb(0xB2, 0x22, 0x22);
        public static readonly Color FloralWhite = FromRgb(0xFF, 0xFA, 0xF0);
        public static readonly Color ForestGreen = FromRgb(0x22, 0x8B, 0x22);
        public static readonly Color Fuchsia = FromRgb(0xFF, 0x00, 0xFF);
        public static readonly Color Gainsboro = FromRgb(0xDC, 0xDC, 0xDC);
        public static readonly Color GhostWhite = FromRgb(0xF8, 0xF8, 0xFF);
        public static readonly Color Gold = FromRgb(0xFF, 0xD7, 0x00);
        public static readonly Color Goldenrod = FromRgb(0xDA, 0xA5, 0x20);
        public static readonly Color Gray = FromRgb(0x80, 0x80, 0x80);
        public static readonly Color Green = FromRgb(0x00, 0x80, 0x00);
        public static readonly Color GreenYellow = FromRgb(0xAD, 0xFF, 0x2F);
        public static readonly Color Honeydew = FromRgb(0xF0, 0xFF, 0xF0);
        public static readonly Color HotPink = FromRgb(0xFF, 0x69, 0xB4);
        public static readonly Color IndianRed = FromRgb(0xCD, 0x5C, 0x5C);
        public static readonly Color Indigo = FromRgb(0x4B, 0x00, 0x82);
        public static readonly Color Ivory = FromRgb(0xFF, 0xFF, 0xF0);
        public static readonly Color Khaki = FromRgb(0xF0, 0xE6, 0x8C);
        public static readonly Color Lavender = FromRgb(0xE6, 0xE6, 0xFA);
        public static readonly Color LavenderBlush = FromRgb(0xFF, 0xF0, 0xF5);
        public static readonly Color LawnGreen = FromRgb(0x7C, 0xFC, 0x00);
        public static readonly Color LemonChiffon = FromRgb(0xFF, 0xFA, 0xCD);
        public static readonly Color LightBlue = FromRgb(0xAD, 0xD8, 0xE6);
        public static readonly Color LightCoral = FromRgb(0xF0, 0x80, 0x80);
        public static readonly Color LightCyan = FromRgb(0xE0, 0xFF, 0xFF);
        public static readonly Color LightGoldenrodYellow = FromRgb(0xFA, 0xFA, 0xD2);
        public static readonly Color LightGray = FromRgb(0xD3, 0xD3, 0xD3);
        public static readonly Color LightGreen = FromRgb(0x90, 0xEE, 0x90);
        public static readonly Color LightPink = FromRgb(0xFF, 0xB6, 0xC1);
        public static readonly Color LightSalmon = FromRgb(0xFF, 0xA0, 0x7A);
        public static readonly Color LightSeaGreen = FromRgb(0x20, 0xB2, 0xAA);
        public static readonly Color LightSkyBlue = FromRgb(0x87, 0xCE, 0xFA);
        public static readonly Color LightSlateGray = FromRgb(0x77, 0x88, 0x99);
        public static readonly Color LightSteelBlue = FromRgb(0xB0, 0xC4, 0xDE);
        public static readonly Color LightYellow = FromRgb(0xFF, 0xFF, 0xE0);
        public static readonly Color Lime = FromRgb(0x00, 0xFF, 0x00);
        public static readonly Color LimeGreen = FromRgb(0x32, 0xCD, 0x32);
        public static readonly Color Linen = FromRgb(0xFA, 0xF0, 0xE6);
        public static readonly Color Magenta = FromRgb(0xFF, 0x00, 0xFF);
        public static readonly Color Maroon = FromRgb(0x80, 0x00, 0x00);
        public static readonly Color MediumAquamarine = FromRgb(0x66, 0xCD, 0xAA);
        public static readonly Color MediumBlue = FromRgb(0x00, 0x00, 0xCD);
        public static readonly Color MediumOrchid = FromRgb(0xBA, 0x55, 0xD3);
        public static readonly Color MediumPurple = FromRgb(0x93, 0x70, 0xDB);
        public static readonly Color MediumSeaGreen = FromRgb(0x3C, 0xB3, 0x71);
        public static readonly Color MediumSlateBlue = FromRgb(0x7B, 0x68, 0xEE);
        public static readonly Color MediumSpringGreen = FromRgb(0x00, 0xFA, 0x9A);
        public static readonly Color MediumTurquoise = FromRgb(0x48, 0xD1, 0xCC);
        public static readonly Color MediumVioletRed = FromRgb(0xC7, 0x15, 0x85);
        public static readonly Color MidnightBlue = FromRgb(0x19, 0x19, 0x70);
        public static readonly Color MintCream = FromRgb(0xF5, 0xFF, 0xFA);
        public static readonly Color MistyRose = FromRgb(0xFF, 0xE4, 0xE1);
        public static readonly Color Moccasin = FromRgb(0xFF, 0xE4, 0xB5);
        public static readonly Color NavajoWhite = FromRgb(0xFF, 0xDE, 0xAD);
        public static readonly Color Navy = FromRgb(0x00, 0x00, 0x80);
        public static readonly Color OldLace = FromRgb(0xFD, 0xF5, 0xE6);
        public static readonly Color Olive = FromRgb(0x80, 0x80, 0x00);
        public static readonly Color OliveDrab = FromRgb(0x6B, 0x8E, 0x23);
        public static readonly Color Orange = FromRgb(0xFF, 0xA5, 0x00);
        public static readonly Color OrangeRed = FromRgb(0xFF, 0x45, 0x00);
        public static readonly Color Orchid = FromRgb(0xDA, 0x70, 0xD6);
        public static readonly Color PaleGoldenrod = FromRgb(0xEE, 0xE8, 0xAA);
        public static readonly Color PaleGreen = FromRgb(0x98, 0xFB, 0x98);
        public static readonly Color PaleTurquoise = FromRgb(0xAF, 0xEE, 0xEE);
        public static readonly Color PaleVioletRed = FromRgb(0xDB, 0x70, 0x93);
        public static readonly Color PapayaWhip = FromRgb(0xFF, 0xEF, 0xD5);
        public static readonly Color PeachPuff = FromRgb(0xFF, 0xDA, 0xB9);
        public static readonly Color Peru = FromRgb(0xCD, 0x85, 0x3F);
        public static readonly Color Pink = FromRgb(0xFF, 0xC0, 0xCB);
        public static readonly Color Plum = FromRgb(0xDD, 0xA0, 0xDD);
        public static readonly Color PowderBlue = FromRgb(0xB0, 0xE0, 0xE6);
        public static readonly Color Purple = FromRgb(0x80, 0x00, 0x80);
        public static readonly Color Red = FromRgb(0xFF, 0x00, 0x00);
        public static readonly Color RosyBrown = FromRgb(0xBC, 0x8F, 0x8F);
        public static readonly Color RoyalBlue = FromRgb(0x41, 0x69, 0xE1);
        public static readonly Color SaddleBrown = FromRgb(0x8B, 0x45, 0x13);
        public static readonly Color Salmon = FromRgb(0xFA, 0x80, 0x72);
        public static readonly Color SandyBrown = FromRgb(0xF4, 0xA4, 0x60);
        public static readonly Color SeaGreen = FromRgb(0x2E, 0x8B, 0x57);
        public static readonly Color SeaShell = FromRgb(0xFF, 0xF5, 0xEE);
        public static readonly Color Sienna = FromRgb(0xA0, 0x52, 0x2D);
        public static readonly Color Silver = FromRgb(0xC0, 0xC0, 0xC0);
        public static readonly Color SkyBlue = FromRgb(0x87, 0xCE, 0xEB);
        public static readonly Color SlateBlue = FromRgb(0x6A, 0x5A, 0xCD);
        public static readonly Color SlateGray = FromRgb(0x70, 0x80, 0x90);
        public static readonly Color Snow = FromRgb(0xFF, 0xFA, 0xFA);
        public static readonly Color SpringGreen = FromRgb(0x00, 0xFF, 0x7F);
        public static readonly Color SteelBlue = FromRgb(0x46, 0x82, 0xB4);
        public static readonly Color Tan = FromRgb(0xD2, 0xB4, 0x8C);
        public static readonly Color Teal = FromRgb(0x00, 0x80, 0x80);
        public static readonly Color Thistle = FromRgb(0xD8, 0xBF, 0xD8);
        public static readonly Color Tomato = FromRgb(0xFF, 0x63, 0x47);
        public static readonly Color Turquoise = FromRgb(0x40, 0xE0, 0xD0);
        public static readonly Color Violet = FromRgb(0xEE, 0x82, 0xEE);
        public static readonly Color Wheat = FromRgb(0xF5, 0xDE, 0xB3);
        public static readonly Color White = FromRgb(0xFF, 0xFF, 0xFF);
        public static readonly Color WhiteSmoke = FromRgb(0xF5, 0xF5, 0xF5);
        public static readonly Color Yellow = FromRgb(0xFF, 0xFF, 0x00);
        public static readonly Color YellowGreen = FromRgb(0x9A, 0xCD, 0x32);

        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255d, g / 255d, b / 255d, a / 255d);
        public static Color FromRgb(double r, double g, double b) => new Color(r, g, b);
        public static Color FromRgba(double r, double g, double b, double a) => new Color(r, g, b, a);
        public static Color FromUint(uint argb) => FromRgba((int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF), (int)(argb >> 24));

        // "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB" (the leading '#' is optional); anything else is Default.
        public static Color FromHex(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex)) return Default;
            string digits = hex.Trim().TrimStart('#');
            if (digits.Length == 3 || digits.Length == 4)
            {
                digits = string.Concat(digits.Select(c => new string(c, 2)));
            }
            if (!uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value)) return Default;
            if (digits.Length == 6) return FromUint(0xFF000000 | value);
            if (digits.Length == 8) return FromUint(value);
            return Default;
        }

        public string ToHex()
        {
            if (IsDefault) return string.Empty;
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(A), ToByte(R), ToByte(G), ToByte(B));
        }

        public static implicit operator Color(System.Drawing.Color color)
        {
            return color.IsEmpty ? Default : FromRgba(color.R, color.G, color.B, color.A);
        }

        public static implicit operator System.Drawing.Color(Color color)
        {
            return color.IsDefault ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ToByte(color.A), ToByte(color.R), ToByte(color.G), ToByte(color.B));
        }

        public static bool operator ==(Color left, Color right) => left.Equals(right);
        public static bool operator !=(Color left, Color right) => !left.Equals(right);

        public bool Equals(Color other) => isDefault == other.isDefault && R == other.R && G == other.G && B == other.B && A == other.A;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(isDefault, R, G, B, A);
        public override string ToString() => IsDefault ? "[Color: Default]" : ToHex();

        static double Clamp(double value) => Math.Min(1, Math.Max(0, value));
        static int ToByte(double value) => (int)Math.Round(value * 255);
    }

    public struct Thickness : IEquatable<Thickness>
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double HorizontalThickness => Left + Right;
        public double VerticalThickness => Top + Bottom;
        public bool IsDefault => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);

        public static bool operator ==(Thickness left, Thickness right) => left.Equals(right);
        public static bool operator !=(Thickness left, Thickness right) => !left.Equals(right);
        public bool Equals(Thickness other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        public override bool Equals(object obj) => obj is Thickness other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
        public override string ToString() => FormattableString.Invariant($"{Left},{Top},{Right},{Bottom}");
    }

    public struct CornerRadius : IEquatable<CornerRadius>
    {
        public CornerRadius(double uniformRadius) : this(uniformRadius, uniformRadius, uniformRadius, uniformRadius)
        {
        }

        public CornerRadius(double topLeft, double topRight, double bottomLeft, double bottomRight)
        {
            TopLeft = topLeft;
            TopRight = topRight;
            BottomLeft = bottomLeft;
            BottomRight = bottomRight;
        }

        public double TopLeft { get; }
        public double TopRight { get; }
        public double BottomLeft { get; }
        public double BottomRight { get; }

        public static implicit operator CornerRadius(double uniformRadius) => new CornerRadius(uniformRadius);

        public bool Equals(CornerRadius other) => TopLeft == other.TopLeft && TopRight == other.TopRight && BottomLeft == other.BottomLeft && BottomRight == other.BottomRight;
        public override bool Equals(object obj) => obj is CornerRadius other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(TopLeft, TopRight, BottomLeft, BottomRight);
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill,
    }

    public struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);

        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }

        public bool Equals(LayoutOptions other) => Alignment == other.Alignment && Expands == other.Expands;
        public override bool Equals(object obj) => obj is LayoutOptions other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Alignment, Expands);
        public override string ToString() => Alignment + (Expands ? "AndExpand" : string.Empty);
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto,
    }

    public struct GridLength : IEquatable<GridLength>
    {
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            if (value < 0 || double.IsNaN(value)) throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);

        public bool Equals(GridLength other) => Value == other.Value && GridUnitType == other.GridUnitType;
        public override bool Equals(object obj) => obj is GridLength other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Value, GridUnitType);
        public override string ToString() => FormattableString.Invariant($"{Value}.{GridUnitType}");
    }

    public interface IDefinition
    {
    }

    public sealed class RowDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);

        public RowDefinition()
        {
        }

        public RowDefinition(GridLength height)
        {
            Height = height;
        }

        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);

        public ColumnDefinition()
        {
        }

        public ColumnDefinition(GridLength width)
        {
            Width = width;
        }

        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    public class DefinitionCollection<T> : Collection<T> where T : IDefinition
    {
        internal DefinitionCollection()
        {
        }
    }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition>
    {
    }

    [Flags]
    public enum KeyboardFlags
    {
        None = 0,
        CapitalizeSentence = 1,
        Spellcheck = 2,
        Suggestions = 4,
        CapitalizeWord = 8,
        CapitalizeCharacter = 16,
        CapitalizeNone = 32,
        All = -1,
    }

    public class Keyboard
    {
        internal Keyboard(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        public static Keyboard Default { get; } = new Keyboard(nameof(Default));
        public static Keyboard Email { get; } = new Keyboard(nameof(Email));
        public static Keyboard Text { get; } = new Keyboard(nameof(Text));
        public static Keyboard Url { get; } = new Keyboard(nameof(Url));
        public static Keyboard Numeric { get; } = new Keyboard(nameof(Numeric));
        public static Keyboard Telephone { get; } = new Keyboard(nameof(Telephone));
        public static Keyboard Chat { get; } = new Keyboard(nameof(Chat));
        public static Keyboard Plain { get; } = new Keyboard(nameof(Plain));

        public static Keyboard Create(KeyboardFlags flags) => new Keyboard("Custom:" + flags);

        public override string ToString() => Name;
    }

    public abstract class ImageSource : Element
    {
        public virtual bool IsEmpty => false;

        public static ImageSource FromFile(string file) => new FileImageSource { File = file };

        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = token => Task.FromResult(stream()) };

        public static ImageSource FromUri(Uri uri)
        {
            if (!uri.IsAbsoluteUri) throw new ArgumentException("uri is relative");
            return new UriImageSource { Uri = uri };
        }

        public static implicit operator ImageSource(string source)
        {
            if (source == null) return null;
            return Uri.TryCreate(source, UriKind.Absolute, out Uri uri) && uri.Scheme != "file" ? FromUri(uri) : FromFile(source);
        }

        public static implicit operator ImageSource(Uri uri) => uri == null ? null : FromUri(uri);
    }

    public sealed class FileImageSource : ImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(FileImageSource), null);

        public string File { get => (string)GetValue(FileProperty); set => SetValue(FileProperty, value); }
        public override bool IsEmpty => string.IsNullOrEmpty(File);

        public static implicit operator FileImageSource(string file) => (FileImageSource)FromFile(file);
        public static implicit operator string(FileImageSource file) => file?.File;

        public override string ToString() => "File: " + File;
    }

    public sealed class StreamImageSource : ImageSource
    {
        public static readonly BindableProperty StreamProperty = BindableProperty.Create(nameof(Stream), typeof(Func<CancellationToken, Task<Stream>>), typeof(StreamImageSource), null);

        public Func<CancellationToken, Task<Stream>> Stream
        {
            get => (Func<CancellationToken, Task<Stream>>)GetValue(StreamProperty);
            set => SetValue(StreamProperty, value);
        }

        public override bool IsEmpty => Stream == null;
    }

    public sealed class UriImageSource : ImageSource
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(Uri), typeof(UriImageSource), null);

        public Uri Uri { get => (Uri)GetValue(UriProperty); set => SetValue(UriProperty, value); }
        public bool CachingEnabled { get; set; } = true;
        public override bool IsEmpty => Uri == null;

        public override string ToString() => "Uri: " + Uri;
    }

    public abstract class WebViewSource : BindableObject
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
        public static implicit operator WebViewSource(Uri url) => new UrlWebViewSource { Url = url?.AbsoluteUri };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(UrlWebViewSource), null);

        public string Url { get => (string)GetValue(UrlProperty); set => SetValue(UrlProperty, value); }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create(nameof(Html), typeof(string), typeof(HtmlWebViewSource), null);
        public static readonly BindableProperty BaseUrlProperty = BindableProperty.Create(nameof(BaseUrl), typeof(string), typeof(HtmlWebViewSource), null);

        public string Html { get => (string)GetValue(HtmlProperty); set => SetValue(HtmlProperty, value); }
        public string BaseUrl { get => (string)GetValue(BaseUrlProperty); set => SetValue(BaseUrlProperty, value); }
    }

    public enum Aspect
    {
        AspectFit,
        AspectFill,
        Fill,
    }

    [Flags]
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2,
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
        Body,
        Header,
        Title,
        Subtitle,
        Caption,
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End,
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
        CharacterWrap,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation,
    }

    [Flags]
    public enum TextDecorations
    {
        None = 0,
        Underline = 1,
        Strikethrough = 2,
    }

    public enum TextTransform
    {
        None,
        Default,
        Lowercase,
        Uppercase,
    }

    public enum TextType
    {
        Text,
        Html,
    }

    public enum ReturnType
    {
        Default,
        Done,
        Go,
        Next,
        Search,
        Send,
    }

    public enum ClearButtonVisibility
    {
        Never,
        WhileEditing,
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal,
    }

    public enum ScrollOrientation
    {
        Vertical,
        Horizontal,
        Both,
        Neither,
    }

    public enum SeparatorVisibility
    {
        Default,
        None,
    }

    public enum ListViewSelectionMode
    {
        None,
        Single,
    }

    public enum SelectionMode
    {
        None,
        Single,
        Multiple,
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateChangedEventArgs(DateTime oldDate, DateTime newDate)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }

        public DateTime OldDate { get; }
        public DateTime NewDate { get; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }
        public double NewValue { get; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex)
        {
            Group = group;
            Item = item;
            ItemIndex = itemIndex;
        }

        public object Group { get; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex)
        {
            SelectedItem = selectedItem;
            SelectedItemIndex = selectedItemIndex;
        }

        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IEnumerable<object> previousSelection, IEnumerable<object> currentSelection)
        {
            PreviousSelection = previousSelection.ToList().AsReadOnly();
            CurrentSelection = currentSelection.ToList().AsReadOnly();
        }

        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }
}
