namespace Sdk.Pendo.IO
{
	/// <summary>
	/// The SDK's callback for the phases of its start-up (sdk.pendo.io.PendoPhasesCallbackInterface);
	/// the binding hands it on by its Java handle and calls none of its methods.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/pendo/io/PendoPhasesCallbackInterface", "", "Sdk.Pendo.IO.IPendoPhasesCallbackInterfaceInvoker")]
	public interface IPendoPhasesCallbackInterface
	{
	}
}
