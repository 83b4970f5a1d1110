using UnityEngine;
using LitJson;

/// <summary>
/// 购买商城宝石请求
/// </summary>
public class AppServiceBuyShopGemRequest : AppServiceRequest
{
	/// <summary>
	/// 用户id
	/// </summary>
	public string userId;

    /// <summary>
    /// 订单号
    /// </summary>
    public string orderNumber;

	/// <summary>
	/// id
	/// </summary>
	public string id;

	/// <summary>
	/// pk
	/// </summary>
	public string pk;
	
	/// <summary>
	/// 商店数量
	/// </summary>
	public string num;
	
	/// <summary>
	/// 金币
	/// </summary>
	public string money;

        /// <summary>
        /// 支付渠道
        /// </summary>
        public string channel;

        /// <summary>
        /// 支付信息附加
        /// </summary>
        public string payinfo;

        /// <summary>
        /// 返回的唯一标识，可以用来查看交易是否成功
        /// </summary>
        public string payMcode;

        /// <summary>
        /// 购买发起的时间
        /// </summary>
        public string startTime;

        /// <summary>
        /// 发送到支付平台的时间
        /// </summary>
        public string sendTime;

	
    /// <summary>
    /// Read under the key mcode, separately from payMcode.
    /// </summary>
    public string mcode;
	
	public AppServiceBuyShopGemRequest()
	{
		
	}
	
	/// <summary>
	/// Every value is read as a string, money and both times included. Nothing here parses or
	/// checks them.
	/// </summary>
	public override void fillWithJsonData(JsonData jData) {
		base.fillWithJsonData(jData);
		
		setFieldFromJsonData<string>("userId", jData);

        setFieldFromJsonData<string>("orderNumber", jData);

		setFieldFromJsonData<string>("id", jData);

		setFieldFromJsonData<string>("pk", jData);

		setFieldFromJsonData<string>("num", jData);

		setFieldFromJsonData<string>("money", jData);

		setFieldFromJsonData<string>("channel", jData);

        setFieldFromJsonData<string>("payinfo", jData);

        // payMcode and mcode are separate keys and separate fields, so do not merge them.
        setFieldFromJsonData<string>("payMcode", jData);

        setFieldFromJsonData<string>("startTime", jData);

        // startTime and sendTime are two separate string stamps, filled independently of each
        // other.
        setFieldFromJsonData<string>("sendTime", jData);

        setFieldFromJsonData<string>("mcode", jData);
	}
}
