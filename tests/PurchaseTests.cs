using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>IAPHelper against the phone's billing (it answers nothing unless the test
	/// answers for it) and the game server's purchase check.</summary>
	public class PurchaseTests
	{
		static void Connected()
		{
			Frames.Connect();
			UserInformation.coins = 100;
			UserInformation.diamond = 5;
		}

		/// <summary>The first coin pack (payment index 4) as Google's billing hands it over.</summary>
		static AndroidJavaObject Order(string orderId)
		{
			return EngineHost.JavaObject("Purchase", "getOrderId", orderId, "getSku", "com.lantevan.zet.coins1");
		}

		/// <summary>The phone's part until the condition holds: it runs what the game queued on its UI
		/// thread and answers each billing listener the game handed over as a success for the order.</summary>
		static bool BillingPays(AndroidJavaObject order, Func<bool> until)
		{
			AndroidJavaObject ok = EngineHost.JavaObject("IabResult", "isSuccess", true);
			return Frames.WaitFor(() =>
			{
				foreach (AndroidJavaProxy p in EngineHost.javaProxies.ToArray())
				{
					EngineHost.javaProxies.Remove(p);
					string name = p.javaInterfaceName;
					if (name == "java.lang.Runnable") p.Invoke("run", null);
					else if (name.EndsWith("$OnIabSetupFinishedListener")) p.Invoke("onIabSetupFinished", new object[] { ok });
					else if (name.EndsWith("$OnIabPurchaseFinishedListener")) p.Invoke("onIabPurchaseFinished", new object[] { ok, order });
					else if (name.EndsWith("$OnConsumeFinishedListener")) p.Invoke("onConsumeFinished", new object[] { order, ok });
				}
				return until();
			});
		}

		[Fact]
		public void PayCreditsNothingWhileBillingAnswersNothing()
		{
			Connected();
			bool failed = false;
			IAPHelper.Pay(4, () => failed = true);
			EngineHost.RunFrames(60);

			Assert.NotEmpty(EngineHost.javaProxies);
			Assert.Equal(100, UserInformation.coins);
			Assert.Equal(5, UserInformation.diamond);
			Assert.False(failed);
		}

		[Fact]
		public void APaidOrderIsCreditedOnceAndOnlyAfterTheServerCheck()
		{
			Connected();
			int failures = 0;
			// Billing answers paid, but the server was not told so: its check answers Invalid.
			IAPHelper.Pay(4, () => failures++);
			Assert.True(BillingPays(Order("GPA.unpaid"), () => failures == 1));
			Assert.Equal(100, UserInformation.coins);

			string orderId = "GPA." + Guid.NewGuid();
			GameServer.Players.MarkPaid(orderId);
			IAPHelper.Pay(4, () => failures++);
			Assert.True(BillingPays(Order(orderId), () => UserInformation.coins != 100));
			Assert.Equal(3100, UserInformation.coins);
			Assert.Equal(5, UserInformation.diamond);

			// The same order delivered again is already used.
			IAPHelper.Pay(4, () => failures++);
			Assert.True(BillingPays(Order(orderId), () => failures == 2));
			Assert.Equal(3100, UserInformation.coins);
		}
	}
}
