/*
 * Event data for ad callbacks; the raising code fills only param and sets the other two to empty
 * strings.
 */
using System;

namespace SDK.Api
{
	public class AdListenerEventAgr : EventArgs {
		public string adsType {
			get;
			set;
		}
		public string param {
			get;
			set;
		}
		public string error {
			get;
			set;
		}
	}
}
