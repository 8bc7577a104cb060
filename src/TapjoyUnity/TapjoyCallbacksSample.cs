using UnityEngine;

namespace TapjoyUnity {
	/// <summary>
	/// This is a sample implementation of the TapjoyRuntimeCallbacks class, to execute
	/// functionality at runtime.
	/// </summary>
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks {

		//In certain scenarios (such as using Fyber SDK), a Fyber User ID needs to be passed to the Tapjoy SDK.
		public override string GetFyberUserId() {
			// An empty ID is returned when none is needed.
			return string.Empty;
		}
	}
}
