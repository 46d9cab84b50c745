/*
 * xUnit tests for the futures-instruction screen's models. Each test assigns a model's selection
 * or input properties and checks the values derived from them: the contract's fields, paired
 * directions, combination and fund ids, lot conversion and clone independence. For instruction
 * rows they check the status icons and the price and revoke texts. Each test builds its own models
 * and shares only the static contract row.
 */
using AMF.BizControl;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.Common;
using O.EquityCommon;
using O.Menu.MenuCommon;
using T.Menu.Trade.FutureIns.Model;
using Xunit;
using Image = AMF.Common.TImageManager.ImageSetEnum;

namespace T.Menu.Trade.FutureIns.Tests
{
    public class DeEntrustOrderModelTests
    {
        /// <summary>
        /// Shared contract on market 7 with stock type 23. Both the field test and the clone test
        /// take their expected code and market from this row.
        /// </summary>
        private static readonly jc_stockRow contract = new jc_stockRow { ReportCode = "IF2601", MarketNo = 7, StockName = "沪深1月", StockType = 23 };

        [Fact]
        public void AContractFillsItsFieldsAndClearingItEmptiesThem()
        {
            // The expected platform id is computed with the same CommonFunc call for market 7, not
            // written as a fixed number. This way the test follows that mapping.
            DeEntrustOrderModel order = new DeEntrustOrderModel { SelectedStockCache = contract };
            Assert.Equal(new object[] { "IF2601", 7, "沪深1月", 23, CommonFunc.GetFutureTradePlatformIdByMarketNo(7) },
                new object[] { order.ReportCode, order.MarketNo, order.StockName, order.StockType, order.TradePlatformId });

            // Clearing the contract is expected to give "" for the strings, not null, and 0 for
            // every number, including the platform id.
            order.SelectedStockCache = null;
            Assert.Equal(new object[] { "", 0, "", 0, 0 },
                new object[] { order.ReportCode, order.MarketNo, order.StockName, order.StockType, order.TradePlatformId });
        }

        [Fact]
        public void SelectionsReachTheirIds()
        {
            DeEntrustOrderModel order = new DeEntrustOrderModel();
            // Direction 33 pairs with 32 and 35 with 34. In both cases shown, the paired direction
            // is one less.
            order.EntrustDirectionValue = 33;
            Assert.Equal(new[] { 33, 32 }, new[] { order.EntrustDirection, order.InEntrustDirection });
            order.EntrustDirectionValue = 35;
            Assert.Equal(new[] { 35, 34 }, new[] { order.EntrustDirection, order.InEntrustDirection });
            // Choosing a direction item must give the same pair as typing its value. A null item
            // resets both directions to 0.
            order.EntrustDirectionCheckItem = new EntrustDirectionModel { EntrustDirection = 33 };
            Assert.Equal(new[] { 33, 32 }, new[] { order.EntrustDirection, order.InEntrustDirection });
            order.EntrustDirectionCheckItem = null;
            Assert.Equal(new[] { 0, 0 }, new[] { order.EntrustDirection, order.InEntrustDirection });

            // The combination item carries both ids through its CombiCache row. Setting it to null
            // resets both ids to 0.
            order.CombiIdCheckedItem = new AssetCombo { CombiCache = new jc_combiRow { CombiId = 21, AssetId = 31 } };
            Assert.Equal(new[] { 21, 31 }, new[] { order.CombiId, order.AssetId });
            order.CombiIdCheckedItem = null;
            Assert.Equal(new[] { 0, 0 }, new[] { order.CombiId, order.AssetId });

            // FundIdValue is text. "11" parses to 11, and "1a", which does not parse, is expected
            // to give 0.
            order.FundIdValue = "11";
            Assert.Equal(11, order.FundId);
            order.FundIdValue = "1a";
            Assert.Equal(0, order.FundId);
            // A chosen fund row replaces the typed id, and a null row resets the id to 0.
            order.FundIdCheckedItem = new jc_fundRow { FundId = 12 };
            Assert.Equal(12, order.FundId);
            order.FundIdCheckedItem = null;
            Assert.Equal(0, order.FundId);
        }

