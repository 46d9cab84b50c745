// Stand-in for the client's caches (AMF.Cache*): in-memory tables of plain rows and their lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMF.Cache
{
    /// <summary>
    /// 缓存行基类：查找未命中时返回空行，IsNull() 为真
    /// </summary>
    public class CacheRow
    {
        internal bool Empty;

        public bool IsNull()
        {
            return Empty;
        }
    }

    /// <summary>
    /// 内存表
    /// </summary>
    public class MemoryTable<TRow> where TRow : CacheRow, new()
    {
        public MemoryTable()
        {
            Rows = new List<TRow>();
        }

        public List<TRow> Rows { get; private set; }

        protected TRow First(Func<TRow, bool> match)
        {
            TRow row = Rows.FirstOrDefault(match);
            return row ?? new TRow { Empty = true };
        }
    }

    public interface IDictionaryCache
    {
        string SubDicNo { get; }
        string SubDicName { get; }
    }

    public interface Ijc_operatorCache
    {
        char FreeEntrustFlag { get; }
    }

    public interface IDictionaryCacheTable
    {
        IDictionaryCache GetPK(int dicNo, string subDicNo, bool refresh);
    }

    public interface Ijc_operatorCacheTable
    {
        Ijc_operatorCache GetPK(int operatorNo, bool refresh);
    }

    public interface IClientCacheReader
    {
        IDictionaryCacheTable Dictionary { get; }
        Ijc_operatorCacheTable jc_operator { get; }
    }

    public class DictionaryRow : CacheRow, IDictionaryCache
    {
        public int DicNo { get; set; }
        public string SubDicNo { get; set; }
        public string SubDicName { get; set; }
    }

    public class DictionaryTable : MemoryTable<DictionaryRow>, IDictionaryCacheTable
    {
        public IDictionaryCache GetPK(int dicNo, string subDicNo, bool refresh)
        {
            return First(x => x.DicNo == dicNo && x.SubDicNo == subDicNo);
        }
    }

    public class jc_operatorRow : CacheRow, Ijc_operatorCache
    {
        public int OperatorNo { get; set; }
        public char FreeEntrustFlag { get; set; }
    }

    public class jc_operatorTable : MemoryTable<jc_operatorRow>, Ijc_operatorCacheTable
    {
        public Ijc_operatorCache GetPK(int operatorNo, bool refresh)
        {
            return First(x => x.OperatorNo == operatorNo);
        }
    }

    /// <summary>
    /// 客户端缓存：一个对象同时作为四个命名空间的 IClientCacheReader 注册
    /// </summary>
    public class ClientCache : IClientCacheReader, Basic.IClientCacheReader, DerCache.IClientCacheReader, EquityCache.IClientCacheReader
    {
        public ClientCache()
        {
            DictionaryRows = new DictionaryTable();
            Operators = new jc_operatorTable();
            Stocks = new Basic.jc_stockTable();
            Funds = new Basic.jc_fundTable();
            Combis = new Basic.jc_combiTable();
            Assets = new Basic.jc_assetTable();
            SysParams = new Basic.jc_sysparamvalueTable();
            EntrustDirections = new Basic.jc_entrustdirectiondefineTable();
            FutureEntrustDetails = new DerCache.ys_futureentrustdetailqueryTable();
            FuturesInfos = new DerCache.ys_futuresinfoTable();
            FuturePositions = new DerCache.ys_ftrunitstockTable();
            FutureEntrusts = new DerCache.ys_ftrentrustTable();
            OptionInfos = new EquityCache.qy_optioninfoTable();
            InsStocks = new EquityCache.qy_InsStockTable();
        }

        public DictionaryTable DictionaryRows { get; private set; }
        public jc_operatorTable Operators { get; private set; }
        public Basic.jc_stockTable Stocks { get; private set; }
        public Basic.jc_fundTable Funds { get; private set; }
        public Basic.jc_combiTable Combis { get; private set; }
        public Basic.jc_assetTable Assets { get; private set; }
        public Basic.jc_sysparamvalueTable SysParams { get; private set; }
        public Basic.jc_entrustdirectiondefineTable EntrustDirections { get; private set; }
        public DerCache.ys_futureentrustdetailqueryTable FutureEntrustDetails { get; private set; }
        public DerCache.ys_futuresinfoTable FuturesInfos { get; private set; }
        public DerCache.ys_ftrunitstockTable FuturePositions { get; private set; }
        public DerCache.ys_ftrentrustTable FutureEntrusts { get; private set; }
        public EquityCache.qy_optioninfoTable OptionInfos { get; private set; }
        public EquityCache.qy_InsStockTable InsStocks { get; private set; }

        IDictionaryCacheTable IClientCacheReader.Dictionary { get { return DictionaryRows; } }
        Ijc_operatorCacheTable IClientCacheReader.jc_operator { get { return Operators; } }
        Basic.Ijc_stockCacheTable Basic.IClientCacheReader.jc_stock { get { return Stocks; } }
        Basic.Ijc_fundCacheTable Basic.IClientCacheReader.jc_fund { get { return Funds; } }
        Basic.Ijc_combiCacheTable Basic.IClientCacheReader.jc_combi { get { return Combis; } }
        Basic.Ijc_assetCacheTable Basic.IClientCacheReader.jc_asset { get { return Assets; } }
        Basic.Ijc_sysparamvalueCacheTable Basic.IClientCacheReader.jc_sysparamvalue { get { return SysParams; } }
        Basic.Ijc_entrustdirectiondefineCacheTable Basic.IClientCacheReader.jc_entrustdirectiondefine { get { return EntrustDirections; } }
        DerCache.Iys_futureentrustdetailqueryCacheTable DerCache.IClientCacheReader.ys_futureentrustdetailquery { get { return FutureEntrustDetails; } }
        DerCache.Iys_futuresinfoCacheTable DerCache.IClientCacheReader.ys_futuresinfo { get { return FuturesInfos; } }
        DerCache.Iys_ftrunitstockCacheTable DerCache.IClientCacheReader.ys_ftrunitstock { get { return FuturePositions; } }
        DerCache.Iys_ftrentrustCacheTable DerCache.IClientCacheReader.ys_ftrentrust { get { return FutureEntrusts; } }
        EquityCache.Iqy_optioninfoCacheTable EquityCache.IClientCacheReader.qy_optioninfo { get { return OptionInfos; } }
        EquityCache.Iqy_InsStockCacheTable EquityCache.IClientCacheReader.qy_InsStock { get { return InsStocks; } }
    }
}

