/*
 * Checks that the phone-bill and phone top-up flows send their requests to a local BillingServer,
 * have them refused and grant nothing. The constructor starts the game and the server and points
 * IdentifyPanelMgr.strHost at the server's url before any test clicks. Dispose stops the server
 * after each test.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class BillingTests : IDisposable
{
	private readonly BillingServer _server = new BillingServer();

	public BillingTests()
	{
		TestWorld.StartGame();
		_server.Start(0);
		IdentifyPanelMgr.strHost = _server.url;
	}

	public void Dispose()
	{
		_server.Stop();
	}

	// Frames run until the server has had n requests and the game has read the last answer.
	private void WaitForRequests(int n)
	{
		// Up to 500 frames wait for the n-th request, each followed by a 5 ms sleep so the
		// exchange can move on in real time. Then 20 more frames let the game read the answer. The
		// count must equal n exactly, so an extra request fails as well.
		for (int i = 0; i < 500 && _server.Requests.Length < n; i++)
		{
			GameScene.Run(GameScene.FrameTime);
			Thread.Sleep(5);
		}
		for (int i = 0; i < 20; i++)
		{
			GameScene.Run(GameScene.FrameTime);
			Thread.Sleep(5);
		}
		Assert.Equal(n, _server.Requests.Length);
	}

	[Fact]
	public void APhoneBillPaymentIsRefusedOverHttpAndGrantsNothing()
	{
		bool bPaid = false;
		SDKController.GetSingleton().OnWoH5Pay(102, () => bPaid = true);
		GameScene.Run(0.1f);

		// The 7-digit number is tried first. WaitForRequests(1) after both clicks shows that only
		// the full number sent a code request.
		TestWorld.Type("IdentifyPanel(Clone)/Widget/iptMobile", "1301234");
		TestWorld.Click("IdentifyPanel(Clone)/Widget/btnGetCode");
		TestWorld.Type("IdentifyPanel(Clone)/Widget/iptMobile", "13012345678");
		TestWorld.Click("IdentifyPanel(Clone)/Widget/btnGetCode");
		WaitForRequests(1);
		TestWorld.Type("IdentifyPanel(Clone)/Widget/iptIdentify", "123456");
		TestWorld.Click("IdentifyPanel(Clone)/Widget/btnOK");
		WaitForRequests(2);

		BillingServer.Request[] requests = _server.Requests;
		Assert.Equal("/fee-api-webapp/billing/validatecode", requests[0].path);
		Assert.Equal("/fee-api-webapp/billing/payment", requests[1].path);
		Assert.Equal("13012345678", requests[1].fields["mobile"]);
		Assert.All(requests, r => Assert.Equal(BillingServer.REFUSED, r.code));
		Assert.False(bPaid);
		// Once refused, the identify window stays open and the payment callback never runs.
		Assert.True(ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_IDENTIFY_PANEL));
	}

	[Fact]
	public void APhoneTopUpFromTheShopIsRefusedOverHttp()
	{
		ISingleton<UserInfoMgr>.Instance().Diamond = 10000;
		ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_SHOP_PANEL);
		GameScene.Run(0.1f);
		TestWorld.Click("ShopPanel(Clone)/Widget/Left/ToggleTellFare");
		TestWorld.Click("ShopPanel(Clone)/Widget/Right/TellFare/ScrollView/Grid/ShopTellFareItem(Clone)[1]/BtnBuy");

		TestWorld.Type("BuyTellFarePanel(Clone)/Widget/iptMobile", "13012345678");
		TestWorld.Click("BuyTellFarePanel(Clone)/Widget/btnOK");
		WaitForRequests(1);

		Assert.Equal("/phone-api-web/trade/mobile/recharge", _server.Requests[0].path);
		Assert.Equal(BillingServer.REFUSED, _server.Requests[0].code);
		// The diamonds stay at 10000 and no reward panel opens.
		Assert.Equal(10000, ISingleton<UserInfoMgr>.Instance().Diamond);
		Assert.False(ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_GET_PANEL));
		Assert.True(ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_BUY_TELLFARE_PANEL));

		// Cancelled, the dialog leaves the item's buy button to be tapped again.
		TestWorld.Click("BuyTellFarePanel(Clone)/Widget/btnCancel");
		Assert.True(GameScene.Find("ShopPanel(Clone)/Widget/Right/TellFare/ScrollView/Grid/ShopTellFareItem(Clone)[1]/BtnBuy").GetComponent<UIButton>().isEnabled);
	}
}