        [Fact]
        public void DeepCloneGivesAnEqualSeparateOrder()
        {
            // Each value set here comes back as an expected value on the clone. For example,
            // direction 33 must give 33 and 32, and a price type item with SubDicNo "0" must give
            // PriceType "0".
            DeEntrustOrderModel order = new DeEntrustOrderModel
            {
                SelectedStockCache = contract,
                FundIdValue = "11",
                CombiIdCheckedItem = new AssetCombo { CombiCache = new jc_combiRow { CombiId = 21, AssetId = 31 } },
                EntrustDirectionValue = 33,
                PriceTypeCheckedItem = new DictionaryRow { SubDicNo = "0" },
                EntrustPrice = 3800.2,
                EntrustAmount = 2
            };

            // The clone's amount becomes 5 while the original still reads 2, so the two orders
            // must not share that value.
            DeEntrustOrderModel clone = order.DeepClone();
            clone.EntrustAmount = 5;

            Assert.NotSame(order, clone);
            Assert.Equal(new object[] { "IF2601", 7, 11, 21, 31, 33, 32, "0", 3800.2 },
                new object[] { clone.ReportCode, clone.MarketNo, clone.FundId, clone.CombiId, clone.AssetId, clone.EntrustDirection, clone.InEntrustDirection, clone.PriceType, clone.EntrustPrice });
            Assert.Equal(2, order.EntrustAmount);
        }
    }

    public class OpEntrustOrderModelTests
    {
        [Fact]
        public void UnitsAndLotsFollowEachOther()
        {
            // With 10 units per lot, 35 units show as 3.5 lots, and entering 3 lots gives 30
            // units.
            OpEntrustOrderModel order = new OpEntrustOrderModel { PerHandAmount = 10, Digits = 2 };
            order.EntrustAmount = 35;
            Assert.Equal(3.5, order.EntrustAmountView);
            order.EntrustAmountView = 3;
            Assert.Equal(30, order.EntrustAmount);

            // With 3 units per lot, 10 units are 3.333…, which Digits = 2 rounds to 3.33.
            OpEntrustOrderModel rounded = new OpEntrustOrderModel { PerHandAmount = 3, Digits = 2 };
            rounded.EntrustAmount = 10;
            Assert.Equal(3.33, rounded.EntrustAmountView);

            // With no lot size or digits set, both directions of the conversion are expected to
            // give 0.
            OpEntrustOrderModel noLot = new OpEntrustOrderModel();
            noLot.EntrustAmount = 35;
            Assert.Equal(0, noLot.EntrustAmountView);
            noLot.EntrustAmountView = 4;
            Assert.Equal(0, noLot.EntrustAmount);
        }

        [Fact]
        public void SwitchingFundClearsBothCombinationsAndTheSameFundKeepsThem()
        {
            OpEntrustOrderModel order = new OpEntrustOrderModel { FundIdCheckedItem = new jc_fundRow { FundId = 11 } };
            order.CombiIdCheckedItem = new AssetCombo { CombiCache = new jc_combiRow { CombiId = 21, AssetId = 31 } };
            order.InCombiIdCheckedItem = new AssetCombo { CombiCache = new jc_combiRow { CombiId = 22, AssetId = 32 } };

            // A new fund row with the same id 11 keeps both combinations. The change is judged by
            // fund id, not by the row object.
            order.FundIdCheckedItem = new jc_fundRow { FundId = 11 };
            Assert.Equal(new[] { 11, 21, 31, 22, 32 }, new[] { order.FundId, order.CombiId, order.AssetId, order.InCombiId, order.InAssetId });

            // Switching to fund 12 must null both combination items and zero all four combination
            // and asset ids.
            order.FundIdCheckedItem = new jc_fundRow { FundId = 12 };
            Assert.Null(order.CombiIdCheckedItem);
            Assert.Null(order.InCombiIdCheckedItem);
            Assert.Equal(new[] { 12, 0, 0, 0, 0 }, new[] { order.FundId, order.CombiId, order.AssetId, order.InCombiId, order.InAssetId });

            // Unparsable fund text gives id 0 here too.
            order.FundIdValue = "1a";
            Assert.Equal(0, order.FundId);
        }
    }

