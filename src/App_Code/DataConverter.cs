/*
 * Converts any value to an integer.
 */
namespace EvreTix.Common
{
    public class DataConverter
    {
        /// <summary>
        /// 转为整数，不是数字时为0
        /// </summary>
        public static int CLng(object value)
        {
            int result;
            // If parsing fails, for example on "12.5" or null, result stays 0.
            int.TryParse(System.Convert.ToString(value), out result);
            return result;
        }
    }
}
