using System.Globalization;
using System.Text;

namespace PerformanceMeasuring.GameDebugTools
{
    /// <summary>
    /// Appends numbers to string builders.
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Appends the number with no options: -1234 appends "-1234".
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, int number)
        {
            return AppendNumber(builder, number, AppendNumberOptions.None);
        }

        /// <summary>
        /// Appends the number as the options say. PositiveSign adds '+' only above zero, and
        /// NumberGroup puts a comma every three digits, so 1234567 with both appends "+1,234,567".
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, int number, AppendNumberOptions options)
        {
            if (number > 0 && (options & AppendNumberOptions.PositiveSign) != 0)
                builder.Append('+');

            string format = (options & AppendNumberOptions.NumberGroup) != 0 ? "#,0" : "0";
            return builder.Append(number.ToString(format, CultureInfo.InvariantCulture));
        }
    }
}