    public class FutureInsModelTests
    {
        [Fact]
        public void FlagsSetTheirIcons()
        {
            // Entrust status '2' and deal status '1' are the flags in place when InsStatus '3' is
            // set. With them, the status icon is Filled.
            FutureInsModel row = new FutureInsModel { InsEntrustStatus = '2', InsDealStatus = '1' };
            row.InsStatus = '3';
            Assert.Equal(Image.Instruction_InsState_Filled_20, row.InsStatusImage);
            // The deal status is changed before InsStatus is set again. After that, '7' and '5'
            // both expect End, '6' Quashed and '9' WaitNext.
            row.InsDealStatus = '2';
            row.InsStatus = '7';
            Assert.Equal(Image.Instruction_InsState_End_20, row.InsStatusImage);
            row.InsStatus = '5';
            Assert.Equal(Image.Instruction_InsState_End_20, row.InsStatusImage);
            row.InsStatus = '6';
            Assert.Equal(Image.Instruction_Quashed_20, row.InsStatusImage);
            row.InsStatus = '9';
            Assert.Equal(Image.Instruction_InsState_WaitNext_20, row.InsStatusImage);

            // Levels '4' and '5' share the immediate icon, and '6' gives the best-parameter icon.
            row.InstructionLevel = '4';
            Assert.Equal(Image.Instruction_Level_Immediateur_20, row.InstructionLevelImage);
            row.InstructionLevel = '5';
            Assert.Equal(Image.Instruction_Level_Immediateur_20, row.InstructionLevelImage);
            row.InstructionLevel = '6';
            Assert.Equal(Image.Instruction_Level_Bestparam_20, row.InstructionLevelImage);

            row.NewinsFlag = '1';
            Assert.Equal(Image.Instruction_New_Image_20, row.NewinsFlagImage);
            // Once InsModifyIndex is 2, flag '1' is set again and expects the placeholder, the
            // same icon as '0'.
            row.InsModifyIndex = 2;
            row.NewinsFlag = '1';
            Assert.Equal(Image.Instruction_New_placeholder_20, row.NewinsFlagImage);
            row.NewinsFlag = '0';
            Assert.Equal(Image.Instruction_New_placeholder_20, row.NewinsFlagImage);

            // Only the icon after '1' and then '0' is checked, and it is expected to be
            // PrivateIns.
            row.SpecialInsFlag = '1';
            row.SpecialInsFlag = '0';
            Assert.Equal(Image.Instruction_PrivateIns_20, row.SpecialInsFlagImage);

            // StickFlag and Tradeable each switch between two icons: '1' and '0' for the stick
            // flag, true and false for tradeable.
            row.StickFlag = '1';
            Assert.Equal(Image.TopIns_16, row.StickFlagImage);
            row.StickFlag = '0';
            Assert.Equal(Image.NoTopIns_16, row.StickFlagImage);

            row.Tradeable = true;
            Assert.Equal(Image.Instruction_InsState_OpenSucceed_20, row.TradeableImage);
            row.Tradeable = false;
            Assert.Equal(Image.Instruction_InsState_No_20, row.TradeableImage);
        }

        [Fact]
        public void InsPriceTextFollowsTheBusiness()
        {
            // Parent id "0|1", market 7 and direction 32 form the row context in which price 0
            // reads as the no-limit text.
            FutureInsModel row = new FutureInsModel { ParentId = "0|1", MarketNo = 7, EntrustDirection = 32 };
            row.InsPrice = 0;
            Assert.Equal("不限价", row.InsPriceText);
            // Without a spot entity, 3.2 is shown with three decimals. Building the expectation
            // with ToString keeps the test independent of the culture's separators.
            row.InsPrice = 3.2;
            Assert.Equal(3.2.ToString("N3"), row.InsPriceText);
            // With a spot entity whose PriceInterval is 0.01, 12.345 is shown with two decimals.
            row.InsSpotEntrustEntity = new SpotEntrustEntity { PriceInterval = 0.01 };
            row.InsPrice = 12.345;
            Assert.Equal(12.345.ToString("N2"), row.InsPriceText);
            // Moving to market 1 expects four decimals for 1.5, even though the spot entity with
            // interval 0.01 is still set.
            row.MarketNo = 1;
            row.InsPrice = 1.5;
            Assert.Equal(1.5.ToString("N4"), row.InsPriceText);

            // A row without that context shows price 0 as plain "0", not as the no-limit text.
            FutureInsModel fresh = new FutureInsModel();
            fresh.InsPrice = 0;
            Assert.Equal("0", fresh.InsPriceText);
        }

        [Fact]
        public void RevokeFlagText()
        {
            // RevokeFlag '1' reads "是", and '0' reads as an empty string.
            FutureInsModel row = new FutureInsModel { RevokeFlag = '1' };
            Assert.Equal("是", row.RevokeFlagText);
            row.RevokeFlag = '0';
            Assert.Equal("", row.RevokeFlagText);
        }
    }
}
