/*
 * Checks the log4net-backed logging helpers, error objects, a nested lock counter, string, number
 * and date helpers, the type resolver, the command-line parser and the generated message-sink
 * proxies. Logging tests attach a MemoryAppender to the shared root logger, where events from
 * other tests may also arrive, so assertions pick events by their message rather than by position.
 * Tests that change global logging state remove the console appender they added or set the common
 * log factory back to LogProvider.GetLogger before they return.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace Fensanix.Tests.FoundationCore
{
    public class DiagnosticsAndUtilityTests
    {
        private static MemoryAppender AttachMemoryAppender()
        {
            // LogProvider configures log4net once, on first use; the appender is added after that.
            LogProvider.GetLogger(typeof(DiagnosticsAndUtilityTests));
            MemoryAppender appender = new MemoryAppender();
            // BasicConfigurator adds the appender to the root logger, so it receives events from
            // every logger, including those created earlier.
            log4net.Config.BasicConfigurator.Configure(appender);
            return appender;
        }

        [Fact]
        public void LogProvider_LogsThroughLog4NetUnderTheClassName()
        {
            MemoryAppender appender = AttachMemoryAppender();

            LogProvider.GetLogger(typeof(DiagnosticsAndUtilityTests)).WarnFormat("stock {0} low", 3);

            // Single with a message filter tolerates other events already in the appender; the
            // logger name must be the class's full name.
            LoggingEvent logged = appender.GetEvents().Single(e => e.RenderedMessage == "stock 3 low");
            Assert.Equal(Level.Warn, logged.Level);
            Assert.Equal(typeof(DiagnosticsAndUtilityTests).FullName, logged.LoggerName);
        }

        [Fact]
        public void SetConsoleAppender_AddsAColoredConsoleAppenderThatNeedsNoWindowsConsoleCalls()
        {
            // The Windows-only ColoredConsoleAppender throws in ActivateOptions under Mono.
            LogProvider.SetConsoleAppender("E");

            log4net.Repository.Hierarchy.Logger root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
            // Single fails if the call added no ManagedColoredConsoleAppender or added more than
            // one; removing and closing it afterwards keeps a later run from finding two.
            IAppender appender = root.Appenders.OfType<ManagedColoredConsoleAppender>().Single();
            root.RemoveAppender(appender);
            appender.Close();
        }

        [Fact]
        public void LogProviderCommon_LogsThroughLog4NetUnlessTheFactoryIsCleared()
        {
            MemoryAppender appender = AttachMemoryAppender();
            try
            {
                LogProviderCommon.GetLogger(GetType()).Error("common logger");
                // With the factory cleared, GetLogger still returns a logger, but its messages no
                // longer reach log4net.
                LogProviderCommon.SetLogFactory(null);
                LogProviderCommon.GetLogger(GetType()).Error("dropped");
            }
            finally
            {
                // Restoring the factory in finally keeps other tests logging through log4net even
                // if a call above throws.
                LogProviderCommon.SetLogFactory(LogProvider.GetLogger);
            }

            Assert.Contains(appender.GetEvents(), e => e.RenderedMessage == "common logger");
            Assert.DoesNotContain(appender.GetEvents(), e => e.RenderedMessage == "dropped");
        }

        [Fact]
        public void FensanixErrors_AreLoggedAndEqualByCode()
        {
            MemoryAppender appender = AttachMemoryAppender();
            FensanixError error = FensanixErrors.ObjectIsNull(LogProvider.GetLogger(GetType()), "item");

            Assert.Contains(appender.GetEvents(), e => e.Level == Level.Error && e.RenderedMessage.Contains("item"));
            // Errors compare by code alone: the error matches code 1000 with different text, but
            // not code 1001.
            Assert.True(error == FensanixErrorCodes.ObjectIsNull);
            Assert.Equal(error, new FensanixError(1000, "other text"));
            Assert.NotEqual(error, new FensanixError(1001, "other text"));
        }

        [Fact]
        public void FensanixError_ToStringListsTheInnerErrorsUnderACount()
        {
            FensanixError error = new FensanixError(10, "Outer {0}", "x");
            error.AddInnerErrors(new Collection<FensanixError> { new FensanixError(11, "Inner") });

            // ToString puts the outer error, a count line and each inner error indented by four
            // spaces on separate lines; the "{0}" in the outer text is filled with "x".
            string[] lines = error.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Equal(new[] { "Error 10: Outer x", "1 inner error(s):", "    Error 11: Inner" }, lines);
        }

        [Fact]
        public void LockCounter_StaysNonZeroUntilEveryPeriodIsClosedAndIgnoresASecondDispose()
        {
            LockCounter counter = new LockCounter(null);
            IDisposable outer = counter.Inc();
            IDisposable inner = counter.Inc();

            // The second Dispose of the same period is ignored; counting it would bring the
            // counter to zero while the outer period is still open.
            inner.Dispose();
            inner.Dispose();
            Assert.False(counter.IsZero);
            outer.Dispose();
            Assert.True(counter.IsZero);
        }

        [Fact]
        public void SplitCsvLine_KeepsSeparatorsAndDoubledQuotesInsideQuotes()
        {
            // Quoted fields keep their separators, a doubled quote becomes one quote, and a
            // trailing separator yields a final empty field.
            Assert.Equal(new[] { "a;b", "say \"hi\"", "" }, StringHelper.SplitCsvLine("\"a;b\";\"say \"\"hi\"\"\";", ';'));
            // SplitCSV splits on both commas and semicolons, so "1,2;3" gives three fields.
            Assert.Equal(new[] { "1", "2", "3" }, StringHelper.SplitCSV("1,2;3"));
        }

        [Fact]
        public void IsNullOrEmptyOrWhitespace_CountsOnlyTheKindsAsked()
        {
            // With no kind given, tab and the non-breaking space count as whitespace.
            Assert.True(StringHelper.IsNullOrEmptyOrWhitespace(" \t\u00A0"));
            // Asking for spaces only makes the tab count as content, so the result is false.
            Assert.False(StringHelper.IsNullOrEmptyOrWhitespace(Whitespace.Space, " \t"));
            // Coalesce skips null and the blank string and returns the first value that has
            // content.
            Assert.Equal("B", StringHelper.Coalesce(Whitespace.All, null, " ", "B"));
        }

        [Fact]
        public void RoundSAPDecimal_RoundsHalvesAwayFromZero()
        {
            // Halves round away from zero: 2.45 to one decimal gives 2.5, and -2.5 to no decimals
            // gives -3 rather than the even -2.
            Assert.Equal(2.5, FormattingHelper.RoundSAPDecimal(2.45, 1));
            Assert.Equal(-3.0, (-2.5).RoundSAPDecimal(0));
            // 0.1 + 0.2 is slightly above 0.3 as a double; flooring to two decimals gives 0.3, and
            // 0.331 rounded up gives 0.34.
            Assert.Equal(0.3, FormattingHelper.FloorForDecimals(0.1 + 0.2, 2));
            Assert.Equal(0.34, FormattingHelper.CeilingForDecimals(0.331, 2));
        }

        [Fact]
        public void FormatQuantity_ShowsTheNullTextOrTheFallbackNumber()
        {
            // The expected text is built with the current culture's decimal separator, so the
            // check holds in any locale.
            Assert.Equal("1" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "50 KG", FormattingHelper.FormatQuantity(1.5, 2, "KG"));
            Assert.Equal("---", FormattingHelper.FormatQuantity(DBNull.Value, 2, "KG", "---"));
            // A null quantity with a numeric fallback formats that number with the unit; with a
            // text fallback, DBNull shows the text alone.
            Assert.Equal("0 KG", FormattingHelper.FormatQuantity(null, 0, "KG", 0.0));
        }

        [Fact]
        public void GetISOWeekOfYear_PutsYearEndDaysInTheRightWeek()
        {
            // The Monday at the very end of that year is in week 1 of the next, and the Sunday at
            // the very start of that year is still in week 53 of the one before.
            Assert.Equal(1, DateTimeHelper.GetISOWeekOfYear(new DateTime(2024, 12, 30), DayOfWeek.Monday));
            Assert.Equal(53, DateTimeHelper.GetISOWeekOfYear(new DateTime(2021, 1, 3), DayOfWeek.Monday));
            Assert.Equal(DayOfWeek.Sunday, DateTimeHelper.GetPreviousDayOfWeek(DayOfWeek.Monday));
        }

        [Fact]
        public void TypeResolver_FindsLoadedTypesEvenWithAnotherVersionInTheName()
        {
            string name = typeof(FensanixError).FullName + ", Fensanix.Foundation, Version=9.9.9.9";

            // A type already loaded is found even though the name asks for another assembly
            // version.
            Assert.Equal(typeof(FensanixError), TypeResolver.GetType(name, false));
            Assert.Null(TypeResolver.GetType("No.Such.Type, Fensanix.Foundation", false));
            // An unknown name gives null when the flag is false and throws TypeLoadException when
            // it is true.
            Assert.Throws<TypeLoadException>(() => TypeResolver.GetType("No.Such.Type", true));
        }

        /// <summary>
        /// Switch set for the parser tests: one optional name with a default, a flag, a repeatable
        /// list whose values must differ, and a required number.
        /// </summary>
        public class Settings
        {
            [Argument(ArgumentTypes.AtMostOnce, ShortName = "cs", DefaultValue = "SboConnectionString")]
            public string ConnectionStringName;

            [Argument(ArgumentTypes.NoArguments, ShortName = "sil")]
            public bool Silent;

            [Argument(ArgumentTypes.MultipleUnique, ShortName = "c", DefaultValue = new[] { "LOG" })]
            public string[] Codes;

            [Argument(ArgumentTypes.Required, ShortName = "w")]
            public int Width;
        }

        [Fact]
        public void Parser_FillsSwitchesAndKeepsDefaultsForTheRest()
        {
            Settings settings = new Settings();

            // Both "-" and "/" start a switch, and both ":" and "=" separate its value. The given
            // codes replace the default "LOG" instead of being added to it.
            Assert.True(Parser.ParseArgumentsWithUsageWithErrorMessage(new[] { "-sil", "/w:240", "-c:A", "-c=B" }, settings));
            Assert.Equal("SboConnectionString", settings.ConnectionStringName);
            Assert.True(settings.Silent);
            Assert.Equal(240, settings.Width);
            Assert.Equal(new[] { "A", "B" }, settings.Codes);
        }

        [Fact]
        public void Parser_ReportsMissingRequiredDuplicateAndUnknownArguments()
        {
            var errors = new System.Collections.Generic.List<string>();

            // Three errors: the repeated "-c:A" breaks MultipleUnique, "-x" is unknown, and Width
            // is missing.
            Assert.False(Parser.ParseArguments(new[] { "-c:A", "-c:A", "-x" }, new Settings(), errors.Add));
            Assert.Equal(3, errors.Count);
            Assert.Contains(errors, e => e.Contains("'-x'"));
            Assert.Contains(errors, e => e.Contains("Missing required argument 'Width'"));
            // A value that is not a number also makes parsing fail.
            Assert.False(Parser.ParseArguments(new[] { "-w:abc" }, new Settings(), errors.Add));
        }

        [Fact]
        public void MessageSinkProxyFactory_ImplementsAnInterfaceWithAListParameter()
        {
            Type proxyType = Fensanix.Foundation.Messages.MessageSinkProxyFactory.Create(typeof(IItemListReply));

            Assert.True(typeof(IItemListReply).IsAssignableFrom(proxyType));
        }

        [Fact]
        public void MessageSinkProxyFactory_ImplementsInheritedMethodsAndProperties()
        {
            var sink = new RecordingSink();
            // The generated type takes the sink in its constructor and turns each call into a
            // message sent to that sink.
            var proxy = (IItemListReplyWithNote)Activator.CreateInstance(Fensanix.Foundation.Messages.MessageSinkProxyFactory.Create(typeof(IItemListReplyWithNote)), sink);

            proxy.ItemsSelected(null, 2);
            proxy.Note = "n";

            // A message is named after the interface that declares the member, so the inherited
            // method carries the base interface's name and the property setter is named set_Note.
            Assert.Equal(typeof(IItemListReply).FullName + ".ItemsSelected", sink.Messages[0].Name);
            Assert.Equal(typeof(IItemListReplyWithNote).FullName + ".set_Note", sink.Messages[1].Name);
            Assert.Equal("n", sink.Messages[1].Parameters[0].Value);
        }

        private class RecordingSink : Fensanix.Foundation.Messages.IMessageSink
        {
            public readonly System.Collections.Generic.List<Fensanix.Foundation.Messages.Message> Messages = new System.Collections.Generic.List<Fensanix.Foundation.Messages.Message>();

            public void ProcessMessage(Fensanix.Foundation.Messages.Message message) { Messages.Add(message); }
        }
    }

    /// <summary>A screen's reply with a list of item codes.</summary>
    public interface IItemListReply
    {
        void ItemsSelected(System.Collections.Generic.List<string> itemCodes, int? quantity);
    }

    /// <summary>A reply that adds a note to the item list reply.</summary>
    public interface IItemListReplyWithNote : IItemListReply
    {
        string Note { get; set; }
    }
}
