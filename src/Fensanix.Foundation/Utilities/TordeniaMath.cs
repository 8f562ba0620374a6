using System.Collections.Generic;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Integer arithmetic helpers.
    /// </summary>
    public static class TordeniaMath
    {
        /// <summary>
        /// The greatest common divisor of the numbers (signs ignored); 0 when there are none or
        /// all are 0.
        /// </summary>
        public static int GetGreatestCommonDivisor(IEnumerable<int> numbers)
        {
            Validate.IsNotNull(numbers, "numbers");

            int result = 0;
            foreach (int number in numbers)
            {
                int a = result;
                int b = number < 0 ? -number : number;
                while (b != 0)
                {
                    int rest = a % b;
                    a = b;
                    b = rest;
                }
                result = a;
            }
            return result;
        }
    }
}
