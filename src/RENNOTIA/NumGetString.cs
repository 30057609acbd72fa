namespace RENNOTIA
{
    /// <summary>
    /// Writes a number in Chinese numerals, as chapter titles use it ("第" + NumGetStr(n) + "章"):
    /// 1 gives 一, 10 gives 十, 12 gives 十二, 20 gives 二十, 105 gives 一百零五.
    /// </summary>
    public static class NumGetString
    {
        private static readonly string[] sDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static readonly string[] sUnits = { "", "十", "百", "千" };

        /// <summary>
        /// Numbers from 0 to 9999; others are written with Arabic digits.
        /// </summary>
        public static string NumGetStr(int num)
        {
            if (num < 0 || num > 9999)
            {
                return num.ToString();
            }
            if (num == 0)
            {
                return sDigits[0];
            }
            string result = string.Empty;
            bool pendingZero = false;
            for (int unit = 3; unit >= 0; unit--)
            {
                int divisor = (int)System.Math.Pow(10, unit);
                int digit = num / divisor % 10;
                if (digit == 0)
                {
                    pendingZero = result.Length > 0;
                    continue;
                }
                if (pendingZero)
                {
                    result += sDigits[0];
                    pendingZero = false;
                }
                // Ten to nineteen are read 十, 十一 ... without a leading 一.
                if (!(unit == 1 && digit == 1 && result.Length == 0))
                {
                    result += sDigits[digit];
                }
                result += sUnits[unit];
            }
            return result;
        }
    }
}