namespace AMF.Cache.Basic
{
    public interface Ijc_stockCache
    {
        string ReportCode { get; }
        int MarketNo { get; }
        string StockName { get; }
        int StockType { get; }
        int InterCode { get; }
    }

    public interface Ijc_fundCache
    {
        int FundId { get; }
        string FundName { get; }
        string FundCode { get; }
    }

    public interface Ijc_combiCache
    {
        int CombiId { get; }
        int AssetId { get; }
        string CombiName { get; }
        string CombiCode { get; }
    }

    public interface Ijc_assetCache
    {
        string AssetName { get; }
        string AssetCode { get; }
    }

    public interface Ijc_sysparamvalueCache
    {
        string ParamValue { get; }
    }

    public interface Ijc_entrustdirectiondefineCache
    {
        string EntrustDirectionName { get; }
    }

    public interface Ijc_stockCacheTable
    {
        Ijc_stockCache GetPK(string reportCode, int marketNo, bool refresh = false);
        Ijc_stockCache Get2(int interCode);
    }

    public interface Ijc_fundCacheTable
    {
        Ijc_fundCache GetPK(int fundId, bool refresh = false);
    }

    public interface Ijc_combiCacheTable
    {
        Ijc_combiCache GetPK(int combiId, bool refresh = false);
    }

