/*
 * Keeps a lazily created shared instance holding an init flag, which starts false and changes only
 * through setBoolInit, plus a plain order-id and product-id pair.
 */
using UnityEngine;
public class OrderInfoProduct
{
	public string mOederId;
	public string mProductId;
}

public class InitSDKProduct
{
	private static InitSDKProduct _instance;
	//初始化变量
	private  bool bInit=false;


	public static InitSDKProduct getInstance()
	{
		if (_instance == null)
		{
			_instance = new InitSDKProduct();
		}
		return _instance;
	}

	//get and set function
	public bool GetBoolInit()
	{
		return bInit;
	}
	public void setBoolInit(bool b)
	{
		bInit = b;
	}
}
