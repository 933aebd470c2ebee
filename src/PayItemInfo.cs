/// <summary>
/// Plain data record of one store product's identifier, price, currency and texts.
/// </summary>
public class PayItemInfo
{
	public string productId;
	public string price;
	public double price_amount;
	public string price_currency_code;
	public string title;
	public string description;
}
