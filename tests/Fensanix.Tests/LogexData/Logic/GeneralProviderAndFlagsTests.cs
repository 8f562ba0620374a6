/*
 * Checks small pieces of the data layer: the flag modes of the HANA query builder, the scale
 * command convertor, the assembly-resolve handler of the general provider base, and two query
 * builders of SboCommands. The flags test runs as one sequence on a single builder, so each step
 * starts from the flags the previous step left.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.LogexData.Logic
{
    public class GeneralProviderAndFlagsTests
    {
        /// <summary>
        /// A subclass whose only purpose is to read the protected ActiveFlags of a real builder.
        /// </summary>
        private sealed class FlagsProbe : HanaQueryBuilder
        {
            public FlagsProbe() : base(new HanaTool(null, CultureInfo.InvariantCulture)) { }
            public QBF Active => ActiveFlags;
        }

        [Fact]
        public void QueryFlagsSetClearAndRestore()
        {
            var qb = new FlagsProbe();
            // Flags returns the builder, so the SQL commands can chain on it.
            Assert.Same(qb, qb.Flags(QBF.UPPERCASE | QBF.NO_AS));
            Assert.Equal(QBF.UPPERCASE | QBF.NO_AS, qb.Active);

            // An off member clears only its own mode.
            qb.Flags(QBF.RESET_NO_AS);
            Assert.Equal(QBF.UPPERCASE, qb.Active);

            // Push saves the flags; Pop brings them back after a temporary mode.
            qb.Flags(QBF.Push | QBF.QBF_CAST_AS_NVARCHAR);
            Assert.Equal(QBF.UPPERCASE | QBF.QBF_CAST_AS_NVARCHAR, qb.Active);
            qb.Flags(QBF.Pop);
            Assert.Equal(QBF.UPPERCASE, qb.Active);

            // A marker changes nothing; CLEAR (and Flags() without argument) resets every mode.
            qb.Flags(QBF.Translate | QBF.SPACE_AFTER).Flags(QBF.AND);
            Assert.Equal(QBF.UPPERCASE | QBF.Translate | QBF.SPACE_AFTER, qb.Active);
            qb.Flags();
            Assert.Equal((QBF)0, qb.Active);
        }

        [Fact]
        public void ScaleCommandTypesRoundTripThroughTheirColumnText()
        {
            var convertor = new TordeniaScaleCommandTypeConvertor();
            // Every enum value must be written as its own name and must read back as itself.
            foreach (TordeniaScaleCommandType type in Enum.GetValues(typeof(TordeniaScaleCommandType)))
            {
                object column = convertor.ConvertBOPropertyToColumn(type);
                Assert.Equal(type.ToString(), column);
                Assert.Equal(type, convertor.ConvertColumnToBOProperty(column));
            }
            // Unknown text reads as SetTare.
            Assert.Equal(TordeniaScaleCommandType.SetTare, convertor.ConvertColumnToBOProperty("Bogus"));
        }

        [Fact]
        public void AssemblyResolveTakesALoadedAssemblyOrGivesUp()
        {
            Assembly own = typeof(SboCommands).Assembly;
            // An already loaded assembly is found by its full name. An unknown name returns null,
            // which leaves the load failure to the runtime.
            Assert.Same(own, TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs(own.FullName)));
            Assert.Null(TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs("No.Such.Assembly, Version=1.0.0.0")));
        }

        [Fact]
        public void WorkflowScriptQueryReadsOneWorkflowsScript()
        {
            MethodInfo method = typeof(SboCommands).GetMethod("GetAllWorkflowScripts", BindingFlags.Static | BindingFlags.NonPublic);
            // The workflow key 42 goes into the query as a plain number.
            string sql = method.Invoke(null, new object[] { 42, new HanaTool(null, CultureInfo.InvariantCulture) }).ToString();
            Assert.Contains("\"SourceCode\"", sql);
            Assert.Contains("FROM \"TORDENIA_WFSC\"", sql);
            Assert.Contains("WHERE \"InternalKey\" = 42", sql);
        }

        [Fact]
        public void WarehouseForSboWarehouseQueryEscapesTheCode()
        {
            // The quote in W'1 is doubled inside the N'...' literal.
            string sql = SboCommands.GetQueryGetTordeniaWarehouseForSboWarehouse("W'1", CultureInfo.InvariantCulture);
            Assert.Contains("FROM \"TORDENIA_OSWH\"", sql);
            Assert.Contains("\"TORDENIA_OSWH\".\"SboWhsCode\" = N'W''1'", sql);
        }
    }
}
