namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Implementations accept or reject a product id through IsValidPurchase and get the outcome in
	/// OnInAppPurchaseFinished.
	/// </summary>
	public interface  IInAppPurchaseHandler
	{

		/// <summary>
		/// Called when [in application purchase finished].
		/// </summary>
		/// <param name="result">The result.</param>
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Determines whether [is valid purchase] [the specified sku].
		/// </summary>
		/// <param name="sku">The sku.</param>
		/// <returns>
		///   <c>true</c> if [is valid purchase] [the specified sku]; otherwise, <c>false</c>.
		/// </returns>
		bool IsValidPurchase (string sku);

		/// <summary>
		/// Gets the android public key.
		/// </summary>
		/// <value>
		/// The android public key.
		/// </value>
		string AndroidPublicKey {
			get;
		}
	}
}
