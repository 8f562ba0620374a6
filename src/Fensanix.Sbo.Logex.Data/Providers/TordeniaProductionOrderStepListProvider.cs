/*
 * Builds, validates and queries production order step lists, and derives from a step list the
 * items a production consumes (inputs) and yields (outputs), with quantities. The step lines are
 * visited by sequence, highest first. Each line either disassembles an item into its product tree
 * lines or assembles an item from its components. An output that a step visited earlier already
 * consumes is marked intermediate, and the matching input is marked optional. The planning variant
 * also backs CheckBO and throws when two outputs share an item code; the consumption variant also
 * applies already produced and consumed quantities and drops non-inventory items and unconsumed
 * optional items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Definitions;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Key provider for step lists that adds step-list validation, line creation, lookup queries
    /// and the input/output derivation on top of the generic provider.
    /// </summary>
    public class TordeniaProductionOrderStepListProvider : TordeniaDataInternalKeyProvider<TordeniaProductionOrderStepList>
    {
        /// <summary>
        /// Static so the static helpers can pass it along when raising the duplicate-output error.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Validations

        /// <summary>
        /// Does not assign Connection; every query and derivation method reads Connection, so it
        /// must be set some other way before they are called.
        /// </summary>
        public TordeniaProductionOrderStepListProvider()
        {
        }

        /// <summary>
        /// The given connection is used by every query here and by the product tree and item
        /// providers created during derivation.
        /// </summary>
        public TordeniaProductionOrderStepListProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Runs the base checks, then runs the planning derivation only so that it can throw. A
        /// FensanixException, such as the duplicate-output error from IsListValid, becomes an entry
        /// in errors instead of aborting; exceptions of other types are not caught and still
        /// propagate.
        /// </summary>
        protected override void CheckBO(Collection<Foundation.FensanixError> errors, TordeniaProductionOrderStepList bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            try
            {
                // The result is discarded; one product is enough because only the structure of the
                // step list is being checked.
                GetProductionInputAndOutputForStepListObject(bo, 1);
            }
            catch (FensanixException e)
            {
                errors.Add(e.Error);
            }
        }
        #endregion Validations

        #region CRUD

        /// <summary>
        /// The new line is appended to stepList.Lines before it is returned, so the caller edits a
        /// line that is already part of the list; each call adds one more line.
        /// </summary>
        public TordeniaProductionOrderStepListLine GetNewAddedProductionOrderStepListLine(TordeniaProductionOrderStepList stepList)
        {
            var tordeniaReclaimRecordLine = GetNewLineOfBO<TordeniaProductionOrderStepListLine>(stepList);
            stepList.Lines.Add(tordeniaReclaimRecordLine);

            return tordeniaReclaimRecordLine;
        }

        #endregion CRUD

        #region Queries

        /// <summary>
        /// The query text is built with Connection.DbCultureInfo, so values are formatted in the
        /// database culture, and the rows are mapped onto the view type.
        /// </summary>
        public TordeniaGetAllProductionOrderStepListsOfItemView GetAllProductionOrderStepListsOfItem(string itemCode)
        {
            s_log.DebugFormat("Getting all production order step lists for item with code '{0}'", itemCode);
            var commandProvider = new TordeniaCommandProviderInternal(Connection);
            var query = SboCommands.GetQueryGetAllProductionOrderStepListsOfItem(itemCode, Connection.DbCultureInfo);
            return commandProvider.RunQuery<TordeniaGetAllProductionOrderStepListsOfItemView>(query);
        }

        /// <summary>
        /// parentKey is the key of the owning step list; the rows come back mapped onto the lines
        /// view.
        /// </summary>
        public TordeniaGetAllStepListLinesView GetAllStepListLines(int parentKey)
        {
            s_log.DebugFormat("Getting all production order step list lines for key '{0}'", parentKey);
            var commandProvider = new TordeniaCommandProviderInternal(Connection);
            var query = SboCommands.GetQueryGetAllStepListLines(parentKey, Connection.DbCultureInfo);
            return commandProvider.RunQuery<TordeniaGetAllStepListLinesView>(query);
        }

        /// <summary>
        /// ExecuteScalar reads a single key from the search query and that step list is loaded
        /// through GetBO; a key that converts to 0 is treated as no match and null is returned.
        /// </summary>
        public TordeniaProductionOrderStepList SearchBO(string itemCode, string description)
        {
            s_log.DebugFormat("Searching production order step lists with itemcode '{0}', description '{1}'", itemCode, description);

            var query = SboCommands.GetQuerySearchProductionOrderStepListWithItemCodeAndDescription(itemCode, description, Connection.DbCultureInfo);
            var code = Foundation.Convertors.SystemInt32Convertor.ObjectToInt(Connection.CreateCommand(query).ExecuteScalar(), 0, 0);

            return code != 0 ? GetBO(code) : null;
        }

        #endregion Queries

        #region Generating TordeniaProductionOrderStepListInputAndOutput data object

        /// <summary>
        /// Loads the step list by key, derives its inputs and outputs, and disposes the loaded
        /// object once the derivation returns; a null step list yields an empty result.
        /// </summary>
        public ProductionOrderStepListInputAndOutput GetProductionInputAndOutputForStepList(int productionOrderStepListKey, int numberOfProducts)
        {
            ProductionOrderStepListInputAndOutput result;
            using (TordeniaProductionOrderStepList stepList = GetBO(productionOrderStepListKey))
            {
                result = GetProductionInputAndOutputForStepListObject(stepList, numberOfProducts);
            }
            return result;
        }

        /// <summary>
        /// Planning derivation. The lines are visited highest sequence first and each one appends
        /// to result.InputList and result.OutputList. The helpers compare each new output with the
        /// inputs gathered so far to set its type and quantity. The finished result is checked for
        /// duplicate output item codes, which throws FensanixException.
        /// </summary>
        public ProductionOrderStepListInputAndOutput GetProductionInputAndOutputForStepListObject(TordeniaProductionOrderStepList stepList, int numberOfProducts)
        {
            // Stays empty when stepList is null, because that check only comes after the providers
            // are created.
            var result = new ProductionOrderStepListInputAndOutput();
            // The cast yields null if the connection is not a TordeniaDbConnection.
            var productTreeProvider = new TordeniaProductTreeProvider(SboConnection);
            // Every input's ItemInfo is looked up through this provider's cached item info.
            var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            if (stepList == null)
            {
                return result;
            }

            //sequence - consider the order of operations
            var sortedStepList = new TordeniaSortedDictionary<int, TordeniaProductionOrderStepListLine>();
            // Keys are negated sequences, e.g. sequences 10, 20, 30 become -30, -20, -10, so
            // ascending key order visits 30 first. When two lines share a sequence, only the first
            // is kept and the other is ignored completely.
            foreach (TordeniaProductionOrderStepListLine stepLine in stepList.Lines)
            {
                if (!sortedStepList.ContainsKey(-stepLine.Sequence))
                {
                    sortedStepList.Add(-stepLine.Sequence, stepLine);
                }
            }

            // Order matters because matching only sees inputs already in result.InputList: a step
            // that consumes an item has to be visited before the step that produces it for that
            // output to become intermediate.
            foreach (var productionStepLineKey in sortedStepList.Keys)
            {
                TordeniaProductionOrderStepListLine productionStepLine = sortedStepList[productionStepLineKey];
                // A disassembly step consumes the child item and yields its product tree lines.
                if (productionStepLine.IsDisassembly)
                {
                    // Added to the result with quantity 1 and scaled in place later by
                    // CheckIfOutputListIsInInputList. It is typed as a resource with start
                    // condition "N".
                    var input = new ProductionOrderStepListInput
                    {
                        ItemCode = productionStepLine.ChildItemCode,
                        ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(productionStepLine.ChildItemCode),
                        InputForItemCode = productionStepLine.ChildItemCode,
                        IsDisassembly = productionStepLine.IsDisassembly,
                        OrderStartCondition = "N",
                        ItemType = (int)SAPbobsCOM.ProductionItemType.pit_Resource
                    };
                    result.InputList.Add(input);
                    input.Quantity = 1;

                    // Outputs wait in a temporary list so the whole step can be scaled by one
                    // factor before it is published.
                    var outputList = new Collection<ProductionOrderStepListOutput>();

                    using (TordeniaProductTree productTree = productTreeProvider.GetBO(productionStepLine.ChildItemCode))
                    {
                        if (productTree != null)
                        {
                            // Each product tree line becomes one output, keeping its quantity,
                            // base-component flag, tolerance and start condition.
                            foreach (TordeniaProductTreeLine productTreeLine in productTree.Items)
                            {
                                var output = new ProductionOrderStepListOutput
                                {
                                    ItemCode = productTreeLine.ItemCode,
                                    Quantity = productTreeLine.Quantity,
                                    IsDisassembly = productionStepLine.IsDisassembly,
                                    OutputForItemCode = productionStepLine.ChildItemCode,
                                    IsBaseComponent = productTreeLine.IsBaseComponent,
                                    QuantityTolerancePercentage = productTreeLine.QuantityTolerancePercentage,
                                    OrderStartCondition = productTreeLine.OrderStartCondition
                                };
                                outputList.Add(output);
                            }
                        }
                        else
                        {
                            // Without a product tree, the item itself is yielded once. Its code
                            // equals the input just added, so matching finds that input, makes it
                            // optional and makes this output intermediate.
                            var output = new ProductionOrderStepListOutput
                            {
                                ItemCode = productionStepLine.ChildItemCode,
                                OutputForItemCode = productionStepLine.ChildItemCode,
                                Quantity = 1,
                                IsDisassembly = productionStepLine.IsDisassembly
                            };
                            outputList.Add(output);
                        }
                    }

                    // Example: an earlier base-component input of X with quantity 5 and a tree
                    // output of X with quantity 2 give a ratio of 2.5, rounded up to 3. All
                    // outputs of this step and the disassembly input are then multiplied by 3.
                    CheckIfOutputListIsInInputList(result, outputList, input);

                    // Outputs are published only after scaling, so they were matched against
                    // inputs from earlier steps and this step's own input, not against each other.
                    foreach (var output in outputList)
                    {
                        result.OutputList.Add(output);
                    }
                }
                else
                {
                    // An assembly step yields the child item and consumes its components.
                    var output = new ProductionOrderStepListOutput
                    {
                        ItemCode = productionStepLine.ChildItemCode,
                        IsDisassembly = productionStepLine.IsDisassembly,
                        OutputForItemCode = productionStepLine.ChildItemCode
                    };
                    // Added before its quantity and type are settled; the same object is updated
                    // in place below.
                    result.OutputList.Add(output);
                    output.Quantity = 1;


                    // The parent item, compared case-insensitively, is the main output and is
                    // sized to numberOfProducts; any other output takes its quantity from the
                    // inputs that consume it.
                    if (String.Compare(output.ItemCode, stepList.ParentItemCode, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        output.Type = ProductionOrderStepListOutputType.MainOutput;
                        output.Quantity = numberOfProducts;
                    }
                    else
                    {
                        output.Type = CheckIfOutputIsInInputList(result, output);
                    }

                    // The component query is built with Connection.DbTool for the child item.
                    string query = SboCommands.GetQueryGetBomComponents(productionStepLine.ChildItemCode, Connection.DbTool);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        // A null recordset and an empty one both fall through to the single-input
                        // fallback below.
                        if (rs != null && !rs.EoF)
                        {
                            while (!rs.EoF)
                            {
                                // Each row becomes one input whose quantity is the row quantity
                                // times the output quantity, e.g. 2 × 8 = 16. The flag fields are
                                // true only for "Y".
                                string itemCode = rs.GetTypedValue<string>("Code");
                                var input = new ProductionOrderStepListInput
                                {
                                    ItemCode = itemCode,
                                    ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(itemCode),
                                    Quantity = rs.GetTypedValue<double>("Quantity") * output.Quantity,
                                    InputForItemCode = productionStepLine.ChildItemCode,
                                    IsDisassembly = productionStepLine.IsDisassembly,
                                    IsBaseComponent = rs.GetTypedValue<string>("U_TORDENIA_BCMP") == "Y",
                                    HasToBeLinedUp = rs.GetTypedValue<string>("U_TORDENIA_HBLU") == "Y",
                                    QuantityTolerancePercentage = rs.GetTypedValue<double>("U_TORDENIA_QTYTOLPCT"),
                                    OrderStartCondition = rs.GetTypedValue<string>("U_TORDENIA_OWORSTARTCOND"),
                                    ItemType = rs.GetTypedValue<int>("Type")
                                };

                                result.InputList.Add(input);
                                // Advances to the next row; the loop ends when EoF is reached.
                                rs.MoveNext();
                            }
                        }
                        else
                        {
                            // With no component rows, the child item itself becomes a resource
                            // input at the output's quantity, with start condition "N".
                            var input = new ProductionOrderStepListInput
                            {
                                ItemCode = productionStepLine.ChildItemCode,
                                ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(productionStepLine.ChildItemCode),
                                Quantity = output.Quantity,
                                InputForItemCode = productionStepLine.ChildItemCode,
                                IsDisassembly = productionStepLine.IsDisassembly,
                                OrderStartCondition = "N",
                                ItemType = (int)SAPbobsCOM.ProductionItemType.pit_Resource
                            };
                            result.InputList.Add(input);
                        }
                    }
                }
            }
            // Throws on a repeated output item code; on the validation path this is the error
            // CheckBO collects.
            IsListValid(result);
            return result;
        }


        /// <summary>
        /// Throws FensanixException for the first output whose item code has already been seen;
        /// inputs are not checked. Collection&lt;string&gt;.Contains compares ordinally and
        /// case-sensitively, so codes that differ only in case pass. An empty output list passes.
        /// </summary>
        private static void IsListValid(ProductionOrderStepListInputAndOutput list)
        {
            var checkForSameItemCodes = new Collection<String>();

            foreach (ProductionOrderStepListOutput output in list.OutputList)
            {
                if (checkForSameItemCodes.Contains(output.ItemCode))
                {
                    throw new FensanixException(
                        FensanixErrors.StepListInvalidMultipleOutputsWithSameItemCode(s_log, output.ItemCode));
                }
                checkForSameItemCodes.Add(output.ItemCode);
            }
        }

        /// <summary>
        /// Types and scales the outputs of one disassembly step. Outputs that match an input
        /// already in the list become Intermediate and that input becomes optional. Base-component
        /// matches set a whole-number factor by which the step's outputs and its input are
        /// multiplied.
        /// </summary>
        private static void CheckIfOutputListIsInInputList(ProductionOrderStepListInputAndOutput list,
            Collection<ProductionOrderStepListOutput> tempOutputList, ProductionOrderStepListInput input)
        {
            // Starting at 1 means scaling never reduces quantities; ratios of 1 or less change
            // nothing.
            double multipleBaseComponent = 1;

            foreach (ProductionOrderStepListOutput output in tempOutputList)
            {
                // Every output starts as Rest and only becomes Intermediate if some input matches
                // it.
                output.Type = ProductionOrderStepListOutputType.Rest;

                foreach (ProductionOrderStepListInput inputFromList in list.InputList)
                {
                    // Exact, case-sensitive comparison, unlike the case-insensitive check against
                    // the parent item.
                    if (inputFromList.ItemCode == output.ItemCode)
                    {
                        if (inputFromList.IsBaseComponent)
                        {
                            double test = inputFromList.Quantity / output.Quantity;
                            if (test > multipleBaseComponent)
                            {
                                multipleBaseComponent = test;
                            }
                        }
                        // Any match makes the input optional, whether or not it is a base
                        // component, and an output matched by several inputs marks each of them.
                        inputFromList.Optional = true;
                        output.Type = ProductionOrderStepListOutputType.Intermediate;
                    }
                }
            }

            // Example: ratios 2.5 and 1.2 keep the maximum 2.5, which rounds up to 3.
            multipleBaseComponent = Math.Ceiling(multipleBaseComponent);

            foreach (ProductionOrderStepListOutput output in tempOutputList)
            {
                // One common factor keeps the product tree proportions between the outputs and the
                // disassembled input.
                output.Quantity = output.Quantity * multipleBaseComponent;
            }
            input.Quantity = input.Quantity * multipleBaseComponent;
        }

        /// <summary>
        /// Overwrites output.Quantity: with no matching input it becomes 1 and Rest is returned;
        /// otherwise it takes the matching input's quantity, that input becomes optional and
        /// Intermediate is returned.
        /// </summary>
        private static ProductionOrderStepListOutputType CheckIfOutputIsInInputList(
            ProductionOrderStepListInputAndOutput list, ProductionOrderStepListOutput output)
        {
            double quantityBaseComponent = 1;

            var type = ProductionOrderStepListOutputType.Rest;

            foreach (ProductionOrderStepListInput inputFromList in list.InputList)
            {
                if (inputFromList.ItemCode == output.ItemCode)
                {
                    quantityBaseComponent = inputFromList.Quantity;
                    inputFromList.Optional = true;
                    type = ProductionOrderStepListOutputType.Intermediate;
                }
            }

            output.Quantity = quantityBaseComponent;
            return type;
        }


        #endregion

        #region Generating TordeniaProductionOrderStepListInputAndOutput data object for consumption 

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer and, at .5, to the even one: 2.4 and 2.5
        /// give 2, and 3.5 gives 4. The loaded step list is disposed after the derivation.
        /// </summary>
        public ProductionOrderStepListInputAndOutput GetProductionInputAndOutputForConsumation(int productionOrderStepListKey,
            double numberOfProducts, TordeniaDictionary<string, double> producedIntermediateProducts, TordeniaDictionary<string, double> consumedOptionalProducts)
        {
            ProductionOrderStepListInputAndOutput result;
            using (TordeniaProductionOrderStepList stepList = GetBO(productionOrderStepListKey))
            {
                result = GetProductionInputAndOutputForConsumation(stepList, Convert.ToInt32(numberOfProducts), producedIntermediateProducts, consumedOptionalProducts);
            }
            return result;
        }

        /// <summary>
        /// Consumption derivation. It follows the planning order but takes assembly components from
        /// product trees. Both dictionaries adjust input quantities, and the final pass drops
        /// non-inventory items and optional inputs that were not consumed. Both dictionaries are
        /// read as soon as a line or an optional inventory input is handled, so they must not be
        /// null.
        /// </summary>
        public ProductionOrderStepListInputAndOutput GetProductionInputAndOutputForConsumation(TordeniaProductionOrderStepList stepList,
            int numberOfProducts, TordeniaDictionary<string, double> producedIntermediateProducts, TordeniaDictionary<string, double> consumedOptionalProducts)
        {
            var result = new ProductionOrderStepListInputAndOutput();
            // Unlike the planning variant, inputs here carry no item type or start condition.
            var productTreeProvider = new TordeniaProductTreeProvider(SboConnection);
            var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            if (stepList == null)
            {
                return result;
            }

            //sequence - consider the order of operations
            var sortedStepList = new TordeniaSortedDictionary<int, TordeniaProductionOrderStepListLine>();
            foreach (TordeniaProductionOrderStepListLine stepLine in stepList.Lines)
            {
                if (!sortedStepList.ContainsKey(-stepLine.Sequence))
                {
                    sortedStepList.Add(-stepLine.Sequence, stepLine);
                }
            }

            foreach (var productionStepLineKey in sortedStepList.Keys)
            {
                TordeniaProductionOrderStepListLine productionStepLine = sortedStepList[productionStepLineKey];
                if (productionStepLine.IsDisassembly)
                {
                    // The disassembly input matches the planning variant, but its outputs carry no
                    // tolerance or start condition.
                    string disassemblyItemCode = productionStepLine.ChildItemCode;
                    var input = new ProductionOrderStepListInput
                    {
                        ItemCode = disassemblyItemCode,
                        ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(disassemblyItemCode),
                        InputForItemCode = productionStepLine.ChildItemCode,
                        IsDisassembly = productionStepLine.IsDisassembly
                    };
                    result.InputList.Add(input);
                    input.Quantity = 1;

                    var outputList = new Collection<ProductionOrderStepListOutput>();

                    using (TordeniaProductTree productTree = productTreeProvider.GetBO(productionStepLine.ChildItemCode))
                    {
                        if (productTree != null)
                        {
                            foreach (TordeniaProductTreeLine productTreeLine in productTree.Items)
                            {
                                var output = new ProductionOrderStepListOutput
                                {
                                    ItemCode = productTreeLine.ItemCode,
                                    Quantity = productTreeLine.Quantity,
                                    IsDisassembly = productionStepLine.IsDisassembly,
                                    OutputForItemCode = productionStepLine.ChildItemCode,
                                    IsBaseComponent = productTreeLine.IsBaseComponent
                                };
                                outputList.Add(output);
                            }
                        }
                        else
                        {
                            var output = new ProductionOrderStepListOutput
                            {
                                ItemCode = productionStepLine.ChildItemCode,
                                OutputForItemCode = productionStepLine.ChildItemCode,
                                Quantity = 1,
                                IsDisassembly = productionStepLine.IsDisassembly
                            };
                            outputList.Add(output);
                        }
                    }

                    // Scaling happens first so the consumed and produced adjustments apply to the
                    // scaled quantity.
                    CheckIfOutputListIsInInputList(result, outputList, input);

                    // Example: a scaled quantity of 3 with 5 already consumed gives max(-2, 0) =
                    // 0; if 2 were produced, the next step makes it 2.
                    if (consumedOptionalProducts.ContainsKey(input.ItemCode))
                    {
                        input.Quantity = Math.Max(input.Quantity - consumedOptionalProducts[input.ItemCode], 0);
                    }

                    // Added after the subtraction, so the floor at zero applies before produced
                    // amounts are counted.
                    if (producedIntermediateProducts.ContainsKey(input.ItemCode))
                    {
                        input.Quantity += producedIntermediateProducts[input.ItemCode];
                    }

                    foreach (var output in outputList)
                    {
                        result.OutputList.Add(output);
                    }
                }
                else
                {
                    // Not added to the result yet; it is published only when the child item has a
                    // product tree.
                    var output = new ProductionOrderStepListOutput
                    {
                        ItemCode = productionStepLine.ChildItemCode,
                        IsDisassembly = productionStepLine.IsDisassembly,
                        OutputForItemCode = productionStepLine.ChildItemCode
                    };
                    output.Quantity = 1;

                    if (String.Compare(output.ItemCode, stepList.ParentItemCode, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        output.Type = ProductionOrderStepListOutputType.MainOutput;
                        output.Quantity = numberOfProducts;
                    }
                    else
                    {
                        // Matching inputs become optional here even if this output is later not
                        // published.
                        output.Type = CheckIfOutputIsInInputList(result, output);
                    }

                    using (TordeniaProductTree productTree = productTreeProvider.GetBO(productionStepLine.ChildItemCode))
                    {
                        if (productTree != null)
                        {
                            // The only place an assembly output reaches the result.
                            result.OutputList.Add(output);
                            foreach (TordeniaProductTreeLine productTreeLine in productTree.Items)
                            {
                                // Quantity is the tree line quantity times the output quantity,
                                // then adjusted by consumed and produced amounts as for
                                // disassembly.
                                var input = new ProductionOrderStepListInput
                                {
                                    ItemCode = productTreeLine.ItemCode,
                                    ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(productTreeLine.ItemCode),
                                    IsBaseComponent = productTreeLine.IsBaseComponent,
                                    Quantity = productTreeLine.Quantity * output.Quantity,
                                    InputForItemCode = productionStepLine.ChildItemCode,
                                    IsDisassembly = productionStepLine.IsDisassembly
                                };

                                if (consumedOptionalProducts.ContainsKey(input.ItemCode))
                                {
                                    input.Quantity = Math.Max(input.Quantity - consumedOptionalProducts[input.ItemCode], 0);
                                }

                                if (producedIntermediateProducts.ContainsKey(input.ItemCode))
                                {
                                    input.Quantity += producedIntermediateProducts[input.ItemCode];
                                }

                                result.InputList.Add(input);
                            }
                        }
                        else
                        {
                            // Without a product tree, the output is not published and the child
                            // item itself is listed as an input at the output's quantity.
                            var input = new ProductionOrderStepListInput
                            {
                                ItemCode = productionStepLine.ChildItemCode,
                                ItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(productionStepLine.ChildItemCode),
                                Quantity = output.Quantity,
                                InputForItemCode = productionStepLine.ChildItemCode,
                                IsDisassembly = productionStepLine.IsDisassembly
                            };
                            result.InputList.Add(input);
                        }
                    }
                }
            }
            // Runs before non-inventory outputs are removed, so a repeated non-inventory output
            // still throws.
            IsListValid(result);
            // Non-inventory inputs are removed. Optional inventory inputs are kept only if they
            // appear in consumedOptionalProducts, and then the consumed amount replaces the
            // computed quantity. After each Remove, i is decremented so the item that shifted into
            // that index is not skipped.
            for (int i = 0; i < result.InputList.Count; i++)
            {
                ProductionOrderStepListInput input = result.InputList[i];
                if (itemAllConnectionsProvider.GetCachedItemInfo(input.ItemCode).IsInventoryItem)
                {
                    if (input.Optional)
                    {
                        if (consumedOptionalProducts.ContainsKey(input.ItemCode))
                        {
                            input.Quantity = consumedOptionalProducts[input.ItemCode];
                        }
                        else
                        {
                            result.InputList.Remove(input);
                            i--;
                        }
                    }
                }
                else
                {
                    result.InputList.Remove(input);
                    i--;
                }
            }

            // Only non-inventory outputs are removed; main, intermediate and rest outputs of
            // inventory items stay. i is decremented after each removal as above.
            for (int i = 0; i < result.OutputList.Count; i++)
            {
                ProductionOrderStepListOutput output = result.OutputList[i];
                if (!itemAllConnectionsProvider.GetCachedItemInfo(output.ItemCode).IsInventoryItem)
                {
                    result.OutputList.Remove(output);
                    i--;
                }
            }
            return result;
        }

        #endregion
    }
}
