/*
 * Any API result that can report its Status; ResultCallback requires it.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		global::Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