    public interface Ijc_assetCacheTable
    {
        Ijc_assetCache GetPK(int assetId, bool refresh = false);
    }

    public interface Ijc_sysparamvalueCacheTable
    {
        Ijc_sysparamvalueCache GetPK(int paramNo, bool refresh);
    }

    public interface Ijc_entrustdirectiondefineCacheTable
    {
        Ijc_entrustdirectiondefineCache GetPK(int entrustDirection, bool refresh = false);
    }

    public interface IClientCacheReader
    {
        Ijc_stockCacheTable jc_stock { get; }
        Ijc_fundCacheTable jc_fund { get; }
        Ijc_combiCacheTable jc_combi { get; }
        Ijc_assetCacheTable jc_asset { get; }
        Ijc_sysparamvalueCacheTable jc_sysparamvalue { get; }
        Ijc_entrustdirectiondefineCacheTable jc_entrustdirectiondefine { get; }
    }

    public class jc_stockRow : CacheRow, Ijc_stockCache
    {
        public string ReportCode { get; set; }
        public int MarketNo { get; set; }
        public string StockName { get; set; }
        public int StockType { get; set; }
        public int InterCode { get; set; }
    }

    public class jc_fundRow : CacheRow, Ijc_fundCache
    {
        public int FundId { get; set; }
        public string FundName { get; set; }
        public string FundCode { get; set; }
        /// <summary>可交易市场，逗号分隔</summary>
        public string MarketNos { get; set; }
    }

    public class jc_combiRow : CacheRow, Ijc_combiCache
    {
        public int CombiId { get; set; }
        public int AssetId { get; set; }
        public int FundId { get; set; }
        public string CombiName { get; set; }
        public string CombiCode { get; set; }
        /// <summary>可交易市场，逗号分隔</summary>
        public string MarketNos { get; set; }
    }

    public class jc_assetRow : CacheRow, Ijc_assetCache
    {
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string AssetCode { get; set; }
    }

    public class jc_sysparamvalueRow : CacheRow, Ijc_sysparamvalueCache
    {
        public int ParamNo { get; set; }
        public string ParamValue { get; set; }
    }

    public class jc_entrustdirectiondefineRow : CacheRow, Ijc_entrustdirectiondefineCache
    {
        public int EntrustDirection { get; set; }
        public string EntrustDirectionName { get; set; }
    }

    public class jc_stockTable : MemoryTable<jc_stockRow>, Ijc_stockCacheTable
    {
        public Ijc_stockCache GetPK(string reportCode, int marketNo, bool refresh = false)
        {
            return First(x => x.ReportCode == reportCode && x.MarketNo == marketNo);
        }

        public Ijc_stockCache Get2(int interCode)
        {
            return First(x => x.InterCode == interCode);
        }
    }

    public class jc_fundTable : MemoryTable<jc_fundRow>, Ijc_fundCacheTable
    {
        public Ijc_fundCache GetPK(int fundId, bool refresh = false)
        {
            return First(x => x.FundId == fundId);
        }
    }

    public class jc_combiTable : MemoryTable<jc_combiRow>, Ijc_combiCacheTable
    {
        public Ijc_combiCache GetPK(int combiId, bool refresh = false)
        {
            return First(x => x.CombiId == combiId);
        }
    }

    public class jc_assetTable : MemoryTable<jc_assetRow>, Ijc_assetCacheTable
    {
        public Ijc_assetCache GetPK(int assetId, bool refresh = false)
        {
            return First(x => x.AssetId == assetId);
        }
    }

    public class jc_sysparamvalueTable : MemoryTable<jc_sysparamvalueRow>, Ijc_sysparamvalueCacheTable
    {
        public Ijc_sysparamvalueCache GetPK(int paramNo, bool refresh)
        {
            return First(x => x.ParamNo == paramNo);
        }
    }

