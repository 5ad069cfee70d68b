using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Carries the error text when an ad fails to load.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs()
		{
		}

		// Gets or sets the error message
		public string Message { get; set; }
	}
}
