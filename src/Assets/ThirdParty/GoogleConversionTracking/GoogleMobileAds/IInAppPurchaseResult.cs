namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Carries the purchased product id, with FinishPurchase to complete that purchase.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// Finishes the purchase.
		/// </summary>
		void FinishPurchase ();
		/// <summary>
		/// Gets the product identifier.
		/// </summary>
		/// <value>
		/// The product identifier.
		/// </value>
		string ProductId { get; }
	}
}