    public class jc_entrustdirectiondefineTable : MemoryTable<jc_entrustdirectiondefineRow>, Ijc_entrustdirectiondefineCacheTable
    {
        public Ijc_entrustdirectiondefineCache GetPK(int entrustDirection, bool refresh = false)
        {
            return First(x => x.EntrustDirection == entrustDirection);
        }
    }
}

namespace AMF.Cache.DerCache
{
    public interface Iys_futureentrustdetailqueryCache
    {
        char PriceType { get; }
    }

    public interface Iys_futureentrustdetailqueryCacheTable
    {
        void RefreshFromServer();
        List<Iys_futureentrustdetailqueryCache> Get1(int marketNo, int entrustDirection);
    }

    public interface Iys_futuresinfoCache
    {
        int Month { get; }
        double BuyUnit { get; }
        double SaleUnit { get; }
        double Multiple { get; }
        string StockName { get; }
        /// <summary>最小变动价位</summary>
        double PriceInterval { get; }
        bool IsNull();
    }

    public interface Iys_futuresinfoCacheTable
    {
        Iys_futuresinfoCache GetPK(int marketNo, string reportCode, bool refresh = false);
    }

    public interface Iys_ftrunitstockCache
    {
        int CombiId { get; }
        char InvestType { get; }
        int MarketNo { get; }
        string ReportCode { get; }
        char PositionType { get; }
        double CurrentCost { get; }
        double CurrentAmount { get; }
    }

    public interface Iys_ftrunitstockCacheTable
    {
        List<Iys_ftrunitstockCache> FindAll(Predicate<Iys_ftrunitstockCache> match);
    }

    public interface Iys_ftrentrustCache
    {
        int InsId { get; }
        int InsStockId { get; }
        double EntrustPrice { get; }
        bool IsNull();
    }

    public interface Iys_ftrentrustCacheTable
    {
        Iys_ftrentrustCache Find(Predicate<Iys_ftrentrustCache> match);
    }

    public interface IClientCacheReader
    {
        Iys_futureentrustdetailqueryCacheTable ys_futureentrustdetailquery { get; }
        Iys_futuresinfoCacheTable ys_futuresinfo { get; }
        Iys_ftrunitstockCacheTable ys_ftrunitstock { get; }
        Iys_ftrentrustCacheTable ys_ftrentrust { get; }
    }

    public class ys_futureentrustdetailqueryRow : CacheRow, Iys_futureentrustdetailqueryCache
    {
        public int MarketNo { get; set; }
        public int EntrustDirection { get; set; }
        public char PriceType { get; set; }
    }

    public class ys_futuresinfoRow : CacheRow, Iys_futuresinfoCache
    {
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public string StockName { get; set; }
        public int Month { get; set; }
        public double BuyUnit { get; set; }
        public double SaleUnit { get; set; }
        public double Multiple { get; set; }
        public double PriceInterval { get; set; }
    }

    public class ys_ftrunitstockRow : CacheRow, Iys_ftrunitstockCache
    {
        public int CombiId { get; set; }
        public char InvestType { get; set; }
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public char PositionType { get; set; }
        public double CurrentCost { get; set; }
        public double CurrentAmount { get; set; }
    }

    public class ys_ftrentrustRow : CacheRow, Iys_ftrentrustCache
    {
        public int InsId { get; set; }
        public int InsStockId { get; set; }
        public double EntrustPrice { get; set; }
    }

    /// <summary>
    /// 交易所委托明细（各市场、方向可用的价格类型）
    /// </summary>
    public class ys_futureentrustdetailqueryTable : MemoryTable<ys_futureentrustdetailqueryRow>, Iys_futureentrustdetailqueryCacheTable
    {
        /// <summary>
        /// The rows live in memory here, so there is nothing to reload.
        /// </summary>
        public void RefreshFromServer()
        {
        }

        public List<Iys_futureentrustdetailqueryCache> Get1(int marketNo, int entrustDirection)
        {
            return Rows.Where(x => x.MarketNo == marketNo && x.EntrustDirection == entrustDirection)
                       .Cast<Iys_futureentrustdetailqueryCache>().ToList();
        }
    }

