// Stand-in for the store's billing (in-app payment) SDK that the game would call to charge real money for gems
// (not the real SDK): it takes no money, so every order answers "unpaid". Nothing in the game sets Paid;
// only a test's own call may, to follow the paid path.
public static class Billing
{
	public static bool Paid { get; set; }

	// Asks the store to charge an order; returns the store's pay code, or null when the order is unpaid.
	public static string Pay(string orderNumber, string payInfo, int money)
	{
		return Paid ? "PAID-" + orderNumber : null;
	}
}
