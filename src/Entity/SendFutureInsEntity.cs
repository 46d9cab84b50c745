/*
 * Bundles the instruction models, the current entrust view type and whether the request came from
 * a double click, as read by DeRolloverEntrustView.RefreshMsg.
 */
#region using

using System.Collections.Generic;
using System.Windows;
using AMF.BizControl;
using AMF.Common;
using T.Menu.Trade.FutureIns.Model;
using O.Menu.MenuCommon;
using T.EquityCommon.Control;
using HSUCF.WPF.Controls;
using AMF.Cache.Basic;
using AMF.BizControl.GridControls;
using System.Windows.Controls;

#endregion

namespace T.Menu.Trade.FutureIns.Entity
{
    public class SendFutureInsEntity
    {
        public SendFutureInsEntity()
        {
            // The list starts empty rather than null so callers can add to it directly, though
            // RefreshMsg needs at least one item.
            this.InsModelList = new List<FutureInsModel>();
        }

        /// <summary>
        /// 代码集合
        /// </summary>
        public List<FutureInsModel> InsModelList { get; set; }

        /// <summary>
        /// 记录当前视图类型
        /// </summary>
        public EntrustViewType ViewType { get; set; }

        /// <summary>
        /// 是否双击行情中心
        /// </summary>
        public bool IsDoubleClick { get; set; }
    }
}