    public class ys_futuresinfoTable : MemoryTable<ys_futuresinfoRow>, Iys_futuresinfoCacheTable
    {
        public Iys_futuresinfoCache GetPK(int marketNo, string reportCode, bool refresh = false)
        {
            return First(x => x.MarketNo == marketNo && x.ReportCode == reportCode);
        }
    }

    public class ys_ftrunitstockTable : MemoryTable<ys_ftrunitstockRow>, Iys_ftrunitstockCacheTable
    {
        public List<Iys_ftrunitstockCache> FindAll(Predicate<Iys_ftrunitstockCache> match)
        {
            return Rows.Where(x => match(x)).Cast<Iys_ftrunitstockCache>().ToList();
        }
    }

    public class ys_ftrentrustTable : MemoryTable<ys_ftrentrustRow>, Iys_ftrentrustCacheTable
    {
        public Iys_ftrentrustCache Find(Predicate<Iys_ftrentrustCache> match)
        {
            return First(x => match(x));
        }
    }
}

namespace AMF.Cache.EquityCache
{
    public interface Iqy_optioninfoCache
    {
        int UnderlyingInterCode { get; }
        double ContractUnit { get; }
        int StockType { get; }
    }

    public interface Iqy_optioninfoCacheTable
    {
        List<Iqy_optioninfoCache> Get1(int interCode, bool refresh = false);
        Iqy_optioninfoCache GetPK(int marketNo, string reportCode, bool refresh = false);
    }

    public interface Iqy_InsStockCache
    {
        string ReportCode { get; }
        int MarketNo { get; }
        int FundId { get; }
        int CombiId { get; }
        int EntrustDirection { get; }
    }

    public interface Iqy_InsStockCacheTable
    {
        Iqy_InsStockCache GetPK(int insId, int insModifyIndex, int insStockId, string sourceSysNo, bool refresh);
    }

    public interface IClientCacheReader
    {
        Iqy_optioninfoCacheTable qy_optioninfo { get; }
        Iqy_InsStockCacheTable qy_InsStock { get; }
    }

    public class qy_optioninfoRow : CacheRow, Iqy_optioninfoCache
    {
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public int InterCode { get; set; }
        public int UnderlyingInterCode { get; set; }
        public double ContractUnit { get; set; }
        public int StockType { get; set; }
    }

    public class qy_InsStockRow : CacheRow, Iqy_InsStockCache
    {
        public int InsId { get; set; }
        public int InsModifyIndex { get; set; }
        public int InsStockId { get; set; }
        public string SourceSysNo { get; set; }
        public string ReportCode { get; set; }
        public int MarketNo { get; set; }
        public int FundId { get; set; }
        public int CombiId { get; set; }
        public int EntrustDirection { get; set; }
    }

    public class qy_optioninfoTable : MemoryTable<qy_optioninfoRow>, Iqy_optioninfoCacheTable
    {
        /// <summary>
        /// The option rows of the contract itself or of its underlying
        /// </summary>
        public List<Iqy_optioninfoCache> Get1(int interCode, bool refresh = false)
        {
            return Rows.Where(x => x.InterCode == interCode || x.UnderlyingInterCode == interCode).Cast<Iqy_optioninfoCache>().ToList();
        }

        public Iqy_optioninfoCache GetPK(int marketNo, string reportCode, bool refresh = false)
        {
            return First(x => x.MarketNo == marketNo && x.ReportCode == reportCode);
        }
    }

    public class qy_InsStockTable : MemoryTable<qy_InsStockRow>, Iqy_InsStockCacheTable
    {
        public Iqy_InsStockCache GetPK(int insId, int insModifyIndex, int insStockId, string sourceSysNo, bool refresh)
        {
            return First(x => x.InsId == insId && x.InsModifyIndex == insModifyIndex && x.InsStockId == insStockId && x.SourceSysNo == sourceSysNo);
        }
    }
}
