/*
 * Checks the service wrappers: notifications scheduled through LocalNotificationManager and read
 * back from AndroidNotificationManager's pending list, coin purchases whose result comes from
 * BillingStandIn.Answer, and the sign-in event that follows a Connect click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServiceTests : Scene
{
	static List<LocalNotificationTemplate> Pending()
	{
		return AndroidNotificationManager.Instance.LoadPendingNotifications(true);
	}

	[Fact]
	public void NotificationsAreCancelledByMessageOrAll()
	{
		// The plugin's manager outlives the scene.
		LocalNotificationManager.CancelAllLocalNotifications();
		LocalNotificationManager.ScheduleLocalNotification("Bus", "Come back", 60, "", "", "", null, true);
		LocalNotificationManager.ScheduleLocalNotification("Bus", "Coins", 60, "coin", "", "", null, false);
		List<LocalNotificationTemplate> pending = Pending();
		Assert.Equal(2, pending.Count);
		Assert.NotEqual(pending[0].id, pending[1].id);
		// An empty icon keeps the builder's default; a given one is set.
		Assert.NotEqual("", pending[0].iconName);
		Assert.Equal("coin", pending[1].iconName);

		LocalNotificationManager.CancelLocalNotification("Come back");
		Assert.Equal("Coins", Assert.Single(Pending()).message);
		LocalNotificationManager.CancelAllLocalNotifications();
		Assert.Empty(Pending());
	}

	[Fact]
	public void StoreAddsCoinsOnlyWhenPaid()
	{
		StoreManager store = Add<StoreManager>("Store");
		PlayerPrefs.SetInt("Coins", 5);
		try
		{
			// Answer is static, so the finally block puts back CANCELED for later tests; only the
			// PURCHASED answer adds 20000 to the 5 coins.
			BillingStandIn.Answer = GooglePurchaseState.CANCELED;
			store.Buy20000Coins();
			Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
			BillingStandIn.Answer = GooglePurchaseState.PURCHASED;
			store.Buy20000Coins();
			Assert.Equal(20005, PlayerPrefs.GetInt("Coins"));
		}
		finally
		{
			BillingStandIn.Answer = GooglePurchaseState.CANCELED;
		}
	}

	[Fact]
	public void ConnectButtonSignsInAndLogsThePlayer()
	{
		GameObject services = new GameObject("Services");
		services.AddComponent<PlaySignIn>();
		services.AddComponent<JSUseExample>();
		Host.Click("Connect");
		// The event is logged only once time runs, so the output is captured around Run and not
		// around the click.
		string log = Logged(() => Host.Run(0.04f));
		Assert.Contains("Player Connected Event received", log);
	}
}
