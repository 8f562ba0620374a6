/*
 * Checks the value convertors that turn text into booleans, integers, dates and passwords and
 * back, and the dictionary and collection wrappers that name the key in their errors or dispose
 * items as they leave. Each test builds its own convertor or collection, so the tests share no
 * state and may run in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Xunit;

namespace Fensanix.Tests.FoundationCore
{
    public class ConvertorAndCollectionTests
    {
        [Fact]
        public void BooleanConvertor_ReadsNoZeroFalseAsFalseAndAnythingElseAsTrue()
        {
            SystemBooleanConvertor convertor = new SystemBooleanConvertor();

            // "N" and "0" both read as false; any other non-empty text, such as "yes", reads as
            // true.
            Assert.Equal(false, convertor.ConvertStringToObject("N"));
            Assert.Equal(false, convertor.ConvertStringToObject("0"));
            Assert.Equal(true, convertor.ConvertStringToObject("yes"));
            Assert.Equal("True", convertor.ConvertObjectToString(true));
            // Empty text is not read as false; it is rejected with a FensanixException.
            Assert.Throws<FensanixException>(() => convertor.ConvertStringToObject(""));
        }

        [Fact]
        public void ObjectToBool_SmartReadsErpValuesAndFallsBackToTheDefault()
        {
            // "J" reads as true even with false as the last argument, and "0" reads as false even
            // with both flags true. Text that is not a known value, and DBNull, give true in these
            // calls.
            Assert.True(SystemBooleanConvertor.ObjectToBool("J", true, false));
            Assert.False(SystemBooleanConvertor.ObjectToBool("0", true, true));
            Assert.True(SystemBooleanConvertor.ObjectToBool("maybe", false, true));
            Assert.True(SystemBooleanConvertor.ObjectToBool(DBNull.Value, true, true));
        }

        [Fact]
        public void Int32Convertor_AcceptsIntsAndEnumsAndRejectsOtherTypes()
        {
            SystemInt32Convertor convertor = new SystemInt32Convertor();

            Assert.Equal(42, convertor.ConvertStringToObject("42"));
            // An enum is written as its underlying number, so Wednesday gives "3".
            Assert.Equal("3", convertor.ConvertObjectToString(DayOfWeek.Wednesday));
            // A string is not accepted even when it holds a number; the error code says the object
            // has the wrong type.
            FensanixException ex = Assert.Throws<FensanixException>(() => convertor.ConvertObjectToString("3"));
            Assert.Equal(FensanixErrorCodes.ObjectHasUnexpectedType, ex.Error.ErrorCode);
        }

        [Fact]
        public void DateTimeConvertor_RoundTripsInvariantText()
        {
            SystemDateTimeConvertor convertor = new SystemDateTimeConvertor();
            DateTime date = new DateTime(2024, 2, 29, 13, 45, 0);

            // Writing a date and reading it back gives the same value, down to the minute.
            Assert.Equal(date, convertor.ConvertStringToObject(convertor.ConvertObjectToString(date)));
            // Date-like text passed as the object is rejected rather than parsed.
            Assert.Throws<FensanixException>(() => convertor.ConvertObjectToString("2024-02-29"));
        }

        [Fact]
        public void PasswordConvertor_EncryptsReversiblyAndPassesOldPlainPasswordsThrough()
        {
            SystemPasswordConvertor convertor = new SystemPasswordConvertor();

            string encrypted = convertor.Encrypt("s3cret");

            // The encrypted form differs from the input, yet Decrypt restores it.
            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", convertor.Decrypt(encrypted));
            // Text that was never encrypted comes back from Decrypt unchanged.
            Assert.Equal("plain text", convertor.Decrypt("plain text"));
        }

        [Fact]
        public void PasswordConvertor_GivesThePasswordAloneThroughTheConvertorInterface()
        {
            SystemPasswordConvertor convertor = new SystemPasswordConvertor();

            // ConvertStringToObject decrypts the stored text and yields only the password string.
            Assert.Equal("s3cret", (string)convertor.ConvertStringToObject(convertor.Encrypt("s3cret")));
        }

        [Fact]
        public void TordeniaDictionary_NamesTheKeyWhenItIsMissingOrAddedTwice()
        {
            // The case-insensitive comparer makes "a" find the entry added as "A", and makes a
            // later Add("a") a duplicate.
            TordeniaDictionary<string, int> dictionary = new TordeniaDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            dictionary.Add("A", 1);

            Assert.Equal(1, dictionary["a"]);
            // A missing key throws a plain Exception whose message names the key, with the
            // KeyNotFoundException kept as the inner exception.
            Exception missing = Assert.Throws<Exception>(() => dictionary["B"]);
            Assert.Equal("Key: B", missing.Message);
            Assert.IsType<System.Collections.Generic.KeyNotFoundException>(missing.InnerException);
            // A duplicate Add wraps the ArgumentException in the same way.
            Exception duplicate = Assert.Throws<Exception>(() => dictionary.Add("a", 2));
            Assert.IsType<ArgumentException>(duplicate.InnerException);
        }

        [Fact]
        public void TordeniaSortedDictionary_CopiesATordeniaDictionaryInKeyOrder()
        {
            TordeniaDictionary<int, string> source = new TordeniaDictionary<int, string> { { 3, "c" }, { 1, "a" }, { 2, "b" } };

            TordeniaSortedDictionary<int, string> sorted = new TordeniaSortedDictionary<int, string>(source);

            // Keys 3, 1, 2 come out ordered 1, 2, 3, so the values read a, b, c.
            Assert.Equal(new[] { "a", "b", "c" }, sorted.Values.ToArray());
            Assert.Throws<Exception>(() => sorted[4]);
        }

        [Fact]
        public void CollectionWithDispose_DisposesTheItemsItClears()
        {
            Disposable first = new Disposable();
            Disposable second = new Disposable();
            CollectionWithDispose<Disposable> collection = new CollectionWithDispose<Disposable> { first, second };

            // Removing index 0 disposes only the item removed; the item still held stays
            // undisposed.
            collection.RemoveItemWithDispose(0);
            Assert.True(first.Disposed);
            Assert.False(second.Disposed);

            // Disposing the collection disposes the items still in it and leaves it empty.
            collection.Dispose();
            Assert.True(second.Disposed);
            Assert.Empty(collection);
        }

        /// <summary>
        /// Records whether Dispose was called so the collection tests can see which items were
        /// released.
        /// </summary>
        private class Disposable : IDisposable
        {
            public bool Disposed;

            public void Dispose()
            {
                Disposed = true;
            }
        }
    }
}
